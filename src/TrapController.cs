/*
 * A trap grows by one mass for each food shot into it with playerFlash set. After
 * GameManager.HitsForBoom such hits it spawns a new trap pushed along the last shot's direction
 * and drops back to the starting mass. A Joiner touching it splits its ball when that ball
 * outweighs the trap fifteen times.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrapController : MonoBehaviour 
{

	public UISprite TrapSprite;
	public float Radius;

	private int _hits = 0;
	private int _m;
	private Vector3 bornVector = new Vector3();

	private List<Transform> list = new List<Transform>();

	public int Hits
	{
		get
		{
			return _hits;
		}

		set
		{
			_hits = value;
			CheckHits(_hits);
		}
	}

	public int TrapMass
	{
		get
		{
			return _m;
		}

		private set
		{
			_m = value;
			UpdateSize();
		}
	}

	public void Init(int mass)
	{
		TrapMass = mass;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Joiner")
		{
			Check(other.GetComponent<Joiner>());
			
		}
		else if(other.tag == "Food" && other.GetComponent<FoodController>().playerFlash)
		{
			bornVector = this.transform.position - other.transform.position;
			TrapMass++;
			Hits++;
			GameObject.Destroy(other.gameObject);
		}
	}

	private void CheckHits(int hits)
	{
		if(hits >= GameManager.HitsForBoom)
		{
			TrapGenerator.I.InstanceTrap(this.transform.localPosition, bornVector);
			TrapMass = GameManager.StartTrapMass;
			// The field is reset, not Hits, so CheckHits is not re-entered from its own setter.
			this._hits = 0;
		}
	}

	private void Check(Joiner joiner)
	{

		// A trap of mass 10 splits only balls above 150.
		if(joiner.currentBall.Mass > TrapMass * 15)
		{
			joiner.currentPlayer.SplitThisOne(joiner.currentBall.transform);
		}
	}

	public void UpdateSize()
	{
		float f = CalculationManager.GetScaleByMass(TrapMass);
		TweenScale.Begin(this.gameObject, 0.1f, new Vector3(f, f, 0f));
		Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(this.transform);
		Radius = b.size.x/2 * f / this.transform.localScale.x;
	}
}
