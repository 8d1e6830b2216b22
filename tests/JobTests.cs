/*
 * Drives the game's scenes through the Play helpers and checks each behaviour end to end, with
 * scene 0 the main menu, 1 the level and 2 the demo end screen. Each test loads a scene, holds
 * keys for a counted number of frames or clicks buttons, then asserts on positions, forms, sprite
 * names, canvases and the build index. Shared setups come from TakeSquare and FallOnTurret. Since
 * Load resets time scale and the quit flag, a test can load a scene again partway through to start
 * a fresh case.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// One test for each job of the scripts, in the order of the jobs' list.
/// </summary>
public class JobTests
{
    [Fact]
    public void MainMenuPlayLoadsLevelOneAndQuitQuits()
    {
        // Clicking Play loads build index 1; the second Load returns to the menu with the quit
        // flag cleared for the Quit case.
        Load(0);
        Click("Play");
        Assert.Equal(1, BuildIndex);
        Load(0);
        Click("Quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void LevelsMenuLevelOneLoadsIt()
    {
        Load(0);
        Click("Level 1");
        Assert.Equal(1, BuildIndex);
    }

    [Fact]
    public void KeyboardMenuMovesTheHighlightAndSubmitPressesIt()
    {
        Load(0);
        // One frame of S moves the highlight from Play to Quit, as the animators' selected flags
        // show; Return then presses Quit, which quits without loading another scene.
        Frames(1, KeyCode.S);
        Assert.True(Get<Animator>("Quit").GetBool("selected"));
        Assert.False(Get<Animator>("Play").GetBool("selected"));
        Frames(1, KeyCode.Return);
        Assert.True(Application.hasQuit);
        Assert.Equal(0, BuildIndex);
    }

    [Fact]
    public void DemoEndMenuGoesBackByButtonOrSubmitAndQuits()
    {
        // Scene 2 is loaded again before each case, because Back and Return both leave it for the
        // menu.
        Load(2);
        Click("Back");
        Assert.Equal(0, BuildIndex);
        Load(2);
        Frames(1, KeyCode.Return);
        Assert.Equal(0, BuildIndex);
        Load(2);
        Click("Quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void PlainFormMovesOnBothAxes()
    {
        Load(1);
        Transform player = Find("player").transform;
        // The first frame's physics step still reads the input of the frame before.
        Frames(11, KeyCode.D, KeyCode.W);
        // So ten frames of input move the plain player 1 unit on each axis, 0.1 per frame.
        Assert.Equal(1f, player.position.x, 3);
        Assert.Equal(1f, player.position.y, 3);
    }

    [Fact]
    public void JNearABlockTakesItOver()
    {
        Load(1);
        GameObject block = Find("square block");
        // After TakeSquare the player stands at the block's x of 3 with its sprite, collider, mass
        // and gravity, and the block object goes inactive.
        Player_Main main = TakeSquare();
        Assert.Equal(Player_Main.form.square, main.FORM);
        Assert.Equal("square 5", main.spriteRenderer.sprite.name);
        Assert.True(main.collisionScript.squareCollider.enabled);
        Assert.False(main.collisionScript.originCollider.enabled);
        Assert.Equal(main.moveScript.S_Mass, main.Rigidbody2D.mass);
        Assert.Equal(main.moveScript.S_gravity, main.Rigidbody2D.gravityScale);
        Assert.False(block.activeSelf);
        Assert.Equal(3f, main.transform.position.x, 3);

        Load(1);
        block = Find("circle block");
        // The circle block lies to the left, so the second case walks left to reach it.
        Frames(20, KeyCode.A);
        Frames(1, KeyCode.J);
        main = Get<Player_Main>("player");
        Assert.Equal(Player_Main.form.circle, main.FORM);
        Assert.Equal("circle 5", main.spriteRenderer.sprite.name);
        Assert.True(main.collisionScript.circleCollider.enabled);
        Assert.Equal(main.moveScript.C_Mass, main.Rigidbody2D.mass);
        Assert.Equal(main.moveScript.C_gravity, main.Rigidbody2D.gravityScale);
        Assert.False(block.activeSelf);
    }

    [Fact]
    public void KSwitchesAnOccupiedBlockBetweenSquareAndCircle()
    {
        Load(1);
        Player_Main main = TakeSquare();
        // K turns the occupied block into a circle, its tag included; the empty frame releases K
        // so the next K counts as a new press, since a held key counts only once.
        Frames(1, KeyCode.K);
        Assert.Equal(Player_Main.form.circle, main.FORM);
        Assert.Equal("circle 5", main.spriteRenderer.sprite.name);
        Assert.Equal("circle", main.occ.tag);
        Frames(1);
        Frames(1, KeyCode.K);
        Assert.Equal(Player_Main.form.square, main.FORM);
        Assert.Equal("square 5", main.spriteRenderer.sprite.name);
    }

    [Fact]
    public void JInsideABlockLeavesItWhereThePlayerIs()
    {
        Load(1);
        GameObject block = Find("square block");
        Player_Main main = TakeSquare();
        // Ten frames to the right carry the square from x 3 to 4, and J drops the block there with
        // its square collider and mass, leaving the player in plain form.
        Frames(10, KeyCode.D);
        Frames(1, KeyCode.J);
        Assert.True(block.activeSelf);
        Assert.Equal(4f, block.transform.position.x, 3);
        Assert.True(block.GetComponent<BoxCollider2D>().enabled);
        Assert.False(block.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(main.moveScript.S_Mass, block.GetComponent<Rigidbody2D>().mass);
        Assert.Equal(Player_Main.form.origin, main.FORM);
        Assert.Equal("player", main.spriteRenderer.sprite.name);
        // Every way out is one step but down, into the ground; a tie goes up.
        Assert.Equal(4f, main.transform.position.x, 3);
        Assert.Equal(1f, main.transform.position.y, 3);
    }

    [Fact]
    public void SquareMovesSidewaysWithGravityByGroundAndRedWhileFalling()
    {
        Load(1);
        Player_Main main = TakeSquare();
        // W does not lift the square: it stays at y 0 while D moves it 1 sideways, and on the
        // ground it keeps gravity scale 1 and stays white.
        Frames(11, KeyCode.D, KeyCode.W);
        Assert.Equal(4f, main.transform.position.x, 3);
        Assert.Equal(0f, main.transform.position.y);
        Assert.Equal(1f, main.Rigidbody2D.gravityScale);
        Assert.Equal(Color.white, main.spriteRenderer.color);

        // Placed in the air and falling at 3, the square takes S_gravity and turns red within one
        // frame.
        Place("player", 4, 3);
        main.Rigidbody2D.velocity = new Vector2(0, -3);
        Frames(1);
        Assert.Equal(main.moveScript.S_gravity, main.Rigidbody2D.gravityScale);
        Assert.Equal(Color.red, main.spriteRenderer.color);
    }

    [Fact]
    public void CircleMovesSidewaysAndJumpsWhileGrounded()
    {
        Load(1);
        Frames(20, KeyCode.A);
        Frames(1, KeyCode.J);
        Player_Main main = Get<Player_Main>("player");
        // In circle form S does not push it down: it stays at y 0 while A carries it to x -4.
        Frames(11, KeyCode.A, KeyCode.S);
        Assert.Equal(-4f, main.transform.position.x, 3);
        Assert.Equal(0f, main.transform.position.y);
        // Two frames because the first still reads the S of the frame before; the velocity equals
        // one impulse, jumpForce over C_Mass, as the stub's AddForce divides force by mass.
        Frames(2, KeyCode.W);
        Assert.Equal(main.moveScript.jumpForce / main.moveScript.C_Mass, main.Rigidbody2D.velocity.y, 3);
    }

    [Fact]
    public void TurretAimsFiresInRangeAndDiesUnderAFallingSquare()
    {
        Load(1);
        GameObject turret = Find("turret");
        ParticleSystem bullets = Get<ParticleSystem>("bullets");
        Assert.False(bullets.isPlaying);
        // The player straight below turns it by -90 degrees about z.
        Assert.Equal(-0.7071f, turret.transform.rotation.z, 3);
        // Holding W carries the plain player up into firing range, and holding S takes it back
        // out, which stops the bullets.
        Frames(25, KeyCode.W);
        Assert.True(bullets.isPlaying);
        Frames(10, KeyCode.S);
        Assert.False(bullets.isPlaying);

        Load(1);
        // A square falling at 5 destroys the turret and leaves one turret boom; RuleTests shows
        // that 4.9 does not.
        FallOnTurret(TakeSquare(), 5);
        Assert.Null(Find("turret"));
        Assert.Equal(1, CountActive("turret boom"));
    }

    [Fact]
    public void BulletHitsCostLifeAndBlocksWearDownToAnExplosion()
    {
        Load(1);
        GameObject player = Find("player");
        Player_Main main = player.GetComponent<Player_Main>();
        // Each hit costs one life: two leave 1 of 3, and the third, after a frame, deactivates the
        // player, spawns one player boom and shows the lose canvas.
        Hit(player);
        Hit(player);
        Assert.Equal(1, main.life);
        Hit(player);
        Frames(1);
        Assert.False(player.activeSelf);
        Assert.Equal(1, CountActive("player boom"));
        Assert.True(Find("game controller").GetComponent<GameController>().LoseCanvas.activeSelf);

        Load(1);
        GameObject block = Find("square block");
        main = TakeSquare();
        // An occupied block takes the hits instead of the player and starts at 5; its life and the
        // player's sprite name count down together, and the fifth hit destroys it and returns the
        // player to plain form.
        for (int life = 4; life > 0; life--)
        {
            Hit(main.gameObject);
            Assert.Equal(life, block.GetComponent<Block>().life);
            Assert.Equal("square " + life, main.spriteRenderer.sprite.name);
        }
        Hit(main.gameObject);
        Frames(1);
        Assert.Equal(Player_Main.form.origin, main.FORM);
        // Assert.False on a GameObject passes once it is destroyed, through UnityEngine.Object's
        // bool conversion.
        Assert.False(block);
        Assert.Equal(1, CountActive("square boom"));

        // A free circle block wears down the same way, with its own sprite showing its life.
        GameObject free = Find("circle block");
        for (int life = 4; life > 0; life--)
        {
            Hit(free);
            Assert.Equal("circle " + life, free.GetComponent<SpriteRenderer>().sprite.name);
        }
        Hit(free);
        Frames(1);
        Assert.False(free);
        Assert.Equal(1, CountActive("circle boom"));
    }

    [Fact]
    public void SwitchIsOnWhileABlockOrThePlayerIsOnIt()
    {
        Load(1);
        Switch lever = Get<Switch>("switch");
        TakeSquare();
        // Walking right as a square onto the switch turns it on, along with its sprite, the lights
        // and the button animator; walking on past it turns them off again.
        Frames(25, KeyCode.D);
        Assert.True(lever.isOn);
        Assert.Equal("switch on", Get<SpriteRenderer>("switch").sprite.name);
        Assert.True(Get<UnityEngine.Experimental.Rendering.Universal.Light2D>("light 1").enabled);
        Assert.True(Get<UnityEngine.Experimental.Rendering.Universal.Light2D>("light 2").enabled);
        Assert.True(Get<Animator>("switch button").GetBool("Down"));
        Frames(20, KeyCode.D);
        Assert.False(lever.isOn);
        Assert.Equal("switch off", Get<SpriteRenderer>("switch").sprite.name);
        Assert.False(Get<UnityEngine.Experimental.Rendering.Universal.Light2D>("light 1").enabled);
        Assert.False(Get<Animator>("switch button").GetBool("Down"));

        // A block placed on the switch at x 6 turns it on as well.
        Place("circle block", 6, 0);
        Frames(1);
        Assert.True(lever.isOn);
    }

    [Fact]
    public void DoorOpensWithTheSwitchAndJThereWins()
    {
        Load(1);
        Door door = Get<Door>("door");
        Assert.False(door.isOpen);
        Place("circle block", 6, 0);
        Place("player", 9.5f, 0.5f);
        Frames(1);
        Assert.True(door.isOpen);
        Assert.Equal("door open", Get<SpriteRenderer>("door").sprite.name);
        Frames(1, KeyCode.J);
        Assert.True(Get<GameController>("game controller").WinCanvas.activeSelf);
    }

    [Fact]
    public void PauseStopsThePhysicsUntilResume()
    {
        Load(1);
        // Escape sets time scale 0, so five frames of D leave the player at x 0; Resume brings it
        // back to 1, and P pauses too.
        Frames(1, KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("pause screen"));
        Frames(5, KeyCode.D);
        Assert.Equal(0f, Find("player").transform.position.x);
        Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("pause screen"));
        Frames(1, KeyCode.P);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EndScreensShowATextAndLeadOn()
    {
        Load(1);
        GameController game = Get<GameController>("game controller");
        // Lose_UI shows one of four texts; Return reloads scene 1 and destroys the old controller,
        // so each later case fetches the new one after a frame.
        game.Lose_UI();
        Frames(1);
        Assert.Contains(game.loseText.text, new[] { "Try Again!", "Never Give Up!", "You can do that better!", "Try harder!" });
        Assert.True(game.volumeforLose.enabled);
        Frames(1, KeyCode.Return);
        Assert.False(game);
        Assert.Equal(1, BuildIndex);

        Frames(1);
        game = Get<GameController>("game controller");
        game.Lose_UI();
        Click("Try again");
        Assert.False(game);

        Frames(1);
        game = Get<GameController>("game controller");
        // Win_UI shows one of five texts; Next loads scene 2, and in the last case Menu loads
        // scene 0.
        game.Win_UI();
        Assert.Contains(game.winText.text, new[] { "You are awesome!", "Congrats!", "You did it!", "I knew you can do it!", "Good Job" });
        Assert.True(game.volumeforWin.enabled);
        Click("Next");
        Assert.Equal(2, BuildIndex);

        Load(1);
        Get<GameController>("game controller").Win_UI();
        Click("Menu");
        Assert.Equal(0, BuildIndex);
    }

    [Fact]
    public void CameraFollowsThePlayerOutsideItsRadius()
    {
        Load(1);
        Transform cameraObj = Find("camera").transform;
        Place("player", 2, 0);
        Frames(1);
        // At x 2 the player is inside the radius of 3, so the camera stays at 0.
        Assert.Equal(0f, cameraObj.position.x, 3);
        // Radius 3 keeps the goal at 2 for a player at 5; t 0.1 moves a tenth of the way.
        Place("player", 5, 0);
        Frames(1);
        Assert.Equal(0.2f, cameraObj.position.x, 3);
        Frames(1);
        // The next frame covers a tenth of the remaining 1.8: 0.2 + 0.18 = 0.38.
        Assert.Equal(0.38f, cameraObj.position.x, 3);

        // A camera that starts with the player away from the origin stays on the player.
        Place("player", -10, 0);
        CameraObj late = new GameObject("late camera").AddComponent<CameraObj>();
        late.t = 0.1f;
        late.radius = 3;
        // A single frame is enough: the new camera is already at -10, not a tenth of the way
        // there.
        Frames(1);
        Assert.Equal(-10f, late.transform.position.x, 3);
    }

    [Fact]
    public void BulletFliesToTheWallThenBurstsAndGoes()
    {
        Load(1);
        GameObject bullet = Find("bullet");
        Frames(10);
        // Ten frames bring the bullet to x -9.1; thirty more reach the wall, where it hides its
        // sprite, disables its collider and the burst plays.
        Assert.Equal(-9.1f, bullet.transform.position.x, 3);
        Frames(30);
        Assert.False(bullet.GetComponent<SpriteRenderer>().enabled);
        Assert.False(bullet.GetComponent<BoxCollider2D>().enabled);
        Assert.True(Get<ParticleSystem>("burst").isPlaying);
        // After that it stays put, and the object lasts through 100 more frames but is gone within
        // the 60 after.
        float stopped = bullet.transform.position.x;
        Frames(100);
        Assert.Equal(stopped, bullet.transform.position.x);
        Assert.True(bullet);
        Frames(60);
        Assert.False(bullet);
    }

    [Fact]
    public void ParticlesCarryOneInstanceEach()
    {
        Load(1);
        ParticleSystem sparks = Get<ParticleSystem>("sparks");
        // Three emitted particles give three active spark objects at (-6, -3, 0), and Clear
        // removes all of them by the next frame.
        sparks.Emit(3);
        Frames(1);
        Assert.Equal(3, CountActive("spark"));
        Assert.Equal(new Vector3(-6, -3, 0), Find("spark").transform.position);
        sparks.Clear();
        Frames(1);
        Assert.Equal(0, CountActive("spark"));

        // World-space particles stay where they were emitted when the system moves.
        sparks.main.simulationSpace = ParticleSystemSimulationSpace.World;
        sparks.Emit(1);
        Place("sparks", 2, 0);
        Frames(1);
        Assert.Equal(1, CountActive("spark"));
        Assert.Equal(new Vector3(-6, -3, 0), Find("spark").transform.position);
    }
}
