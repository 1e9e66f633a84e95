/*
 * Steers one bot ball from what its trigger circle sees. Trigger enter and exit keep a list of
 * food transforms and a map from enemy id to that enemy's balls. FixedUpdate hands the current
 * heading to the bot's controller every step but recomputes it only now and then. It takes the
 * first that applies: flee a much heavier ball, chase a much lighter one, head for the nearest
 * food, or wander.
 */
using UnityEngine;
using System.Collections.Generic;

public class BotVision : MonoBehaviour 
{
	public BallController Bot;
	private BotController controller;
	public CircleCollider2D rangeRadius;
	private int i = 0;
	private Vector3 moving = new Vector3(); 
	private HashSet<Vector3> allDirs = new HashSet<Vector3>();
	private bool wait;
	private float startWaitFrom;
	private bool run;
	private bool hunt;
	private bool enemy;



	/// <summary>
	/// Each value is the same list object as that enemy Player's ballsCoords, so it follows the
	/// enemy's splits and merges without being refreshed here.
	/// </summary>
	public Dictionary<int, List<BallController>> Enemies = new Dictionary<int, List<BallController>>();
	private List<Transform> foods = new List<Transform>();

	private int frequency = 20;


	void Awake()
	{
		rangeRadius = this.transform.GetComponent<CircleCollider2D>();
	}

	void Start()
	{
		controller = this.transform.parent.parent.GetComponent<BotController>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Player" && other.GetComponent<BallController>().ID != Bot.ID)
		{
			CheckEnemy(other.transform);

		}

		if(other.tag == "Food")
		{
			CheckFood(other.transform);
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if(other.tag == "Player" && other.GetComponent<BallController>().ID != Bot.ID)
		{
			DismissEnemy(other.transform);
		}
		if(other.tag == "Food")
		{
			EraseFood(other.transform);
		}
	}

	private void CheckFood(Transform food)
	{
		foods.Add(food);
	}

	private void EraseFood(Transform food)
	{
		if(foods.Contains(food))
		{
			foods.Remove(food);

		}
	}

	private void CheckEnemy(Transform other)
	{
		// Only the first ball seen of an enemy creates the entry; its other balls are already
		// reachable through the shared list.
		if(!Enemies.ContainsKey(other.GetComponent<BallController>().ID))
		{
			Enemies.Add(other.GetComponent<BallController>().ID, other.parent.GetComponent<Player>().ballsCoords);
		}
	}

	private void DismissEnemy(Transform other)
	{
		// The enemy is forgotten only when none of its balls is left in sight.
		if(Enemies.ContainsKey(other.GetComponent<BallController>().ID)
			&& !Enemies[other.GetComponent<BallController>().ID].Exists(ball => ball && rangeRadius.IsTouching(ball.GetComponent<Collider2D>())))
		{
			Enemies.Remove(other.GetComponent<BallController>().ID);
		}
	}



	void FixedUpdate()
	{
		GetBotDirection();
		controller.Move (moving);
	}


	private void GetBotDirection()
	{
		// i climbs from 0 to 21 over 21 calls that return at once, and the next call resets it and
		// decides. That is one decision per 22 calls, with the old heading kept in between.
		if(i>frequency)
		{
			i = 0;
		}
		else
		{
			i++;
			return;
		}

		// The order sets priority: fleeing beats hunting, which beats food or wandering.
		Wait();
		GetRunDirection();
		if(run) return;
		GetHuntDirection();
		if(hunt) return;
		GetFoodDir();
	}


	private Vector3 NormalizeVector(Vector3 vec)
	{
		float k = Mathf.Abs(vec.x) + Mathf.Abs(vec.y);
		return new Vector3(vec.x/k, vec.y/k, 0f);
	}


	private void GetFoodDir()
	{
		// While a random heading is under two seconds old, an empty food list falls through to
		// GetFoodVector, which finds nothing and leaves moving unchanged. The bot therefore keeps
		// wandering the same way rather than rerolling.
		if(foods.Count == 0 && !wait) 
		{
			GetRandomDir();
			return;
		}

		GetFoodVector();
	}


	private void GetRandomDir()
	{
		float k = 1f;
		float x = Random.Range(-1f, 1f);
		float y = Random.Range(-1f, 1f);
		
		// A sample longer than 1 is scaled so its larger component becomes ±1, e.g. (0.8, -0.5)
		// gives (1, -0.625). A shorter one is scaled to |x| + |y| = 1, e.g. (0.2, 0.3) gives (0.4,
		// 0.6).
		if(Mathf.Abs(x) + Mathf.Abs(y) > 1f)
		{
			if(Mathf.Abs(x) > Mathf.Abs(y))
			{
				k = Mathf.Abs(x);
			}
			else
			{
				k = Mathf.Abs(y);
			}
		}
		else if(Mathf.Abs(x) + Mathf.Abs(y) < 1f)
		{
			k = Mathf.Abs(x) + Mathf.Abs(y);
		}
		
		moving = new Vector3(x/k, y/k, 0f);
		wait = true;
		startWaitFrom = Time.time;
	}


	private void GetRunDirection()
	{
		allDirs.Clear();
		run = false;
		foreach(List<BallController> balls in Enemies.Values)
		{
			if(balls == null)continue;
			foreach(BallController ball in balls)
			{
			if(ball == null) continue;
				// A threat is an enemy ball more than 5 heavier and closer than five of its own
				// radii; the stored vector points from it to the bot.
				if(ball.Mass > Bot.Mass + 5 && Vector3.Distance(Bot.transform.position, ball.transform.position) < ball.Radius*5)
				{
					run = true;
					allDirs.Add(Bot.transform.position-ball.transform.position);
				}
			}
		}
		GetVector();
	}


	private void GetHuntDirection()
	{
		allDirs.Clear();
		hunt = false;
		foreach(List<BallController> balls in Enemies.Values)
		{
			if(balls == null)continue;
			foreach(BallController ball in balls)
			{
				if(ball == null) continue;
				// Prey must be more than 5 lighter and within ten of the bot's own radii.
				if(ball.Mass < Bot.Mass - 5 && Vector3.Distance(Bot.transform.position, ball.transform.position) < Bot.Radius*10)
				{
					hunt = true;
					allDirs.Add(ball.transform.position - Bot.transform.position);
				}
			}
		}
		GetVector();
	}



	private void GetFoodVector()
	{
		float magnit = 10000f;

		RemoveNulls(foods);

		foreach (Transform food in foods) 
		{
			Vector3 v = food.position - Bot.transform.position;

			if(v.magnitude < magnit)
			{
				magnit = v.magnitude;
				moving = NormalizeVector(v);
			}
		}
		allDirs.Clear();
	}


	private void GetVector()
	{
		float magnit = 10000f;
		foreach(Vector3 vect in allDirs)
		{
			if(vect.magnitude < magnit)
			{
				magnit = vect.magnitude;
				moving = NormalizeVector (vect);
			}
		}
		allDirs.Clear();
	}

	private void RemoveNulls(List<Transform> list)
	{
		for(int i=list.Count-1; i >= 0; i--)
		{
			if(list[i] == null) 
			{
				list.RemoveAt(i);
			}
		}
	}


	private void Wait()
	{
		if(wait && Time.time > startWaitFrom + 2f)
		{
			wait = false;
		}
	}

}
