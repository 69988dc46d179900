/*
 * Builds player, camera, door, cabinet, room-mask and clock objects in code and drives them with
 * axis, button and mouse input over fixed frames. The checks cover positions, scales, speeds and
 * Animator bools. Player and Clock wire the objects their scripts need, and Door places a tagged
 * box under an Animator so that a click can open it. The expected values pin down the exact frame
 * timing of each script, so changing a duration or a speed in a script means changing these
 * numbers too.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 9 to 14: the player's movement, look, doors, cabinets and room mask, and the night clock.
/// </summary>
public class PlayerTests : SceneTest
{
    /// <summary>
    /// The ground box is 100 wide and centred at y = -50, so its top is at y = 0. GroundCheck sits
    /// 1 below the player on layer 8 and RoofCheck 1 above on layer 9, matching groundMask and
    /// roofMask.
    /// </summary>
    PlayerMovementScript Player(out Animator animator)
    {
        Box(0f, -50f, 0f, 100f, 8);
        GameObject player = Make("Player", 0f, 5f, 0f);
        PlayerMovementScript movement = player.AddComponent<PlayerMovementScript>();
        movement.controller = player.AddComponent<CharacterController>();
        movement.groundCheck = Make("GroundCheck", 0f, 4f, 0f, player.transform).transform;
        movement.groundMask = 1 << 8;
        movement.roofCheck = Make("RoofCheck", 0f, 6f, 0f, player.transform).transform;
        movement.roofMask = 1 << 9;
        movement.character = Make("Character", 0f, 5f, 0f, player.transform).transform;
        animator = movement.character.gameObject.AddComponent<Animator>();
        return movement;
    }

    [Fact]
    public void PlayerFallsWalksCrawlsAndStands()
    {
        PlayerMovementScript movement = Player(out Animator animator);
        Transform player = movement.transform;
        PlayerLoop.Run(2f);
        // After two seconds of falling from y = 5, the player must rest at y = 1 above the ground
        // top.
        Assert.Equal(1f, player.position.y, 3);

        // A 90° yaw turns local forward to world +x and local right to world -z.
        player.localRotation = Quaternion.Euler(0f, 90f, 0f);
        PlayerLoop.SetAxis("Vertical", 1f);
        PlayerLoop.SetAxis("Horizontal", 1f);
        PlayerLoop.Run(0.2f);
        // Each axis moves a full 1.5 in 0.2 s, so diagonal input is not scaled down.
        Assert.Equal(1.5f, player.position.x, 3);
        Assert.Equal(-1.5f, player.position.z, 3);
        Assert.True(animator.GetBool("IsMoving"));
        PlayerLoop.SetAxis("Vertical", 0f);
        PlayerLoop.SetAxis("Horizontal", 0f);
        PlayerLoop.Run(0.1f);
        Assert.False(animator.GetBool("IsMoving"));

        PlayerLoop.PressButton("Crawl");
        PlayerLoop.Frame(0.02f);
        // Crawling sets the character scale to 0.2 and the speed to 0.13; standing restores 1 and
        // 0.3.
        Assert.Equal(0.2f, movement.character.localScale.y, 3);
        Assert.Equal(0.13f, movement.speed);
        Assert.True(animator.GetBool("IsCrawling"));

        PlayerLoop.Run(0.2f);
        PlayerLoop.PressButton("Crawl");
        PlayerLoop.Frame(0.02f);
        Assert.True(player.position.y > 11.5f);
        Assert.Equal(1f, movement.character.localScale.y, 3);
        Assert.Equal(0.3f, movement.speed);
        // IsCrawling is only checked one frame after standing, so the Animator bool may lag the
        // scale change by a frame.
        PlayerLoop.Frame(0.02f);
        Assert.False(animator.GetBool("IsCrawling"));
    }

    [Fact]
    public void PlayerCannotStandUnderARoof()
    {
        PlayerMovementScript movement = Player(out Animator animator);
        // The roof box spans y = 8 to 10 on layer 9, which is roofMask. Over it the stand request
        // is refused, and the player stays at scale 0.2 and crawling.
        Box(0f, 9f, 0f, 2f, 9);
        PlayerLoop.Run(1f);
        PlayerLoop.PressButton("Crawl");
        PlayerLoop.Run(0.2f);
        PlayerLoop.PressButton("Crawl");
        PlayerLoop.Run(0.2f);
        Assert.Equal(0.2f, movement.character.localScale.y, 3);
        Assert.True(animator.GetBool("IsCrawling"));
    }

    [Fact]
    public void MouseLookTurnsTheBodyAndClampsThePitch()
    {
        GameObject body = Make("Body");
        MouseLook look = Make("Camera", 0f, 0f, 0f, body.transform).AddComponent<MouseLook>();
        look.playerBody = body.transform;
        PlayerLoop.SetAxis("Mouse X", 22.5f);
        PlayerLoop.SetAxis("Mouse Y", 100f);
        // Two frames of Mouse X at 22.5 must add up to a 90° yaw, so the body faces +x. Mouse Y at
        // 100 must be clamped so the camera looks straight up.
        PlayerLoop.Run(0.04f);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Equal(1f, body.transform.forward.x, 3);
        Assert.Equal(1f, look.transform.forward.y, 3);

        PlayerLoop.SetAxis("Mouse X", 0f);
        PlayerLoop.SetAxis("Mouse Y", -100f);
        // Reversing Mouse Y clamps the pitch at straight down, and the body's yaw is left as it
        // was.
        PlayerLoop.Run(0.1f);
        Assert.Equal(-1f, look.transform.forward.y, 3);
        Assert.Equal(1f, body.transform.forward.x, 3);
    }

    /// <summary>
    /// The tagged collider is a child at the door's position, while the Animator sits on the
    /// parent, and the tests read Opened from the parent.
    /// </summary>
    Animator Door(float z, string tag)
    {
        Animator door = Make("Door", 0f, 0f, z).AddComponent<Animator>();
        Box(0f, 0f, z, 2f, tag: tag, parent: door.transform);
        return door;
    }

    [Fact]
    public void DoorOpensAndCreaks()
    {
        DoorOpen script = Add<DoorOpen>();
        script.PlayerCamera = Make("Camera").transform;
        script.doorCreak = Hidden("Creak");
        Animator door = Door(10f, "Door");
        PlayerLoop.PressMouseButton(0);
        // A click on a Door-tagged box 10 units ahead sets Opened and shows the creak object in
        // the same frame.
        PlayerLoop.Frame(0.02f);
        Assert.True(door.GetBool("Opened"));
        Assert.True(script.doorCreak.activeSelf);
        PlayerLoop.Run(0.9f);
        Assert.True(door.GetBool("Opened"));
        // Opened is still true at 0.92 s and false by 1.12 s. The creak stays visible until
        // between 4.92 s and 5.12 s.
        PlayerLoop.Run(0.2f);
        Assert.False(door.GetBool("Opened"));
        PlayerLoop.Run(3.8f);
        Assert.True(script.doorCreak.activeSelf);
        PlayerLoop.Run(0.2f);
        Assert.False(script.doorCreak.activeSelf);
    }

    [Theory]
    [InlineData(25f, "Door")]
    [InlineData(10f, "Wall")]
    public void FarDoorsAndOtherBoxesStayShut(float distance, string tag)
    {
        DoorOpen script = Add<DoorOpen>();
        script.PlayerCamera = Make("Camera").transform;
        script.doorCreak = Hidden("Creak");
        Animator door = Door(distance, tag);
        PlayerLoop.PressMouseButton(0);
        PlayerLoop.Frame(0.02f);
        Assert.False(door.GetBool("Opened"));
        Assert.False(script.doorCreak.activeSelf);
    }

    [Fact]
    public void CabinetsOpenOnAClickAndCloseAfterOneSecond()
    {
        Add<CabnetOpen>().PlayerCamera = Make("Camera").transform;
        GameObject back = Make("BackCamera");
        // Yawed 180°, this camera faces -z, toward the Cabnet2 box at z = -14, while the first
        // camera faces the Cabnet box at z = 9.
        back.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        Add<Cabnet2Open>().PlayerCamera = back.transform;
        Animator cabinet = Door(9f, "Cabnet");
        Animator cabinet2 = Door(-14f, "Cabnet2");
        PlayerLoop.PressMouseButton(0);
        PlayerLoop.Frame(0.02f);
        Assert.True(cabinet.GetBool("Opened") && cabinet2.GetBool("Opened"));
        PlayerLoop.Run(1f);
        Assert.False(cabinet.GetBool("Opened") || cabinet2.GetBool("Opened"));
    }

    [Theory]
    [InlineData("Door")]
    [InlineData("Cabnet")]
    [InlineData("Cabnet2")]
    public void EachClickShutsWhatItOpened(string tag)
    {
        MonoBehaviour script = tag == "Door" ? Add<DoorOpen>() : tag == "Cabnet" ? Add<CabnetOpen>() : Add<Cabnet2Open>();
        GameObject camera = Make("Camera");
        // The script is typed as MonoBehaviour, so its fields are set by reflection; only DoorOpen
        // has doorCreak, and ?. skips the field elsewhere.
        script.GetType().GetField("PlayerCamera").SetValue(script, camera.transform);
        script.GetType().GetField("doorCreak")?.SetValue(script, Hidden("Creak"));
        Animator first = Door(5f, tag);
        Animator second = Door(5f, tag);
        second.transform.position = new Vector3(10f, 0f, 5f);
        PlayerLoop.PressMouseButton(0);
        PlayerLoop.Run(0.3f);
        camera.transform.position = new Vector3(10f, 0f, 0f);
        PlayerLoop.PressMouseButton(0);
        // At 1.02 s after the first click, only the first target has closed. The second, clicked
        // at about 0.3 s, closes about 1 s after its own click, so each click times out what it
        // opened.
        PlayerLoop.Run(0.72f);
        Assert.False(first.GetBool("Opened"));
        Assert.True(second.GetBool("Opened"));
        PlayerLoop.Run(0.3f);
        Assert.False(second.GetBool("Opened"));
    }

    [Fact]
    public void RoomMaskFollowsThePlayer199UnitsBelow()
    {
        RoomMask mask = Add<RoomMask>();
        mask.Player = Make("Player", 3f, 10f, -4f).transform;
        mask.RoomMaskT = Make("RoomMaskT").transform;
        PlayerLoop.Frame(0.02f);
        // The mask follows the player 199 units lower: y = 10 - 199 = -189, with x and z copied
        // unchanged.
        Assert.Equal(new Vector3(3f, -189f, -4f), mask.RoomMaskT.position);
    }

    /// <summary>
    /// All nine threat objects start hidden and HardObject starts active.
    /// </summary>
    inGameTime Clock()
    {
        inGameTime time = Add<inGameTime>();
        time.clock = Add<Text>("Clock");
        time.HardObject = Make("HardObject");
        GameObject[] hidden = new GameObject[9];
        for (int i = 0; i < hidden.Length; i++)
        {
            hidden[i] = Hidden("Threat" + i);
        }
        (time.Patrol, time.Hunter, time.Ventor, time.Ambush, time.Window) = (hidden[0], hidden[1], hidden[2], hidden[3], hidden[4]);
        (time.Contain, time.Shadow, time.Lights, time.SurviveText) = (hidden[5], hidden[6], hidden[7], hidden[8]);
        return time;
    }

    [Fact]
    public void ClockRunsAMinuteEveryFourSecondsWithOnlyTheHunterAtFirst()
    {
        inGameTime time = Clock();
        // The first tick falls between 3.9 s and 4.1 s. Hours 0 and minutes 0 show as "10:00", so
        // the hours count up from a displayed 10.
        PlayerLoop.Run(3.9f);
        Assert.Equal("10:00", time.clock.text);
        Assert.True(time.Hunter.activeSelf && time.SurviveText.activeSelf);
        Assert.False(time.Patrol.activeSelf || time.Shadow.activeSelf || time.Ventor.activeSelf || time.Ambush.activeSelf || time.Window.activeSelf);
        PlayerLoop.Run(0.2f);
        Assert.Equal("10:01", time.clock.text);

        // Minutes 19 plus one tick gives "10:20", and that tick also hides SurviveText.
        time.mins = 19;
        PlayerLoop.Run(4f);
        Assert.Equal("10:20", time.clock.text);
        Assert.False(time.SurviveText.activeSelf);
    }

    [Theory]
    [InlineData(1.5f)]
    [InlineData(0.5f)]
    public void EachRollPicksWhichThreatOfAPairComesFirst(float roll)
    {
        inGameTime time = Clock();
        PlayerLoop.Frame(0.02f);
        // The rolls are set after the first frame, so they replace any values picked at start-up.
        // A roll of at least 1 brings Patrol and Ambush first; a lower roll brings Shadow and
        // Window first.
        time.PSFloat = roll;
        time.AWFloat = roll;
        GameObject patrolOrShadow = roll >= 1f ? time.Patrol : time.Shadow;
        GameObject otherOfPatrolShadow = roll >= 1f ? time.Shadow : time.Patrol;
        GameObject ambushOrWindow = roll >= 1f ? time.Ambush : time.Window;
        GameObject otherOfAmbushWindow = roll >= 1f ? time.Window : time.Ambush;

        time.hours = 1;
        PlayerLoop.Frame(0.02f);
        Assert.True(patrolOrShadow.activeSelf && ambushOrWindow.activeSelf);
        Assert.False(otherOfPatrolShadow.activeSelf || otherOfAmbushWindow.activeSelf || time.Ventor.activeSelf);
        time.hours = 2;
        PlayerLoop.Frame(0.02f);
        // Hour 2 adds Ventor and the second threat of the first pair. Hour 3 adds the second
        // threat of the other pair.
        Assert.True(time.Ventor.activeSelf && otherOfPatrolShadow.activeSelf);
        Assert.False(otherOfAmbushWindow.activeSelf);
        time.hours = 3;
        PlayerLoop.Frame(0.02f);
        Assert.True(otherOfAmbushWindow.activeSelf);
    }

    [Fact]
    public void LightsGoOnAtFiftyNineAndOffOnTheHour()
    {
        inGameTime time = Clock();
        PlayerLoop.Frame(0.02f);
        time.mins = 59;
        // Minute 59 turns Lights on within a second. The tick at about 4 s rolls the clock to
        // "11:00" and turns them off.
        PlayerLoop.Run(1f);
        Assert.True(time.Lights.activeSelf);
        Assert.Equal("10:59", time.clock.text);
        PlayerLoop.Run(3.2f);
        Assert.False(time.Lights.activeSelf);
        Assert.Equal("11:00", time.clock.text);
    }

    [Fact]
    public void SevenOClockLoadsScene4()
    {
        inGameTime time = Clock();
        PlayerLoop.Frame(0.02f);
        time.hours = 8;
        time.mins = 59;
        // Hours 8 read as 18:59. The tick between 3.9 s and 4.1 s reaches hour 9, shown as 7 on
        // the 12-hour face, and must load scene 4.
        PlayerLoop.Run(3.9f);
        Assert.Empty(loads);
        PlayerLoop.Run(0.2f);
        Assert.Equal(new[] { 4 }, loads);
    }
}
