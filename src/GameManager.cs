/*
 * Holds shared static settings and the score. Points pushes each change to PointsChanged.
 * StartGame resets score and name, then has the food, bot, player and trap singletons build a
 * round in that order, so their Awake methods must already have run.
 */
using UnityEngine;
using System;

public class GameManager : MonoBehaviour {

    public static event Action<int> PointsChanged;

    public static PlayerBodyControl Player;

    public static int StartMass = 10;
    public static float StartSpeed = 15;
    public static float StartCamHeight = -1000;
    public static float SquarePerMass = 0.1f;
    public static Color MyColour = Color.gray;
    public static string MyName ="empty";
    public static int PlayerID = 1;
    public static int StartTrapMass = 5;
    public static int HitsForBoom = 3;
    private static int _pnts = StartMass;
    public static int Points
    {
        get
        {
            return _pnts;
        }
        set
        {
            // A negative value reassigns StartMass through this same setter, which raises
            // PointsChanged; the outer call then raises it a second time.
            if (value < 0)
                Points = GameManager.StartMass;
            else
                _pnts = value;
            if (PointsChanged != null)
                PointsChanged(_pnts);
        }
    }

    public static void StartGame()
	{
      Points = StartMass; 
      MyName = MenuManager.stringToEdit;
      FoodGenerator.I.GenerateFoods();
      BotCreator.I.CreateBots();
      GamePanManager.I.InstancePlayer();
      TrapGenerator.I.CreateTraps(3);
	}

}
