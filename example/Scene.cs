// Plays the part of the Unity scene and its Resources folder: registers the prefabs (kept under an
// inactive object), builds the scene's objects with their scene values under an inactive root, then
// activates it. Art is blank: sprites have a size and a colour and nothing else.
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Set by Build; Root is where Program's searches start, and its scale is undone in printed
    /// positions.
    /// </summary>
    public static Transform Root;
    public static TouchStick Stick;
    public static UILabel Score;
    public static Camera Minimap;

    public static void Build()
    {
        // Prefabs go under an inactive holder, so their scripts get no Awake or OnEnable; clones
        // are made unparented and keep their own active flag, so they come alive.
        var prefabs = Make("Resources", null);
        prefabs.SetActive(false);

        var ball = Make("Ball", prefabs.transform, "Player");
        var ballControl = ball.AddComponent<BallController>();
        ballControl.sprite = Widget<UISprite>(ball, 100);
        // Radius 50 is half the 100-wide sprite, so the trigger circle covers the drawn ball; food
        // (30, 15) and trap (100, 50) follow the same rule.
        ball.AddComponent<CircleCollider2D>().radius = 50;
        ballControl.Name = Make("Name", ball.transform).AddComponent<UILabel>();
        var vision = Make("BotVision", ball.transform);
        // The vision circle reaches ten body radii out.
        vision.AddComponent<CircleCollider2D>().radius = 500;
        vision.AddComponent<BotVision>().Bot = ballControl;
        var joiner = Make("Joiner", ball.transform, "Joiner");
        joiner.AddComponent<CircleCollider2D>().radius = 5;
        joiner.AddComponent<Joiner>();
        Resources.Add("Ball", ball);

        var bot = Make("Bot", prefabs.transform);
        Make("Body", bot.transform).AddComponent<BotController>();
        Resources.Add("Bot", bot);

        var player = Make("Player", prefabs.transform);
        var body = Make("Body", player.transform).AddComponent<PlayerBodyControl>();
        body.Navigator = Make("Navigator", player.transform).transform;
        Resources.Add("Player", player);

        var food = Make("Food", prefabs.transform, "Food");
        var foodSprite = Widget<UISprite>(food, 30);
        food.AddComponent<CircleCollider2D>().radius = 15;
        food.AddComponent<FoodController>().food = foodSprite;
        Resources.Add("Food", food);

        var trap = Make("Trap", prefabs.transform, "Trap");
        var trapSprite = Widget<UISprite>(trap, 100);
        trap.AddComponent<CircleCollider2D>().radius = 50;
        trap.AddComponent<TrapController>().TrapSprite = trapSprite;
        Resources.Add("Trap", trap);

        var plane = Make("Plane", prefabs.transform);
        Widget<UISprite>(plane, 400);
        plane.AddComponent<PlaneController>();
        Resources.Add("Plane", plane);

        var root = Make("UI Root", null);
        root.SetActive(false);
        Root = root.transform;
        // One screen height maps to 2 world units, matching the UI camera's orthographic
        // half-height of 1: at a height of 720, a 100-wide sprite is about 0.28 units wide.
        Root.localScale = Vector3.one * (2f / UnityEngine.Screen.height);

        var uiCamera = Make("UI Camera", Root).AddComponent<Camera>();
        uiCamera.orthographicSize = 1;
        var camera = Make("Camera", Root, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<Operator>();
        camera.transform.localPosition = new Vector3(0, 0, GameManager.StartCamHeight);
        Make("MAT", Root).AddComponent<MAT>();

        var map = Make("Map", Root);
        var mapManager = map.AddComponent<MapManager>();
        // Cell size 400 matches the 400-wide tile sprite, so tiles sit edge to edge.
        mapManager.mapSize = 2;
        mapManager.grid = map.AddComponent<UIGrid>();
        mapManager.grid.cellWidth = mapManager.grid.cellHeight = 400;
        // The grid lays the tiles out from its origin, so the first tile sits in the top left corner.
        float corner = mapManager.mapSize * 400 - 200;
        // With mapSize 2, corner is 2 * 400 - 200 = 600, so the first tile centres at (-600, 600)
        // with its outer corner at (-800, 800).
        map.transform.localPosition = new Vector3(-corner, corner, 0);
        mapManager.FD = Make("Foods", Root).AddComponent<FoodGenerator>();
        Make("Bots", Root).AddComponent<BotCreator>().bots = 5;
        Make("Traps", Root).AddComponent<TrapGenerator>();
        var players = Make("Players", Root);
        Make("GamePanManager", Root).AddComponent<GamePanManager>().PlayerParent = players;

        var gamePan = Make("GamePan", Root);
        Score = Make("Score", gamePan.transform).AddComponent<UILabel>();
        gamePan.AddComponent<ScoreController>().Score = Score;
        var touch = gamePan.AddComponent<TouchController>();
        gamePan.AddComponent<CFControll>().ctrl = touch;
        // This is the stick that Program's stick command holds and releases.
        Stick = touch.GetStick(CFControll.STICK_WALK);
        var topLeft = Make("MinimapTopLeft", gamePan.transform).transform;
        // The two markers span 180 by 180 root-local units: x from 436 to 616, y from 380 down to
        // 200.
        topLeft.localPosition = new Vector3(436, 380, 0);
        var bottomRight = Make("MinimapBottomRight", gamePan.transform).transform;
        bottomRight.localPosition = new Vector3(616, 200, 0);

        var minimap = Make("Minimap", Root);
        Minimap = minimap.AddComponent<Camera>();
        var viewport = minimap.AddComponent<UIViewport>();
        viewport.sourceCamera = uiCamera;
        viewport.topLeft = topLeft;
        viewport.bottomRight = bottomRight;

        var menuPan = Make("MenuPan", Root);
        // This is the text field that Program's name command writes.
        var nickname = Make("Nickname", menuPan.transform).AddComponent<UIInput>();
        var menu = Make("Menu", Root).AddComponent<MenuManager>();
        menu.GamePan = gamePan;
        menu.MenuPan = menuPan;
        menu.Value = nickname;

        // Activating the root runs Awake then OnEnable down the tree, all scripts of one object
        // before its children, in the order Make added them, so every field set above is in place
        // before any script wakes.
        root.SetActive(true);
    }

    static GameObject Make(string name, Transform parent, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        // Setting parent refreshes the object, but under an inactive parent nothing wakes yet.
        g.transform.parent = parent;
        return g;
    }

    static T Widget<T>(GameObject g, int size) where T : UIWidget, new()
    {
        var w = g.AddComponent<T>();
        // Widgets here are square.
        w.width = w.height = size;
        return w;
    }
}
