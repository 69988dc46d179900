/*
 * Runs Program.Main, splits Output's text into non-empty lines and checks the order night, 10:00,
 * capture, menu, then that loads went 1 then 0, ending in scene 0.
 */
using System;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Job 25: the example plays Unity's part for one short game.
/// </summary>
public class ExampleTests : SceneTest
{
    [Fact]
    public void ExamplePlaysOneShortGame()
    {
        string[] lines = Output(Program.Main).Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        int night = Array.IndexOf(lines, "scene 1 loaded");
        int clock = Array.IndexOf(lines, "10:00");
        int caught = Array.FindIndex(lines, line => line.StartsWith("the hunter caught the player"));
        int menu = Array.IndexOf(lines, "scene 0 loaded");
        // IndexOf gives -1 for a missing line, so night >= 0 and the strict chain demand all four.
        Assert.True(night >= 0 && night < clock && clock < caught && caught < menu, string.Join("\n", lines));
        Assert.Equal(new[] { 1, 0 }, loads);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }
}
