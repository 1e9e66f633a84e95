/*
 * Drives one food pellet. Awake picks a random colour that Init then replaces; the two-argument
 * Init serves map food, and the three-argument one marks food shot by a ball, which FixedUpdate
 * keeps inedible until it leaves the shooter. When a player ball touches the pellet, Eaten feeds
 * that ball, then moves map food to a new position or destroys shot food.
 */
using System;
using UnityEngine;

public class FoodController : MonoBehaviour
{
	public UISprite food;
    private float bornTime;
    public bool playerFlash;

    private bool born;
    public int foodValue = 1;
	private Color32 curColor = new Color32();
    private BallController shooter;
	
	int frequency = 10; // <- this is measure-period for checking distances.
	int i;
    public void Init(Color32 col, int value)
    {
        foodValue = value;
        food.color = col;
        UpdateSize();
    }

    public void Init(Color32 col, int value, BallController shoot)
    {        
		born = true;
        playerFlash = true;
        shooter = shoot;
        Init(col, value);
    }

	//calledEvery-time
	void FixedUpdate()
	{
		// The check runs on every twelfth call: i climbs from 0 to 11 over eleven returning calls,
		// and the twelfth call resets it and goes on.
		if ( i > frequency )
			i = 0;
		else {i++;return;}
		
        // While born is set, Eaten ignores every ball. It clears once the shot has travelled past
        // the shooter's radius, or once the shooter is gone.
        if (born && (!shooter || Vector3.Distance(transform.position, shooter.transform.position)>shooter.Radius))
            born = false;
    }

	void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag=="Player")
			Eaten(other.gameObject, other.GetComponent<BallController>().ID);
			
    }

	void Eaten(GameObject pl, int Id)
	{
        if (born)
            return;

        // Only the local player's balls add to the points, but any ball gains the mass.
        if (Id == GameManager.PlayerID)
            GameManager.Points += foodValue;

        pl.GetComponent<BallController>().Feed(foodValue);

        if (!playerFlash)
            transform.localPosition = FoodGenerator.I.GeneratePosition();
        else
            Destroy(gameObject);
    }

	public void UpdateSize()
	{
        float scale = CalculationManager.GetScaleByMass(foodValue);

		TweenScale.Begin(transform.gameObject, 0.1f,new Vector3(scale,scale,0));
	}

	void Awake()
	{
		int a = UnityEngine.Random.Range(0,6);
		switch( a ){ 
		case 0: food.color = Color.green;   break; 
		case 1: food.color = Color.red;     break; 
		case 2: food.color = Color.yellow;  break; 
		case 3: food.color = Color.blue;    break; 
		case 4: food.color = Color.black;   break; 
		case 5: food.color = Color.magenta; break; 
		}
	}
}
