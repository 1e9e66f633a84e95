/*
 * Base behaviour for a player made of balls, each a child carrying a BallController. A subclass
 * calls CheckChildren every fixed step; it syncs the ball count and, while more than one ball
 * exists, pulls them toward the heaviest. ballsCoords and each ball's SubID are rebuilt from the
 * child order when the count changes. Move records the last heading, which Split and Shoot launch
 * along.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour 
{

	protected float maxSpeed;
	
	protected Vector3 lastDirection = new Vector3();
	protected Color32 currentColor = Color.cyan;
	protected string currentName;
	public int id;
	protected int currentMass;

	protected int _CC = 1;
	public int CurrentChildren
	{
		get
		{
			return _CC;
		}

		set
		{
			if(value != _CC)
			{
				_CC = value;

				// Reaching zero balls destroys the whole player; more than one turns on the pull
				// toward the heaviest ball.
				if(_CC == 0)
				{
					DestoryPlayer();
				}
				else if(_CC > 1)
				{
					gravitating = true;
				}
				else if(_CC == 1)
				{
					gravitating = false;
				}
				// During Join the list is left alone, because Join indexes ballsCoords by SubID
				// while it destroys and creates balls.
				if(!joining)
				{
					GiveSubIdToChildren();
				}
			}

		}
	}

	public List<BallController> ballsCoords = new List<BallController>();
	
	private bool gravitating;
	private bool joining;
	private Vector2 currentJoiners = Vector2.zero;
	
	private GameObject food;
	private GameObject ball;

	private BallController maxPointBall;
	private Transform shooter;
	
	
	protected void Awake()
	{
		food  = (GameObject) Resources.Load("Food", typeof(GameObject));
		ball = (GameObject) Resources.Load("Ball", typeof(GameObject));
	}

	protected void GiveSubIdToChildren()
	{
		ballsCoords.Clear();
		int i = 0;
		foreach(Transform child in this.transform)
		{
			ballsCoords.Add(child.GetComponent<BallController>());
			// SubID equals the ball's index in ballsCoords, which Join relies on when handed two
			// SubIDs.
			child.GetComponent<BallController>().SubID = i;
			i++;
		}
	}
	
	protected void CheckChildren()
	{
		if(transform.childCount != CurrentChildren)
		{
			CurrentChildren = transform.childCount;
		}
		
		if(gravitating)
		{
			Gravitate();
		}
	}
	
	private void Gravitate()
	{
		float mass = 0;
		
		foreach(Transform child in this.transform)
		{
			if(child.GetComponent<BallController>().Mass > mass)
			{
				maxPointBall = child.GetComponent<BallController>();
				mass = maxPointBall.Mass;
			}
		}
		

		foreach(Transform child in this.transform)
		{
			Vector3 move = maxPointBall.transform.position - child.position;
			move = NormalizeVector(move);

			// Lerp with t = 1 returns the end point, so each child steps 20 / (mass × 0.4) units
			// toward the heaviest ball: a mass of 50 moves 1 unit per call. The heaviest ball
			// itself gets a zero step.
			Vector3 vect = Vector3.Lerp(child.localPosition, child.localPosition + move * 20f / (child.GetComponent<BallController>().Mass * 0.4f), 1f);
			if(float.IsNaN(vect.x) || float.IsNaN(vect.y) || float.IsInfinity(vect.y))
			{
				return;
			}
			child.localPosition = vect;
		}
	}


	private Vector3 NormalizeVector(Vector3 vec)
	{
		float k = Mathf.Abs(vec.x) + Mathf.Abs(vec.y);
		float x;
		float y;
		if(vec.x == 0)
		{
			x = 0f;
		}
		else
		{
			x = vec.x/k;
		}
		if(vec.y == 0)
		{
			y = 0f;
		}
		else
		{
			y = vec.y/k;
		}
		return new Vector3(x, y, 0f);
	}
	
	public void Join(int subID, int subID2)
	{
		if(currentJoiners == Vector2.zero)
		{
			currentJoiners = new Vector2(subID, subID2);
		}
		
		if(currentJoiners.x == subID2 && currentJoiners.y == subID)
		{
			return;
		}
		
		joining = true;
		// The merged ball sits at the midpoint of the two in local space and takes their summed
		// mass, e.g. 30 and 20 give 50.
		Vector3 position = (ballsCoords[subID].transform.localPosition + ballsCoords[subID2].transform.localPosition)/2;
		int mass = ballsCoords[subID].Mass + ballsCoords[subID2].Mass;
		
		GameObject.Destroy(ballsCoords[subID].gameObject);
		GameObject.Destroy(ballsCoords[subID2].gameObject);
		
		CreateBall(position, mass, false);
		
		joining = false;
		currentJoiners = Vector2.zero;
	}
	
	protected void DestoryPlayer()
	{
		if(id == GameManager.PlayerID)
		{
			if(MenuManager.I.game)
			{
				MenuManager.I.SetMenu(false);
			}
		}
		else
		{
			BotCreator.I.InstanceBot(id);
		}

		// Destroying the parent removes the whole player hierarchy; a lost bot has just been
		// respawned with the same id.
		GameObject.Destroy(this.transform.parent.gameObject);
	}
	
	protected bool CanSplit(Transform tr)
	{
		if(tr.GetComponent<BallController>().Mass > (GameManager.StartMass*2))
		{
			return true;
		}
		
		return false;
	}
	
	public void SplitThisOne(Transform obj)
	{

		BallController ball = obj.GetComponent<BallController>();
		// Integer halving drops an odd unit: 41 becomes two balls of 20.
		int mass = ball.Mass/2;
		Vector3 position = obj.localPosition;
		// Moving the original far off keeps it away from the new balls until Unity's deferred
		// Destroy removes it at the end of the frame.
		obj.localPosition = new Vector3(10000f, 10000f, 0);
		
		CreateBall(position + obj.localScale.x / 0.02f * lastDirection, mass, true);
		CreateBall(position, mass);
		GameObject.Destroy(obj.gameObject);
	}
	
	protected void CreateBall(Vector3 position)
	{
		CreateBall(position, currentMass);
	}
	
	protected void CreateBall(Vector3 position, int mass, bool shoot = false)
	{
		GameObject obj = (GameObject)Instantiate(ball);
		obj.transform.parent = this.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = position;
		obj.GetComponent<BallController>().Init(mass, currentColor, currentName, id);
		if(id == GameManager.PlayerID)
		{
			obj.transform.FindChild("BotVision").gameObject.SetActive(false);
		}

		if(shoot)
		{
			TweenPosition.Begin(obj, 0.2f, obj.transform.localPosition + lastDirection * (obj.transform.localScale.x/0.01f)*3);
		}
	}

	public void Split()
	{
		List<Transform> splitters = new List<Transform>();
		
		// Splittable balls are collected first because splitting adds and destroys children, which
		// would disturb iteration over this transform.
		foreach(Transform child in this.transform)
		{
			if(CanSplit(child))
			{
				splitters.Add(child);
			}
		}
		
		foreach(Transform splittableBall in splitters)
		{
			SplitThisOne(splittableBall);
		}
		
		splitters.Clear();
	}
	
	public void Shoot()
	{
		int m = 0;
		foreach(Transform child in this.transform)
		{
			BallController c = child.GetComponent<BallController>();
			if(c.Mass > m)
			{
				m = c.Mass;
				shooter = c.transform;
			}
		}

		BallController b = shooter.GetComponent<BallController>();
		
		if(b.Mass > GameManager.StartMass*2f)
		{
			// Shooting removes 30 percent of the heaviest ball, truncated toward zero. For a ball
			// of mass 100, it loses 30 and a food of mass 30 is thrown along the last heading; for
			// the human player the score drops by 30.
			int shooting = (int)(b.Mass * -0.3f);
			b.Feed(shooting);
			GameObject obj = (GameObject) GameObject.Instantiate(food);
			obj.transform.parent = FoodGenerator.I.transform.parent;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localPosition = b.gameObject.transform.localPosition;
			obj.GetComponent<FoodController>().Init(currentColor, -shooting, b);
			TweenPosition.Begin(obj, 0.5f, obj.transform.localPosition + lastDirection*b.Radius*2000);


			if(b.ID == GameManager.PlayerID)
			{
				GameManager.Points += shooting;
			}
			
		}
	}

	public void Move(Vector3 move)
	{
		if(!this)
		{
			return;
		}
		foreach(Transform child in this.transform) 
		{
			// Heavier balls move slower: speed is divided by 1 + mass × 0.005, so a mass of 200
			// moves at half of maxSpeed. Each coordinate is then clamped to ±SideSize / 2.
			Vector3 vc = Vector3.Lerp(child.localPosition, child.localPosition + move * maxSpeed/(1f + child.GetComponent<BallController>().Mass*0.005f), 1f);

			if(vc.x > MapManager.I.SideSize/2)
			{
				vc = new Vector3(MapManager.I.SideSize/2, vc.y, vc.z);
			}
			else if(vc.x < -MapManager.I.SideSize/2)
			{
				vc = new Vector3(-MapManager.I.SideSize/2, vc.y, vc.z);
			}

			if(vc.y > MapManager.I.SideSize/2)
			{
				vc = new Vector3(vc.x, MapManager.I.SideSize/2, vc.z);
			}
			else if(vc.y < -MapManager.I.SideSize/2)
			{
				vc = new Vector3(vc.x, -MapManager.I.SideSize/2, vc.z);
			}

			child.localPosition = vc;
		}
		lastDirection = move;
	}
}
