// Plays Unity's part at run time: builds the scene, then for each command read from standard input
// passes on the player's input, runs a frame and prints what the screen shows, in map units.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string Help = "commands: name TEXT | start | split | feed | colour | key W|Space|Escape | stick X Y | wait N";

    public static void Main()
    {
        Scene.Build();
        // This first Step runs Start on every script the scene built, then one frame, before the
        // first printout.
        Engine.Step();
        Console.Write(Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // An empty line gives no words, so the switch matches nothing and the help is shown.
            int frames = Do(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            if (frames < 0) { Console.WriteLine(Help); continue; }
            // For example "wait 3" returns 4, so four frames run before the next printout.
            for (int i = 0; i < frames; i++) Engine.Step();
            Console.Write(Show());
        }
    }

    // Does one command and says how many frames to run after it (-1: not a command).
    static int Do(string[] words)
    {
        var menu = MenuManager.I;
        string arg = words.Length > 1 ? words[1] : null;
        float x = 0, y = 0;
        int n = 0;
        switch (words.FirstOrDefault())
        {
            case "name":
                // Words are rejoined with single spaces; OnChange is called by hand because
                // setting value on the field calls nothing by itself.
                menu.Value.value = string.Join(" ", words.Skip(1));
                menu.OnChange();
                return 1;
            // A button works only while its panel is shown.
            case "start":
                if (menu.MenuPan.activeSelf) menu.StartGame();
                return 1;
            case "split":
                if (menu.GamePan.activeSelf) menu.Split();
                return 1;
            case "feed":
                if (menu.GamePan.activeSelf) menu.Feed();
                return 1;
            case "colour":
                menu.ChangeColour();
                return 1;
            // TryParse also takes numbers and is case-sensitive, so "key 9999" fails only on
            // IsDefined and "key space" fails outright.
            case "key" when Enum.TryParse(arg, out KeyCode key) && Enum.IsDefined(key):
                Input.Press(key);
                return 1;
            // "stick 0 0" lets go, so the stick reads as not pressed; "stick 3 4" is held at (0.6,
            // 0.8), since Hold scales it to length 1.
            case "stick" when words.Length == 3 && float.TryParse(arg, out x) && float.TryParse(words[2], out y):
                if (x == 0 && y == 0) Scene.Stick.Release();
                else Scene.Stick.Hold(new Vector2(x, y));
                return 1;
            // "wait 0" still runs one frame; a negative or missing count falls through to -1.
            case "wait" when int.TryParse(arg, out n) && n >= 0:
                return n + 1;
        }
        return -1;
    }

    public static string Show()
    {
        var menu = MenuManager.I;
        var r = Scene.Minimap.rect;
        var tiles = Find<PlaneController>();
        // The theme comes from the first tile's sprite: white when each of red, green and blue
        // rounds to 255, alpha ignored; no tiles reads as white.
        bool white = tiles.Count == 0 || (Color32)tiles[0].GetComponent<UISprite>().color is { r: 255, g: 255, b: 255 };
        string text = $"frame {Engine.frameCount}  {(menu.GamePan.activeSelf ? "game" : "menu")}  \"{Scene.Score.text}\"  theme {(white ? "white" : "dark")}"
            + $"  minimap ({r.x:0.00}, {r.y:0.00}, {r.width:0.00}, {r.height:0.00})\n";

        var foods = Find<FoodController>();
        var traps = Find<TrapController>();
        var player = PlayerBodyControl.I;
        // The bool test fails for a null or destroyed player.
        var balls = player ? Find<BallController>(player.transform) : new List<BallController>();
        if (balls.Count == 0) text += "player: none\n";
        else
        {
            text += $"player \"{balls[0].Name.text}\": " + string.Join("; ", balls.Select(b => $"mass {b.Mass} at {At(b.transform)}"))
                + $"  camera {At(Operator.I.transform, true)}\n";
            var me = balls[0].transform.position;
            var food = foods.OrderBy(f => Vector3.Distance(f.transform.position, me)).FirstOrDefault();
            // Skips every ball carrying the player's ID, so the player's own balls never count as
            // bots.
            var bot = Find<BallController>().Where(b => b.ID != GameManager.PlayerID).OrderBy(b => Vector3.Distance(b.transform.position, me)).FirstOrDefault();
            var trap = traps.OrderBy(t => Vector3.Distance(t.transform.position, me)).FirstOrDefault();
            text += "near: " + string.Join("; ",
                food ? $"food {food.foodValue} at {At(food.transform)}" : "no food",
                bot ? $"bot \"{bot.Name.text}\" mass {bot.Mass} at {At(bot.transform)}" : "no bot",
                trap ? $"trap {trap.TrapMass} at {At(trap.transform)}" : "no trap") + "\n";
        }
        return text + $"world: {foods.Count} foods, {Find<BotController>().Count} bots, {traps.Count} traps\n\n";
    }

    // The scripts of a type on the active objects of the scene (or of a part of it).
    public static List<T> Find<T>(Transform under = null, List<T> found = null)
    {
        under = under ?? Scene.Root;
        found = found ?? new List<T>();
        // An inactive object hides its whole subtree, and the prefabs' inactive holder lies
        // outside Root, so prefabs are never found.
        if (!under.gameObject.activeInHierarchy) return found;
        var c = under.GetComponent<T>();
        if (c != null) found.Add(c);
        // Depth first, parent before children, so balls[0] is the first ball in tree order.
        foreach (Transform t in under) Find(t, found);
        return found;
    }

    // A position in map units: local to the scene's root, rounded.
    static string At(Transform t, bool withZ = false)
    {
        // Undoes the root's scale, the root being unparented at the origin: with a scale of 0.002,
        // world x 0.8 prints as 400.
        var p = t.position / Scene.Root.localScale.x;
        return withZ ? $"({p.x:0}, {p.y:0}, {p.z:0})" : $"({p.x:0}, {p.y:0})";
    }
}
