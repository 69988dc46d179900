/*
 * Exercises the menu, settings, difficulty, intro and timer scripts by adding each to a new object
 * and stepping frames through PlayerLoop. Checks are made on object active flags, cursor and
 * screen state, and the scene indices collected in the inherited loads list. The difficulty
 * statics are zeroed before every test, so the tests do not depend on each other's order.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs 1 to 8: menus and scene flow.
/// </summary>
public class MenuTests : SceneTest
{
    [Fact]
    public void MainMenuPlaysAndQuits()
    {
        MainMenu menu = Add<MainMenu>();
        bool quit = false;
        // Subscribed before QuitGame is called, so the flag can only become true if QuitGame
        // raises Application.quitting.
        Application.quitting += () => quit = true;
        Assert.Equal("QUIT", Output(menu.QuitGame).Trim());
        Assert.True(quit);

        menu.PlayGame();
        // One 0.02 s frame after PlayGame must be enough for build index 1 to be both recorded in
        // loads and the active scene.
        PlayerLoop.Frame(0.02f);
        Assert.Equal(new[] { 1 }, loads);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void VolumeGoesToTheMixer()
    {
        Settings settings = Add<Settings>();
        // A new mixer is used, so GetFloat can only return what SetVolume wrote: -20 must be
        // stored unchanged under "volume".
        settings.audioMixer = new AudioMixer();
        settings.SetVolume(-20f);
        Assert.True(settings.audioMixer.GetFloat("volume", out float volume));
        Assert.Equal(-20f, volume);
    }

    [Fact]
    public void HardShowsHardObjectInLaterScenesToo()
    {
        DifficultyMenu menu = Add<DifficultyMenu>();
        menu.HardObject = Make("HardObject");
        // A tenth of a second at difficulty 0 must leave the object hidden, so it starts hidden
        // and only Hard shows it.
        PlayerLoop.Run(0.1f);
        Assert.False(menu.HardObject.activeSelf);

        menu.Hard();
        PlayerLoop.Frame(0.02f);
        Assert.True(menu.HardObject.activeSelf);

        // The difficulty is kept in a static field, so a new DifficultyMenu in scene 1 must show
        // its initially hidden HardObject within one frame.
        SceneManager.LoadScene(1);
        PlayerLoop.Frame(0.02f);
        DifficultyMenu night = Add<DifficultyMenu>();
        night.HardObject = Hidden("HardObject");
        PlayerLoop.Frame(0.02f);
        Assert.True(night.HardObject.activeSelf);
    }

    [Fact]
    public void StartUpSwitchesSetFullscreenAndFreeTheCursor()
    {
        Add<Fullscreen>();
        Add<MouseLook>().playerBody = Make("Body").transform;
        PlayerLoop.Frame(0.02f);
        Assert.True(Screen.fullScreen);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // Added after MouseLook has already locked the cursor, so its frame must set the lock mode
        // back to None.
        Add<CursorUnlock>();
        PlayerLoop.Frame(0.02f);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void IntroLoadersLoadOnTheirFirstFrame()
    {
        Add<LoadIntro>();
        PlayerLoop.Frame(0.02f);
        Add<LoadNextIntro>();
        PlayerLoop.Frame(0.02f);
        // The order matters: LoadIntro records 9 first, then LoadNextIntro records 8.
        Assert.Equal(new[] { 9, 8 }, loads);
    }

    [Fact]
    public void IntroCutsceneWaitsForFire1()
    {
        IntroCutscene cutscene = Add<IntroCutscene>();
        cutscene.CutsceneManager = Make("CutsceneManager");
        cutscene.SoundJumpscare = Hidden("SoundJumpscare");
        Animator lookAround = Add<Animator>("LookAround");
        cutscene.LookAroundTransform = lookAround.transform;
        PlayerLoop.Run(1f);
        Assert.False(cutscene.SoundJumpscare.activeSelf);
        Assert.True(cutscene.CutsceneManager.activeSelf);

        PlayerLoop.PressButton("Fire1");
        PlayerLoop.Frame(0.02f);
        Assert.True(cutscene.SoundJumpscare.activeSelf);
        Assert.False(cutscene.CutsceneManager.activeSelf);
        Assert.True(lookAround.GetBool("Clicked"));
    }

    [Fact]
    public void TutorialShowsEachZoneHintAndFinishes()
    {
        IntroScript intro = Add<IntroScript>();
        intro.RoomCheck = Make("RoomCheck").transform;
        intro.Room1Mask = 1 << 8;
        intro.Room2Mask = 1 << 9;
        intro.Room3Mask = 1 << 10;
        intro.VentMask = 1 << 11;
        intro.Room4Mask = 1 << 12;
        intro.FinishMask = 1 << 13;
        GameObject[] texts = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            texts[i] = Make("Text" + (i + 1));
            // The zones sit at x = 0, 20, 40, 60 and 80. Each is 10 wide, so none overlap, and
            // zone i lies on layer 8 + i to match the masks above.
            Box(20f * i, 0f, 0f, 10f, 8 + i, trigger: true);
        }
        // The finish zone is on layer 13, which matches FinishMask; reaching it must load scene 0.
        Box(100f, 0f, 0f, 10f, 13, trigger: true);
        (intro.Text1, intro.Text2, intro.Text3, intro.Text4, intro.Text5) = (texts[0], texts[1], texts[2], texts[3], texts[4]);

        for (int zone = 0; zone < 5; zone++)
        {
            intro.RoomCheck.position = new Vector3(20f * zone, 0f, 0f);
            PlayerLoop.Frame(0.02f);
            Assert.True(texts[zone].activeSelf);
            // Only the neighbouring hints are checked: the previous hint must be hidden and the
            // next one not yet shown.
            Assert.True(zone == 0 || !texts[zone - 1].activeSelf);
            Assert.True(zone == 4 || !texts[zone + 1].activeSelf);
        }
        Assert.Empty(loads);
        intro.RoomCheck.position = new Vector3(100f, 0f, 0f);
        PlayerLoop.Frame(0.02f);
        Assert.Equal(new[] { 0 }, loads);
    }

    [Theory]
    [InlineData(typeof(EasyClock), 5, 7f)]
    [InlineData(typeof(MediumClock), 6, 7f)]
    [InlineData(typeof(HardClock), 0, 7f)]
    [InlineData(typeof(EasyEnding), 0, 10f)]
    [InlineData(typeof(MediumEnding), 0, 12f)]
    [InlineData(typeof(NightmareClockEnding), 0, 39f)]
    public void TimedScenesLoadOnTime(Type script, int scene, float seconds)
    {
        // The script type is a test argument, so AddComponent is made generic at runtime.
        typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(new GameObject(), null);
        // These calls bracket the deadline by 0.05 s on each side. For EasyEnding, nothing loads
        // by 9.95 s and scene 0 is loaded by 10.05 s.
        PlayerLoop.Run(seconds - 0.05f);
        Assert.Empty(loads);
        PlayerLoop.Run(0.1f);
        Assert.Equal(new[] { scene }, loads);
    }
}
