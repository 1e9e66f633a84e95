/*
 * Drives the example game through the World helpers and checks what it does, one test per
 * behaviour. Each test starts from a fresh scene with World.Load, which clears the engine and
 * resets the game's statics. Most then start a game, shape the player's ball with World.Ball and
 * World.Face, advance frames with World.Run, and assert on the balls, foods, bots, traps, score
 * and panels that Program.Find returns. World.Output captures console text so that ad and SDK
 * messages can be checked. All tests share one static world, so each must begin with Load or
 * Engine.Clear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each thing the game does, through the example's scene, then the rules they rest on.
public class GameTests
{
    /// <summary>
    /// Evaluated on every access, so after a reload it refers to the menu of the new scene rather
    /// than an old one.
    /// </summary>
    static MenuManager Menu => MenuManager.I;
    /// <summary>
    /// Counts live FoodController instances at the moment it is read; several tests expect 50, the
    /// number present after Start.
    /// </summary>
    static int Foods => Program.Find<FoodController>().Count;

    [Fact]
    public void Loading_shows_the_menu_starts_the_ads_and_lays_out_the_map()
    {
        // Load runs inside Output so that messages printed while the scene is built and during its
        // first frame are captured.
        string said = World.Output(World.Load);

        Assert.True(Menu.MenuPan.activeSelf);
        Assert.False(Menu.GamePan.activeSelf);
        Assert.Contains("MAT: session measured", said);
        Assert.Contains("Interstitial failed", said);
        // Dividing by the root's x scale turns world positions back into scene units; the expected
        // layout is a 4 by 4 grid with centres at ±200 and ±600, 400 apart. Rounding absorbs float
        // error.
        var tiles = Program.Find<PlaneController>().Select(t => t.transform.position / Scene.Root.localScale.x).ToList();
        Assert.Equal(16, tiles.Count);
        Assert.Equal(new[] { -600f, -200f, 200f, 600f }, tiles.Select(p => (float)System.Math.Round(p.x)).Distinct().OrderBy(v => v));
        Assert.Equal(new[] { -600f, -200f, 200f, 600f }, tiles.Select(p => (float)System.Math.Round(p.y)).Distinct().OrderBy(v => v));
    }

    [Fact]
    public void Start_plays_the_nickname_in_a_full_world()
    {
        World.Load();
        string said = World.Output(() => World.Start("Bob"));

        Assert.True(Menu.GamePan.activeSelf);
        Assert.False(Menu.MenuPan.activeSelf);
        // The score label and the single ball's mass are both expected to equal the starting value
        // of 10.
        Assert.Equal("Score: 10", Scene.Score.text);
        Assert.Equal((50, 5, 3), (Foods, Program.Find<BotController>().Count, Program.Find<TrapController>().Count));
        var ball = Assert.Single(World.Balls);
        Assert.Equal(("Bob", 10), (ball.Name.text, ball.Mass));
        Assert.Contains("banner failed", said);
    }

    [Fact]
    public void An_empty_nickname_plays_as_empty()
    {
        World.Load();
        // A name is entered first and an empty one afterwards, so the test shows that the empty
        // entry replaces "Bob" instead of keeping it.
        Menu.Value.value = "Bob";
        Menu.OnChange();
        World.Start("");

        Assert.Equal("empty", World.Balls[0].Name.text);
    }

    [Fact]
    public void The_stick_moves_the_player_slower_when_heavier_up_to_the_border_and_the_camera_follows()
    {
        World.Load();
        World.Start();
        var ball = World.Ball(10);

        // The stick is held right for every frame. One frame at mass 10 gives the light step, one
        // frame at mass 200 (10 + 190) gives the heavy step, and then 150 more frames push the
        // ball to the border.
        Scene.Stick.Hold(new Vector2(1, 0));
        World.Run();
        float light = ball.transform.localPosition.x;
        ball.Feed(190);
        World.Run();
        float heavy = ball.transform.localPosition.x - light;
        World.Run(150);

        // The heavy step must be at least 1 and at least 1 shorter than the light one; the ball
        // then stops at x = 800, and the camera must be within 10 of it.
        Assert.InRange(heavy, 1, light - 1);
        Assert.Equal(800, ball.transform.localPosition.x);
        Assert.InRange(Operator.I.transform.localPosition.x, 790, 800);
    }

    [Fact]
    public void Food_that_a_ball_touches_feeds_it_and_the_score_and_moves_away()
    {
        World.Load();
        World.Start();
        var ball = World.Ball(10);
        var food = Program.Find<FoodController>()[0];
        int points = GameManager.Points;
        // Putting the food on the ball's position makes the two overlap on the next frame.
        food.transform.localPosition = ball.transform.localPosition;

        World.Run();

        Assert.Equal(10 + food.foodValue, ball.Mass);
        Assert.Equal(points + food.foodValue, GameManager.Points);
        Assert.NotEqual(ball.transform.localPosition, food.transform.localPosition);
        // The food is expected to be moved rather than destroyed, so the count stays at 50.
        Assert.Equal(50, Foods);
    }

    [Fact]
    public void Space_splits_a_heavy_ball_into_two_halves_thrown_forward()
    {
        World.Load();
        World.Start();
        World.Ball(40);
        World.Face(1, 0);

        Input.Press(KeyCode.Space);
        // Five frames give the split time to happen and for the halves to separate; the front half
        // must lead by more than 100 in x.
        World.Run(5);

        var halves = World.Balls;
        Assert.Equal(new[] { 20, 20 }, halves.Select(b => b.Mass));
        Assert.True(halves[0].transform.localPosition.x > halves[1].transform.localPosition.x + 100);
    }

    [Fact]
    public void Split_balls_are_drawn_together_and_merge_into_one_of_their_summed_mass()
    {
        World.Load();
        World.Start();
        World.Ball(40);
        World.Face(1, 0);
        Menu.Split();

        int sum = 0;
        // Capped at 300 frames. The sum is taken before each frame, so it holds the total mass
        // just before the final merge; if no merge happens, Single fails.
        for (int i = 0; i < 300 && World.Balls.Count > 1; i++)
        {
            sum = World.Balls.Sum(b => b.Mass);
            World.Run();
        }

        Assert.Equal(sum, Assert.Single(World.Balls).Mass);
    }

    [Fact]
    public void W_ejects_thirty_percent_as_food_that_can_be_eaten_once_it_has_left()
    {
        World.Load();
        World.Start();
        var ball = World.Ball(40);
        World.Face(0, 1);
        int points = GameManager.Points;

        Input.Press(KeyCode.W);
        World.Run();
        var shot = Program.Find<FoodController>().Single(f => f.playerFlash);

        // Thirty percent of 40 is 12, so the ball keeps 28, the shot carries 12 and the score
        // falls by 12.
        Assert.Equal((28, 12), (ball.Mass, shot.foodValue));
        Assert.Equal(points - 12, GameManager.Points);
        World.Run(40);
        Assert.True(shot.transform.localPosition.y > ball.transform.localPosition.y + 100);
        ball.transform.localPosition = shot.transform.localPosition;
        World.Run();
        // A Unity-style object converts to false once it has been destroyed, so this asserts that
        // the shot was eaten; the ball is back to at least 28 + 12.
        Assert.False(shot);
        Assert.True(ball.Mass >= 40);
    }

    [Fact]
    public void A_ball_of_twice_the_start_mass_neither_splits_nor_feeds()
    {
        World.Load();
        World.Start();
        // A mass of 20 is exactly twice the start mass of 10, the level at which the test expects
        // neither action to take effect.
        World.Ball(20);
        World.Face(1, 0);

        Menu.Split();
        Menu.Feed();
        World.Run();

        Assert.Equal(20, Assert.Single(World.Balls).Mass);
        Assert.Equal(50, Foods);
    }

    [Fact]
    public void A_heavier_ball_eats_a_lighter_one_a_bot_comes_back_and_a_player_eaten_sees_the_menu()
    {
        World.Load();
        World.Start();
        var ball = World.Ball(50);
        var bot = World.Bot;
        // The id and mass are read before the bot is eaten, because afterwards the object reads as
        // false. A replacement with the same id is then expected, keeping the bot count at 5.
        int id = bot.ID, mass = bot.Mass;
        bot.transform.position = ball.transform.position;

        World.Run(2);

        Assert.False(bot);
        Assert.Equal(50 + mass, ball.Mass);
        Assert.Equal(50 + mass, GameManager.Points);
        Assert.Single(Program.Find<BotController>(), b => b.id == id);
        Assert.Equal(5, Program.Find<BotController>().Count);

        bot = World.Bot;
        // After being fed 200, the bot outweighs the player's ball; losing that ball is expected
        // to reset the points to 0 and show the menu.
        bot.Feed(200);
        ball.transform.position = bot.transform.position;
        World.Run(2);

        Assert.False(ball);
        Assert.Equal(0, GameManager.Points);
        Assert.True(Menu.MenuPan.activeSelf);
    }

    [Fact]
    public void A_bot_flees_a_bigger_ball_near_it_and_hunts_a_smaller_one()
    {
        World.Load();
        World.Start();
        var ball = World.Ball(100);
        // The ball of mass 100 sits 600 left of the bot. Tracking bot x + 400 gives their gap
        // along x, which must never fall to 300 and must grow until the bot passes x = 500.
        ball.transform.localPosition = new Vector3(-400, 0, 0);
        World.Run(10);
        ball.Feed(0);
        var bot = World.Bot;
        bot.transform.localPosition = new Vector3(200, 0, 0);

        float nearest = 600;
        for (int i = 0; i < 80; i++)
        {
            World.Run();
            nearest = System.Math.Min(nearest, bot.transform.localPosition.x + 400);
        }

        Assert.True(nearest > 300);
        Assert.True(bot.transform.localPosition.x > 500);

        // Feeding a negative amount sets exact masses: the ball becomes 10 and the bot 60, now 300
        // apart, and within 80 frames the bot is expected to eat the ball.
        ball.Feed(10 - ball.Mass);
        bot.Feed(60 - bot.Mass);
        bot.transform.localPosition = new Vector3(-100, 0, 0);
        World.Run(80);

        Assert.False(ball);
    }

    [Fact]
    public void A_bot_hunts_an_enemy_ball_in_sight_after_another_of_its_balls_has_left_it()
    {
        World.Load();
        World.Start();
        // Splitting 22 gives two balls. The bot at mass 60 starts 300 from the near ball, while
        // every other bot is parked at (800, 800); Skip(1) leaves the tested bot, World.Bot, in
        // place.
        World.Ball(22);
        World.Face(1, 0);
        Menu.Split();
        World.Run(15);
        var (near, far) = (World.Balls[0], World.Balls[1]);
        var bot = World.Bot;
        bot.Feed(60 - bot.Mass);
        near.transform.localPosition = Vector3.zero;
        far.transform.localPosition = new Vector3(0, 200, 0);
        bot.transform.localPosition = new Vector3(300, 0, 0);
        foreach (var other in Program.Find<BallController>(BotCreator.I.transform).Skip(1))
            other.transform.localPosition = new Vector3(800, 800, 0);
        World.Run(2);

        // Once the far ball has gone out of sight, the bot is expected to catch the near ball and
        // leave the far one alive.
        far.transform.localPosition = new Vector3(-800, -800, 0);
        World.Run(80);

        Assert.False(near);
        Assert.True(far);
    }

    [Fact]
    public void A_trap_splits_a_ball_heavier_than_fifteen_times_its_mass()
    {
        World.Load();
        World.Start();
        var ball = World.Ball(80);
        var trap = Program.Find<TrapController>()[0];
        World.Face(1, 0);
        // At mass 80 the ball is more than fifteen times the trap's mass, and landing on the trap
        // is expected to split it 40 and 40.
        ball.transform.position = trap.transform.position;

        World.Run(2);

        Assert.Equal(new[] { 40, 40 }, World.Balls.Select(b => b.Mass));
    }

    [Fact]
    public void Fed_food_grows_a_trap_and_every_third_hit_throws_off_a_new_trap()
    {
        World.Load();
        World.Start();
        var ball = World.Ball(70);
        var trap = Program.Find<TrapController>()[0];
        World.Face(1, 0);
        // The ball starts 150 left of the trap and faces it, so each shot travels right into the
        // trap. After one hit the trap weighs 6; after three a fourth trap exists, and after a
        // fourth hit the trap is back at 6 with no new trap.
        ball.transform.localPosition = trap.transform.localPosition - new Vector3(150, 0, 0);

        Menu.Feed();
        World.Run(20);
        Assert.Equal(6, trap.TrapMass);
        Menu.Feed();
        World.Run(20);
        Menu.Feed();
        World.Run(20);

        Assert.Equal(4, Program.Find<TrapController>().Count);
        Menu.Feed();
        World.Run(20);
        Assert.Equal((6, 4), (trap.TrapMass, Program.Find<TrapController>().Count));
    }

    [Fact]
    public void The_score_label_follows_the_points_and_never_shows_less_than_nothing()
    {
        World.Load();
        World.Start();

        GameManager.Points += 5;
        Assert.Equal("Score: 15", Scene.Score.text);
        // 15 − 20 would be −5, but the label is expected to read 10.
        GameManager.Points -= 20;
        Assert.Equal("Score: 10", Scene.Score.text);
    }

    [Fact]
    public void The_colour_button_turns_every_tile_dark_blue_and_back()
    {
        World.Load();
        // Collapses every tile's colour to a single value; Single throws if the tiles disagree.
        Color32 Tiles() => Program.Find<PlaneController>().Select(t => (Color32)t.GetComponent<UISprite>().color).Distinct().Single();

        Menu.ChangeColour();
        Assert.Equal(new Color32(2, 48, 111, 255), Tiles());
        Menu.ChangeColour();
        Assert.Equal(new Color32(255, 255, 255, 255), Tiles());
    }

    [Fact]
    public void Escape_toggles_menu_and_game_once_a_game_has_started()
    {
        World.Load();
        // Before any game has started, Escape is expected to leave the menu showing.
        Input.Press(KeyCode.Escape);
        World.Run();
        Assert.True(Menu.MenuPan.activeSelf);

        World.Start();
        Input.Press(KeyCode.Escape);
        World.Run();
        Assert.True(Menu.MenuPan.activeSelf);
        Assert.False(Menu.GamePan.activeSelf);
        Input.Press(KeyCode.Escape);
        World.Run();
        Assert.True(Menu.GamePan.activeSelf);
    }

    [Fact]
    public void A_ball_touching_a_much_heavier_one_is_drawn_above_it_with_its_name_higher()
    {
        World.Load();
        World.Start();
        var ball = World.Ball(10);
        var bot = World.Bot;
        bot.Feed(30 - bot.Mass);
        World.Run(10);
        // The offset of 130 is in scene units and is scaled to world units. With the bot at mass
        // 30, the ball must draw one depth above the bot and its name one above the ball.
        bot.transform.position = ball.transform.position + new Vector3(130, 0, 0) * Scene.Root.localScale.x;

        World.Run();

        Assert.Equal(bot.sprite.depth + 1, ball.sprite.depth);
        Assert.Equal(ball.sprite.depth + 1, ball.Name.depth);
    }

    [Fact]
    public void The_minimap_viewport_follows_its_anchors()
    {
        World.Load();
        var viewport = Scene.Minimap.GetComponent<UIViewport>();
        // Measured from the screen centre (640, 400), the top-left anchor at (240, 400) lands at
        // (880, 800). The expected rect's left edge of 880 and its top of 600 + 200 = 800 agree
        // with that.
        viewport.topLeft.localPosition = new Vector3(240, 400, 0);

        World.Run();

        var r = Scene.Minimap.rect;
        var expected = new[] { 880.0 / 1280, 600.0 / 800, 376.0 / 1280, 200.0 / 800, 200.0 / 800 };
        var seen = new double[] { r.x, r.y, r.width, r.height, Scene.Minimap.orthographicSize };
        for (int i = 0; i < 5; i++) Assert.Equal(expected[i], seen[i], 3);
    }

    [Fact]
    public void A_test_probe_makes_each_collider_within_its_radius_say_its_name()
    {
        // Uses a bare engine without the scene. The three probes stand at x = 0, 5 and 100; the
        // expected counts mean Alpha and Beta each reach both of them, while Far reaches only
        // itself.
        Engine.Clear();
        foreach (var (name, x) in new[] { ("Alpha", 0f), ("Beta", 5f), ("Far", 100f) })
        {
            var g = new GameObject(name);
            g.AddComponent<Collider>();
            g.AddComponent<Test>();
            g.transform.position = new Vector3(x, 0, 0);
        }

        var said = World.Output(Engine.Step).Split('\n').Select(l => l.Trim()).ToList();

        Assert.Equal(2, said.Count(l => l == "My name is Alpha"));
        Assert.Equal(2, said.Count(l => l == "My name is Beta"));
        Assert.Equal(1, said.Count(l => l == "My name is Far"));
    }
}
