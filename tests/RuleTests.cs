/*
 * Checks the edges behind the job tests with the same Play helpers: a held key counting once, end
 * screens that shut each other out and stop pausing, Next on the last scene, the door closing,
 * presses that change nothing, the turret's fall threshold, the way out of a block and grounding.
 * Several cases move objects with Place and step a single frame instead of walking there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

/// <summary>
/// The rules that the jobs rest on: their branches and edges.
/// </summary>
public class RuleTests
{
    [Fact]
    public void MenuIndexMovesOncePerPressAndWrapsBothWays()
    {
        Load(0);
        MenuButtonController play = Get<MenuButtonController>("Play");
        // Three frames of held S count as one press, giving 1; the empty frame releases S so the
        // next press is new, and with two buttons it wraps from 1 to 0, while W wraps from 0 back
        // to 1.
        Frames(3, KeyCode.S);
        Assert.Equal(1, play.index);
        Frames(1);
        Frames(1, KeyCode.S);
        Assert.Equal(0, play.index);
        Frames(1);
        Frames(1, KeyCode.W);
        Assert.Equal(1, play.index);
        // Both buttons' controllers report the same index.
        Assert.Equal(1, Get<MenuButtonController>("Quit").index);
    }

    [Fact]
    public void OnlyTheFirstEndScreenShowsAndPauseWaitsNoMore()
    {
        Load(1);
        GameController game = Get<GameController>("game controller");
        // Whichever end screen comes first holds: the later call shows nothing, and after a win
        // Escape no longer pauses.
        game.Lose_UI();
        game.Win_UI();
        Assert.False(game.WinCanvas.activeSelf);
        Assert.False(game.volumeforWin.enabled);

        Load(1);
        game = Get<GameController>("game controller");
        game.Win_UI();
        game.Lose_UI();
        Assert.False(game.LoseCanvas.activeSelf);
        Frames(1, KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.PauseCanvas.activeSelf);
    }

    [Fact]
    public void NextLevelOnTheLastSceneDoesNothing()
    {
        Load(1);
        // Removing entry 2 makes scene 1 the last one; the finally block puts it back because the
        // scene list is static and later tests need it.
        System.Action demoEnd = SceneManager.buildSettings[2];
        SceneManager.buildSettings.RemoveAt(2);
        try
        {
            GameController game = Get<GameController>("game controller");
            game.Win_UI();
            Click("Next");
            Assert.Equal(1, BuildIndex);
            // The controller still exists, so no scene was loaded.
            Assert.True(game);
        }
        finally
        {
            SceneManager.buildSettings.Add(demoEnd);
        }
    }

    [Fact]
    public void DoorClosesWhenTheSwitchGoesOffAndJTakingABlockThereDoesNotWin()
    {
        Load(1);
        Door door = Get<Door>("door");
        Place("circle block", 6, 0);
        Frames(1);
        Assert.True(door.isOpen);
        // Moving the block off the switch closes the door on the next frame.
        Place("circle block", -3, 0);
        Frames(1);
        Assert.False(door.isOpen);
        Assert.Equal("door closed", Get<SpriteRenderer>("door").sprite.name);

        // The square block keeps the switch on while the circle block sits in the door under the
        // player, so J takes that block instead of winning.
        Place("square block", 6, 0);
        Place("circle block", 9.5f, -0.3f);
        Place("player", 9.5f, 0.5f);
        Frames(1);
        Frames(1, KeyCode.J);
        Assert.True(door.isOpen);
        Assert.Equal(Player_Main.form.circle, Get<Player_Main>("player").FORM);
        Assert.False(Get<GameController>("game controller").WinCanvas.activeSelf);
    }

    [Fact]
    public void JWithNoBlockNearAndKInPlainFormLeaveThePlayerPlain()
    {
        Load(1);
        Player_Main main = Get<Player_Main>("player");
        // With no block near, J does nothing; the empty frame releases it before K, which in plain
        // form also changes nothing, so occ stays the player's own object.
        Frames(1, KeyCode.J);
        Frames(1);
        Frames(1, KeyCode.K);
        Assert.Equal(Player_Main.form.origin, main.FORM);
        Assert.Same(main.gameObject, main.occ);
        Assert.Equal("player", main.spriteRenderer.sprite.name);
    }

    [Fact]
    public void TurretSurvivesASlowSquareAndAnyCircle()
    {
        Load(1);
        Player_Main main = TakeSquare();
        // A square at 4.9 leaves the turret standing where the job test's 5 breaks it, and a
        // circle does not break it even at 50.
        FallOnTurret(main, 4.9f);
        Assert.NotNull(Find("turret"));

        Place("player", 0, 9);
        Frames(1, KeyCode.K);
        Assert.Equal(Player_Main.form.circle, main.FORM);
        FallOnTurret(main, 50);
        Assert.NotNull(Find("turret"));
    }

    [Fact]
    public void LeavingABlockStepsOutTheShortestWay()
    {
        Load(1);
        Player_Main main = TakeSquare();
        // Inside the door, up takes two steps and left one.
        Place("player", 10, 0);
        Frames(1);
        Frames(1, KeyCode.J);
        Assert.Equal(new Vector3(9, 0, 0), main.transform.position);
    }

    [Fact]
    public void OnlyABlockFormOverTheGroundLayerIsGrounded()
    {
        Load(1);
        Player_Collision collision = Get<Player_Collision>("player");
        // isOnGround reads the current position: plain form is not grounded, the square is at the
        // start but not at height 6.5, the circle is not grounded up there, and at x 3 on the
        // floor it is.
        Assert.False(collision.isOnGround());
        TakeSquare();
        Assert.True(collision.isOnGround());
        Place("player", 0, 6.5f);
        Assert.False(collision.isOnGround());
        Frames(1, KeyCode.K);
        Assert.False(collision.isOnGround());
        Place("player", 3, 0);
        Assert.True(collision.isOnGround());
    }
}
