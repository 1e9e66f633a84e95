/*
 * Sets up a bot player: Awake loads the start mass and speed, Init assigns identity and spawns the
 * first ball at a generated position, and Update runs CheckChildren each frame.
 */
using UnityEngine;

public class BotController : Player
{
	void Awake(){
	    currentMass = GameManager.StartMass;
		maxSpeed = GameManager.StartSpeed;
	}

    void Update()
    {
		CheckChildren();
    }

    public void Init(Color colour, string name, int _id)
    {
		base.Awake();
		
        id = _id;
        currentName = name;
        currentColor = colour;
        CreateBall(FoodGenerator.I.GeneratePosition());
        GiveSubIdToChildren();
    }
}
