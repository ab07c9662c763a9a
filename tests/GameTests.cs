/*
 * Builds a fresh Game for each test, sends it the same text commands that Main reads, and checks
 * the results straight from the static scene. xUnit makes a new GameTests instance per test, and
 * Game's constructor clears the scene, so each test starts from the newly built objects. Objects
 * are looked up by name, and Run's 0.02-second frames set every timing, so wait S runs S / 0.02
 * frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test plays one job through the scene that Game.Main plays.
public class GameTests
{
    readonly Game _game = new Game();

    /// <summary>
    /// First throws when no object has that name, including a prefab, which is not in the scene, or
    /// a clone already removed.
    /// </summary>
    static GameObject Find(string name) => GameObject.scene.First(o => o.name == name);

    /// <summary>
    /// A child of a hidden parent counts as hidden.
    /// </summary>
    static bool Shown(string name) => Find(name).activeInHierarchy;

    static Vector3 Position(string name) => Find(name).transform.position;

    static Vector3 Angles(string name) => Find(name).transform.eulerAngles;

    [Fact]
    public void PlayShowsTheBottleAndTheHud()
    {
        _game.Run("play");
        Assert.Equal("(19.00, 0.15, -4.75)", Position("bottle").ToString());
        Assert.False(Shown("Title") || Shown("Play") || Shown("UI") || Shown("Results"));
        Assert.True(Shown("HUD"));
        Assert.Equal("100", Find("HUD").GetComponent<Text>().text);
    }

    [Fact]
    public void CameraComesDownThenFollowsTheBottle()
    {
        _game.Run("play");
        _game.Run("left 800 410");
        // With the play and click frames, 52 frames pass before the camera is checked.
        _game.Run("wait 1");
        Assert.Equal(2.5F, Position("Main Camera").y);
        Assert.Equal("(40.00, 0.00, 0.00)", Angles("Main Camera").ToString());
        Assert.InRange(Position("Main Camera").x, 17, 18.9F);
    }

    [Theory]
    [InlineData("left", "Wave", "CoolDown1", 1F, 180)]
    [InlineData("right", "Wind", "CoolDown2", 0.5F, 0)]
    public void ClickPushesTheBottleAwayAndRefillsItsBar(string button, string helper, string bar, float speed, float turn)
    {
        _game.Run("play");
        _game.Run(button + " 600 300");
        _game.Run(button + " 100 300");
        Vector3 velocity = Find("bottle").GetComponent<Rigidbody>().velocity;
        // The speed is compared to four decimal places: 1 for a Wave push, 0.5 for a Wind push.
        Assert.Equal(speed, Vector3.Distance(velocity, default), 4);
        Assert.True(velocity.x < 0);
        GameObject clone = GameObject.scene.Single(o => o.name == helper + "(Clone)");
        // A velocity straight along -x has a heading of 180°, so a Wave clone is expected at yaw 0
        // and a Wind clone at -180.
        Assert.Equal(turn - Mathf.Atan2(velocity.z, velocity.x) * 180 / Mathf.PI, clone.transform.eulerAngles.y, 3);
        Assert.Equal("RGB(0.788, 0.180, 0.294)", Find(bar).GetComponent<Image>().color.ToString());
        // 100 frames, past the one-second age after which Frame sends KillItWithFire to the clone.
        _game.Run("wait 2");
        Assert.DoesNotContain(GameObject.scene, o => o.name == helper + "(Clone)");
        Assert.InRange(Find(bar).GetComponent<RectTransform>().sizeDelta.x, 125, 128);
        Assert.Equal("RGB(0.075, 0.561, 0.337)", Find(bar).GetComponent<Image>().color.ToString());
    }

    [Fact]
    public void ChronometerRunsOutToTheLoseMessageThenPlayAgain()
    {
        _game.Run("play");
        // 500 frames take the HUD from 100 to 90; the next 4505 bring the total just past 100
        // seconds.
        _game.Run("wait 10");
        Assert.Equal("90", Find("HUD").GetComponent<Text>().text);
        _game.Run("wait 90.1");
        Assert.True(Shown("Lose") && Shown("Play again"));
        Assert.False(Shown("Win") || Shown("Win item") || Shown("HUD") || Shown("bottle"));
        _game.Run("play");
        Assert.False(Shown("Results"));
        Assert.True(Shown("bottle") && Shown("HUD"));
        Assert.Equal("100", Find("HUD").GetComponent<Text>().text);
    }

    [Fact]
    public void SharkLosesTheGameWithItsSound()
    {
        _game.Run("play");
        _game.Run("left 800 410");
        _game.Run("wait 8");
        Assert.True(Shown("Lose") && Shown("Play again"));
        Assert.False(Shown("Win") || Shown("Win item") || Shown("HUD") || Shown("bottle"));
        Assert.True(Find("shark").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MinusKeyThenHawaiiWins()
    {
        _game.Run("play");
        _game.Run("minus");
        // At (-19, 0.15, 3.3) the bottle is about 2.006 from Hawaii at (-21, 0, 3.3), beyond the
        // hit distance of 1, so it still has to move.
        Assert.Equal("(-19.00, 0.15, 3.30)", Position("bottle").ToString());
        _game.Run("left 800 300");
        _game.Run("wait 3");
        Assert.True(Shown("Win") && Shown("Win item") && Shown("Play again"));
        Assert.False(Shown("Lose") || Shown("HUD") || Shown("bottle"));
    }

    [Fact]
    public void BottleBobsAndRocks()
    {
        _game.Run("play");
        _game.Run("wait 5");
        Assert.InRange(Position("bottle").y, 0, 0.15F);
        Assert.NotEqual(0.15F, Position("bottle").y);
        Assert.InRange(Angles("bottle").x, 230, 310);
        Assert.InRange(Angles("bottle").y, -25, 25);
        Assert.NotEqual(0, Angles("bottle").y);
        Find("bottle").transform.eulerAngles = new Vector3(270, 350, 0); // -10 as Unity reads it back
        _game.Run("wait 1");
        // (y + 385) % 360 equals (y + 25) % 360, so the range holds when the yaw is within 25° of
        // 0; 350 gives 15, which is -10.
        Assert.InRange((Angles("bottle").y + 385) % 360, 0, 50);
    }

    [Fact]
    public void SharkWoodAndShipsMove()
    {
        // The bottle is not shown yet, so only the other objects move; in 50 frames the ship, at 2
        // units a second, is expected 2 units along, and the wood, at 0.5, half a unit.
        _game.Run("wait 1");
        Assert.Equal(90, Angles("shark (1)").y, 2);
        Assert.InRange(Angles("woodenpiece").y, -30, 30);
        Assert.NotEqual(0, Angles("woodenpiece").y);
        Assert.Equal("(2.00, 0.00, 10.00)", Position("ship").ToString());
        Assert.Equal(-90, Angles("ship").y);
        Assert.Equal("(14.04, 0.00, -4.00)", Position("shark").ToString());
        Assert.Equal(-90, Angles("shark").y);
        Assert.Equal("(5.50, 0.00, -8.00)", Position("woodenpiece").ToString());
        _game.Run("wait 20");
        Assert.InRange(Position("ship").x, 1.5F, 2);
        Assert.Equal(10, Position("ship").z, 3);
    }

    [Fact]
    public void ParchmentHidesAfterFiveSeconds()
    {
        // 245 frames, just short of 5 seconds; the next 10 bring the total to 5.1.
        _game.Run("wait 4.9");
        Assert.True(Shown("Parchment"));
        _game.Run("wait 0.2");
        Assert.False(Shown("Parchment"));
    }
}
