/*
 * Registers the three scene builders, MainMenu, Level1 and DemoEnd, at build indices 0, 1 and 2,
 * and builds a scene's objects in code when its index is loaded. Load requests the scene and runs
 * one frame, at whose end the old objects are cleared and the builder runs, so the new scripts get
 * Awake and Start only on the next frame. Builders wire scripts to each other and to child objects
 * through small helpers, filling private fields with Set before any Awake runs. Find takes the
 * first active object with the name in creation order, so the two Menu buttons resolve to
 * whichever canvas is shown.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The build settings: each scene is built in code, as Unity's loader builds it from its scene
/// file. Art is a blank placeholder sprite named after what it shows.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The layer index given to the ground object; Level1 turns it into the player's ground mask.
    /// </summary>
    public const int GroundLayer = 8;

    /// <summary>
    /// The builders are added only while the list is empty, so later loads never register them
    /// twice; an index above 2 throws when the frame's end tries to run its builder.
    /// </summary>
    public static void Load(int buildIndex)
    {
        if (SceneManager.sceneCountInBuildSettings == 0)
            SceneManager.buildSettings.AddRange(new System.Action[] { MainMenu, Level1, DemoEnd });
        SceneManager.LoadScene(buildIndex);
        Engine.Frame();
    }

    // Active objects only, as the pointer and the screen see them.
    public static GameObject Find(string name) =>
        Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).FirstOrDefault(g => g.name == name);

    static void MainMenu()
    {
        var menu = Make("main menu", 0, 0).AddComponent<Main_menu>();
        menu.pLayB = Button("Play", menu.transform);
        menu.optionsB = Button("Options", menu.transform);
        menu.levelsB = Button("Levels", menu.transform);
        menu.quitB = Button("Quit", menu.transform);
        // Only Play and Quit get menu controllers, with indices 0 and 1 against a maxIndex of 1;
        // Options and Levels are plain buttons.
        MenuItem(menu.pLayB.gameObject, 0, menu.PlayTheGame);
        MenuItem(menu.quitB.gameObject, 1, menu.QuitTheGame);

        // The levels and options menus are built active alongside the main menu, and their Back
        // buttons get no click listener here.
        var levels = Make("levels menu", 0, 0).AddComponent<Levels_menu>();
        levels.level_1 = Button("Level 1", levels.transform);
        levels.Back = Button("Levels back", levels.transform);
        var options = Make("options menu", 0, 0).AddComponent<Options_menu>();
        options.Back = Button("Options back", options.transform);
    }

    static void Level1()
    {
        var ground = Make("ground", 0, -1);
        ground.layer = GroundLayer;
        ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
        Draw(ground, "ground");

        // The four player scripts point at each other below: main holds the other three and each
        // of them holds main, all set before the first Awake runs.
        var player = Make("player", 0, 0);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        Draw(player, "player");
        player.AddComponent<Animator>();
        var main = player.AddComponent<Player_Main>();
        var input = player.AddComponent<Player_Input>();
        var collision = player.AddComponent<Player_Collision>();
        var move = player.AddComponent<Player_Movement>();
        // A field name that the script's type lacks makes GetField return null, so Set throws a
        // NullReferenceException and the scene stops building at that line.
        Set(main, "inputScript", input);
        Set(main, "collisionScript", collision);
        Set(main, "moveScript", move);
        Set(input, "main", main);
        Set(collision, "main", main);
        Set(move, "main", main);
        main.life = 3;
        // Reads back the Sprite that Draw gave the renderer, so OriginSprite and the renderer
        // share the same instance.
        main.OriginSprite = player.GetComponent<SpriteRenderer>().sprite;
        Set(main, "boom_effect", Prefab("player boom"));
        Set(main, "tail_particle", Make("tail", 0, 0, player.transform).AddComponent<ParticleSystem>());
        Set(main, "bloackTail_particle", Make("block tail", 0, 0, player.transform).AddComponent<ParticleSystem>());
        // Two separate circle colliders of radius 0.5 plus a box, all on the player object itself;
        // the collision script holds each by its own field.
        Set(collision, "originCollider", Circle(player, 0.5f));
        Set(collision, "circleCollider", Circle(player, 0.5f));
        Set(collision, "squareCollider", player.AddComponent<BoxCollider2D>());
        // The cast goes through LayerMask's int conversion: 1 << 8 = 256, the bit for the ground
        // layer alone.
        Set(collision, "whatIsGround", (LayerMask)(1 << GroundLayer));
        // The checks sit half a unit below and above the player's centre, on the edge of its
        // radius-0.5 circles, and move with it as children.
        Set(collision, "GroundCheck", Make("GroundCheck", 0, -0.5f, player.transform).transform);
        Set(collision, "RoofCheck", Make("RoofCheck", 0, 0.5f, player.transform).transform);
        // Speeds of 100 move a tenth of a unit a frame.
        Set(move, "O_moveSpeed", 100f);
        Set(move, "S_moveSpeed", 100f);
        Set(move, "C_moveSpeed", 100f);
        move.jumpForce = 200;

        // One block of each form, 3 units right and left of the player's start, on its line y = 0.
        AddBlock("square block", 3, Block.form.square);
        AddBlock("circle block", -3, Block.form.circle);

        // The 1 by 0.5 box centred at y = -0.25 spans -0.5 to 0, so it rests on the ground's top
        // edge: ground at y = -1 with height 1 tops out at -0.5.
        var lever = Make("switch", 6, -0.25f);
        Draw(lever, "switch off");
        lever.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.5f);
        var switchScript = lever.AddComponent<Switch>();
        // Art builds a new Sprite, so sprite_Off is a different object from the renderer's
        // starting sprite, though both are named switch off.
        Set(switchScript, "sprite_On", Art("switch on"));
        Set(switchScript, "sprite_Off", Art("switch off"));
        Set(switchScript, "light1", Make("light 1", -0.4f, 0, lever.transform).AddComponent<Light2D>());
        Set(switchScript, "light2", Make("light 2", 0.4f, 0, lever.transform).AddComponent<Light2D>());
        Make("switch button", 0, 0, lever.transform).AddComponent<Animator>();

        // The 1 by 2 box centred at y = 0.5 spans -0.5 to 1.5, standing on the ground like the
        // switch.
        var door = Make("door", 10, 0.5f);
        Draw(door, "door closed");
        door.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        var doorScript = door.AddComponent<Door>();
        Set(doorScript, "Open", Art("door open"));
        Set(doorScript, "Closed", Art("door closed"));

        // Six units straight above the player's start.
        var turret = Make("turret", 0, 6);
        Draw(turret, "turret");
        turret.AddComponent<BoxCollider2D>();
        var turretScript = turret.AddComponent<Turret>();
        Set(turretScript, "followTarget", true);
        turretScript.range = 4;
        turretScript.SpeedToDie = 5;
        turretScript.boom_effect = Prefab("turret boom");
        var bullets = Make("bullets", 0, 0, turret.transform);
        // The example's hit command sends its message only for playing particle systems with this
        // tag, so this is the system it uses.
        bullets.tag = "bullet";
        bullets.AddComponent<ParticleSystem>();

        var wall = Make("wall", -12, 4);
        Draw(wall, "wall");
        wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 4);
        // The bullet heads along (-1, 0) toward the wall at the same height; its left edge at -8.1
        // is 3.4 units from the wall's right edge at -11.5.
        var shot = Make("bullet", -8, 4);
        Draw(shot, "bullet");
        shot.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        var bullet = shot.AddComponent<Bullet>();
        bullet.direction = new Vector2(-1, 0);
        bullet.boomPart = Make("burst", 0, 0, shot.transform).AddComponent<ParticleSystem>();

        var sparks = Make("sparks", -6, -3);
        sparks.AddComponent<ParticleSystem>();
        sparks.AddComponent<AttachGameObjectsToParticles>().m_Prefab = Prefab("spark");

        var cameraObj = Make("camera", 0, 0).AddComponent<CameraObj>();
        cameraObj.t = 0.1f;
        cameraObj.radius = 3;

        var game = Make("game controller", 0, 0).AddComponent<GameController>();
        // All three canvases start inactive, so their texts and buttons stay out of Find and of
        // the screen until a script activates them.
        game.LoseCanvas = Canvas("lose screen", out game.loseText);
        game.WinCanvas = Canvas("win screen", out game.winText);
        game.PauseCanvas = Canvas("pause screen", out Text paused);
        paused.text = "Paused";
        game.volumeforLose = Make("lose volume", 0, 0).AddComponent<Volume>();
        game.volumeforWin = Make("win volume", 0, 0).AddComponent<Volume>();
        game.TryAgainButton = Button("Try again", game.LoseCanvas.transform);
        var tryAgain = game.TryAgainButton.gameObject.AddComponent<TryAgainButton>();
        Set(tryAgain, "animator", tryAgain.gameObject.AddComponent<Animator>());
        tryAgain.invokeMethod = new UnityEvent();
        // These buttons call GameController methods directly through the Button helper, with no
        // script between click and method.
        Button("Menu", game.LoseCanvas.transform, game.BackToMenu);
        Button("Next", game.WinCanvas.transform, game.GoNextLevel);
        Button("Menu", game.WinCanvas.transform, game.BackToMenu);
        Button("Resume", game.PauseCanvas.transform, game.ResumeGame);
    }

    static void DemoEnd()
    {
        var demo = Make("demo end menu", 0, 0).AddComponent<DemoMenu>();
        demo.back_to_Level1_buttom = Button("Back", demo.transform);
        demo.quitButton = Button("Quit", demo.transform);
    }

    static void AddBlock(string name, float x, Block.form form)
    {
        var g = Make(name, x, 0);
        g.tag = form.ToString();
        var block = g.AddComponent<Block>();
        block.Form = form;
        // Range(1, 5) yields 1 to 5, giving sprites square 1 to square 5 and circle 1 to circle 5;
        // the block starts drawn with number 5 of its form.
        block.squareSprites = Enumerable.Range(1, 5).Select(i => Art("square " + i)).ToArray();
        block.circleSprites = Enumerable.Range(1, 5).Select(i => Art("circle " + i)).ToArray();
        Draw(g, form + " 5");
        // Both colliders are made but only the one matching the form is enabled: a square block
        // has an enabled box and a disabled circle, a circle block the reverse.
        g.AddComponent<BoxCollider2D>().enabled = form == Block.form.square;
        Circle(g, 0.5f).enabled = form == Block.form.circle;
        g.AddComponent<Rigidbody2D>();
        block.S_boom_effect = Prefab("square boom");
        block.C_boom_effect = Prefab("circle boom");
    }

    static void MenuItem(GameObject item, int index, UnityAction press)
    {
        item.AddComponent<AudioSource>();
        // ONPress calls the given action; each menu item gets its own audio source and animator
        // next to the controller.
        var controller = item.AddComponent<MenuButtonController>();
        controller.ONPress = new UnityEvent();
        controller.ONPress.AddListener(press);
        Set(controller, "animator", item.AddComponent<Animator>());
        Set(controller, "maxIndex", 1);
        Set(controller, "thisIndex", index);
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        var g = new GameObject(name);
        // Parent is set before localPosition, so x and y are offsets from the parent, or world
        // coordinates when there is none.
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Each call makes a fresh Sprite; only the name tells two sprites' art apart.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static void Draw(GameObject g, string sprite) => g.AddComponent<SpriteRenderer>().sprite = Art(sprite);

    static CircleCollider2D Circle(GameObject g, float radius)
    {
        var collider = g.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        return collider;
    }

    // Effect prefabs are empty placeholders, kept inactive as assets are.
    static GameObject Prefab(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    static Button Button(string name, Transform parent, UnityAction onClick = null)
    {
        // The button sits on a new child at its parent's origin, and its onClick gets a listener
        // only when one is passed.
        var button = Make(name, 0, 0, parent).AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    // Canvases start hidden; their text is empty until a script sets it.
    static GameObject Canvas(string name, out Text text)
    {
        var canvas = Make(name, 0, 0);
        text = Make(name + " text", 0, 0, canvas.transform).AddComponent<Text>();
        // Deactivating the canvas after adding its text hides the text too, since a child is
        // active in the hierarchy only while its parent is.
        canvas.SetActive(false);
        return canvas;
    }

    // Sets a serialized field, private or internal too, as Unity's deserializer does.
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
}
