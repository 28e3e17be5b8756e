/*
 * Builds each of the four scenes in code and registers the builders by name, so a scene load runs
 * the matching method to create its objects. Every builder creates objects through Make, at a
 * local position under an optional parent. Builders then attach components, fill private
 * serialized fields by reflection through Set and wire buttons to handler methods with Btn. In the
 * Game builder the walls, LimitLayer and the creatures' ray masks share one layer, creature
 * templates sit under an inactive parent for the spawner to clone, and the fences carry timed
 * animation events that call their own handlers.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The four scenes, built in code as Unity would load them: objects, components, their fields,
/// the buttons wired to their handlers and the animation events.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Walls are put on this layer, and every creature's LM mask is 1 &lt;&lt; 8 = 256, the bit for
    /// layer 8, so their raycasts select the walls by layer.
    /// </summary>
    const int LimitLayer = 8;

    /// <summary>
    /// Must run before the first LoadScene, because a load calls the builder stored here under the
    /// scene's name.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes["Splash"] = Splash;
        SceneManager.scenes["MainMenu"] = MainMenu;
        SceneManager.scenes["Tutorial"] = Tutorial;
        SceneManager.scenes["Game"] = Game;
    }

    static void Splash()
    {
        // PlayGamesScript's Awake marks this object DontDestroyOnLoad, so it outlives the splash
        // while the rest of the scene is removed on the next load.
        Make("PlayGames").AddComponent<PlayGamesScript>();
        var splash = Make("SplashScreen").AddComponent<SplashScreen>();
        Set(splash, "intro", Make("intro", active: false));
        Set(splash, "LogoS", Sound("logoSound", 6));
        Set(splash, "TextS", Sound("textSound", 16));
        Btn("SkipInfo", splash.SkipInfo);
    }

    static void MainMenu()
    {
        var menu = Make("MainMenu").AddComponent<MenuData>();
        var sounds = new AudioSource[5];
        for (int i = 0; i < sounds.Length; i++) sounds[i] = Sound("confirmationSound" + i, 0.5f);
        Set(menu, "confirmationSounds", sounds);
        // The menu music loops and starts on its own; the extra track loops but waits to be
        // played.
        menu.background = Sound("background", loop: true, playOnAwake: true);
        menu.extra = Sound("extra", loop: true);
        GameObject info = Make("info"), store = Make("store");
        Set(menu, "infoGO", info);
        Set(menu, "storeGO", store);
        var images = new GameObject[6];
        // The six images are children of info, so hiding info also hides them from Find and
        // Update, which test the whole parent chain.
        for (int i = 0; i < images.Length; i++) images[i] = Make("infoImage" + i, info.transform);
        Set(menu, "infoImagesGO", images);
        Btn("StartBtn", menu.StartBtn);
        Btn("StoreBtn", menu.StoreBtn);
        Btn("InfoBtn", menu.InfoBtn);
        Btn("Leaderboard", menu.Leaderboard);
        Btn("InfoFoward", menu.InfoFoward, info.transform);
        Btn("InfoBackward", menu.InfoBackward, info.transform);
        // Two buttons share the name BackToMenu, one under each panel. A click by name reaches the
        // first one in creation order whose parents are all active: the info one when both panels
        // are shown.
        Btn("BackToMenu", menu.BackToMenu, info.transform);
        Btn("BackToMenu", menu.BackToMenu, store.transform);
    }

    static void Tutorial()
    {
        Btn("SkipTutorial", Make("Tutorial").AddComponent<TutorialController>().SkipTutorial);
    }

    static void Game()
    {
        // The MainCamera tag is how Unity's Camera.main finds a camera, which Host needs to turn
        // typed world coordinates into screen points; orthographic size 9 makes the view 18 units
        // tall.
        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 9;

        var data = Make("GameData").AddComponent<GameData>();
        data.collidersSpawn = Make("collidersSpawn");
        // The four limits frame a box 15 wide and 8 tall about the origin, with sides at x = ±7.5
        // and y = ±4, each wall 0.2 thick.
        Wall("limitRight", data.collidersSpawn.transform, 7.5f, 0, 0.2f, 8);
        Wall("limitLeft", data.collidersSpawn.transform, -7.5f, 0, 0.2f, 8);
        Wall("limitTop", data.collidersSpawn.transform, 0, 4, 15, 0.2f);
        Wall("limitBottom", data.collidersSpawn.transform, 0, -4, 15, 0.2f);
        // The fence limits stand at x = ±6 and are 18 tall, the full view height; they have no
        // parent, so they are not under collidersSpawn.
        Wall("blueFenceLimit", null, -6, 0, 0.2f, 18);
        Wall("orangeFenceLimit", null, 6, 0, 0.2f, 18);
        // One object fills both fields. The fence's 10-wide trigger at x = -11 spans x -16 to -6,
        // ending on blueFenceLimit.
        data.blueFence = data.blueFencePosition = Fence("blueFence", "BlueFence", -11, "CallSharkBlueIsVaziando");
        data.blueFence.AddComponent<blueFence>().blueFenceHighlight = Make("blueFenceHighlight", data.blueFence.transform, active: false);
        data.orangeFence = data.orangeFencePosition = Fence("orangeFence", "OrangeFence", 11, "CallSharkOrangeIsVaziando");
        data.orangeFence.AddComponent<orangeFence>().orangeFenceHighlight = Make("orangeFenceHighlight", data.orangeFence.transform, active: false);

        // Lengths are in seconds; only gameSound and backgroundAudio loop, and of these only
        // backgroundAudio starts on its own.
        data.coroutineSound = Sound("coroutineSound", 4);
        data.beginSound = Sound("beginSound", 1.5f);
        data.gameSound = Sound("gameSound", loop: true);
        data.sharkFence = Sound("sharkFence");
        data.fenceClearing = Sound("fenceClearing", 3);
        data.gameOverSound = Sound("gameOverSound", 2);
        data.clickFeedback = Sound("clickFeedback", 0.2f);
        data.backgroundAudio = Sound("backgroundAudio", loop: true, playOnAwake: true);
        data.specialClock = Sound("specialClock", 2);
        data.specialHeart = Sound("specialHeart", 2);
        data.specialSonar = Sound("specialSonar", 2);
        data.shipHorn = Sound("shipHorn", 2);

        data.bora321Screen = Make("bora321Screen", active: false);
        data.boraArray = new GameObject[4];
        // The countdown images are named from the top down: index 0 is bora3, 1 is bora2, 2 is
        // bora1 and 3 is bora0.
        for (int i = 0; i < 4; i++) data.boraArray[i] = Make("bora" + (3 - i), data.bora321Screen.transform, active: false);
        data.pauseScreen = Make("pauseScreen", active: false);
        // The resume button is a child of pauseScreen, which starts hidden, so it cannot be found
        // by name until that screen is shown; the same holds under the continue and game-over
        // screens.
        Btn("ResumeBtn", data.ResumeBtn, data.pauseScreen.transform);
        data.continueScreen = Make("continueScreen", active: false);
        Btn("adsBtn", data.reviveWithAds, data.continueScreen.transform);
        Btn("itemBtn", data.reviveWithItem, data.continueScreen.transform);
        Set(data, "continueSeconds", Text("continueSeconds", data.continueScreen.transform));
        data.gameOverScreen = Make("gameOverScreen", active: false);
        Set(data, "gameOverScoreText", Text("gameOverScoreText", data.gameOverScreen.transform));
        Set(data, "gameOverHighScoreText", Text("gameOverHighScoreText", data.gameOverScreen.transform));
        Btn("backToMainMenu", data.backToMainMenu, data.gameOverScreen.transform);
        data.hitScreen = Make("hitScreen", active: false);
        data.octDyeScreen = Make("octDyeScreen", active: false);
        data.sonarScreen = Make("sonarScreen", active: false);
        data.clockScreen = Make("clockScreen", active: false);
        data.soundOn = Make("soundOn");
        data.soundOff = Make("soundOff");
        Btn("PauseBtn", data.PauseBtn);
        Btn("SoundBtn", data.SoundBtn);
        // Btn returns the button's object so the counter text can be placed under it.
        data.sonarBTN = Btn("sonarBTN", data.SonarBTN);
        Set(data, "sonarText", Text("sonarText", data.sonarBTN.transform));
        data.hourglassBTN = Btn("hourglassBTN", data.HourglassBTN);
        Set(data, "clockText", Text("clockText", data.hourglassBTN.transform));
        Set(data, "scoreText", Text("scoreText"));
        data.dragger = Make("dragger");

        // Templates sit under an inactive parent so they never wake, update or show up to Find;
        // their clones have no parent and keep their own active flag, so they run.
        var prefabs = Make("prefabs", active: false).transform;
        var spawner = Make("Spawner").AddComponent<Spawner>();
        // Index order the spawner sees: 0 orange shark, 1 blue shark, 2 and 3 the two creatures
        // built as octopuses, 4 the spike.
        spawner.shark = new[] { Shark("orangeShark", "OrangeShark", prefabs), Shark("blueShark", "BlueShark", prefabs), Octopus("robalo", prefabs), Octopus("moreia", prefabs), Spike(prefabs) };
        spawner.spawnPosition = new GameObject[6];
        // x = i % 3 * 4 - 4 gives -4, 0 and 4, and y is 7 for the first three and -7 for the rest:
        // three points above and three below the walls at y = ±4.
        for (int i = 0; i < 6; i++) spawner.spawnPosition[i] = Make("spawnPosition" + i, x: i % 3 * 4 - 4, y: i < 3 ? 7 : -7);
        for (int i = 0; i < 2; i++)
        {
            // octSmoke is filled here, not created, so GameData must already hold an array with at
            // least two slots.
            data.octSmoke[i] = Make("smoke" + i, prefabs);
            data.octSmoke[i].AddComponent<Smoke>();
        }
    }

    static GameObject Shark(string name, string tag, Transform prefabs)
    {
        var shark = Creature(name, tag, prefabs);
        var movement = shark.AddComponent<SharkMovement>();
        movement.raycastDirection = Make("raycastDirection", shark.transform, 0, 1);
        movement.giroHighlight = Make("giroHighlight", shark.transform, active: false);
        movement.gameOverHighlight = Make("gameOverHighlight", shark.transform, active: false);
        movement.bite = Make("bite", shark.transform, active: false);
        Set(movement, "LM", (LayerMask)(1 << LimitLayer));
        shark.AddComponent<BoxCollider2D>();
        // Each entry names an animation, the method it calls and a time. gameOver calls
        // GoToCenterGameOver at 0.5, activateBite at 1.5 and selfDestruct at 2.5; gameOver2 has no
        // GoToCenterGameOver and runs the other two half a second earlier.
        shark.AddComponent<Animator>().events.AddRange(new[] {
            ("gameOver", "GoToCenterGameOver", 0.5f), ("gameOver", "activateBite", 1.5f), ("gameOver", "selfDestruct", 2.5f),
            ("gameOver2", "activateBite", 1f), ("gameOver2", "selfDestruct", 2f) });
        return shark;
    }

    static GameObject Octopus(string name, Transform prefabs)
    {
        var octopus = Creature(name, "Octopus", prefabs);
        var movement = octopus.AddComponent<OctopusMovement>();
        movement.raycastDirection = Make("raycastDirection", octopus.transform, 0, 1);
        Set(movement, "LM", (LayerMask)(1 << LimitLayer));
        return octopus;
    }

    static GameObject Spike(Transform prefabs)
    {
        var spike = Creature("spike", "Spike", prefabs);
        Set(spike.AddComponent<Espinho>(), "LM", (LayerMask)(1 << LimitLayer));
        return spike;
    }

    static GameObject Creature(string name, string tag, Transform prefabs)
    {
        var creature = Make(name, prefabs);
        creature.tag = tag;
        // The spike's tap test checks the dragger's position against this renderer's bounds.
        creature.AddComponent<SpriteRenderer>().size = new Vector2(1.5f, 1.5f);
        return creature;
    }

    static GameObject Fence(string name, string tag, float x, string emptying)
    {
        var fence = Make(name, x: x);
        fence.tag = tag;
        // The 10 by 6 trigger is what reports each shark overlapping the fence.
        var trigger = fence.AddComponent<BoxCollider2D>();
        trigger.isTrigger = true;
        trigger.size = new Vector2(10, 6);
        // The needToEmpty animation calls the emptying handler passed in at 0.5, CallEmptyFence at
        // 3.5 and CallContinueGame at 4.
        fence.AddComponent<Animator>().events.AddRange(new[] {
            ("needToEmpty", emptying, 0.5f), ("needToEmpty", "CallEmptyFence", 3.5f), ("needToEmpty", "CallContinueGame", 4f) });
        return fence;
    }

    static void Wall(string name, Transform parent, float x, float y, float width, float height)
    {
        var wall = Make(name, parent, x, y);
        // Creatures compare the hit collider's tag with SharkLimit, and the layer lets their mask
        // pick walls out.
        wall.tag = "SharkLimit";
        wall.layer = LimitLayer;
        wall.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        // The parent is set before the position, so x and y are local to it; with no parent they
        // are world coordinates.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        // Builders run during a scene load, when the engine prints nothing, so hiding objects here
        // adds no output lines.
        go.SetActive(active);
        return go;
    }

    static AudioSource Sound(string name, float length = 1, bool loop = false, bool playOnAwake = false)
    {
        var sound = Make(name).AddComponent<AudioSource>();
        sound.length = length;
        sound.loop = loop;
        sound.playOnAwake = playOnAwake;
        return sound;
    }

    static GameObject Btn(string name, UnityAction handler, Transform parent = null)
    {
        var button = Make(name, parent);
        button.AddComponent<Button>().onClick.AddListener(handler);
        return button;
    }

    static TextMeshProUGUI Text(string name, Transform parent = null) => Make(name, parent).AddComponent<TextMeshProUGUI>();

    /// <summary>Sets a serialized field, as Unity's loader does, private ones too.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
