/*
 * Runs the human player's balls each fixed step and places the Navigator transform over the centre
 * of all of them. Its depth grows with their spread measured against the score.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class PlayerBodyControl : Player {

	public static PlayerBodyControl I;

	private const float k = 1.3f;

	public Transform Navigator;
	public float navHeight = GameManager.StartCamHeight;
	
	void Awake()
	{
		I = this;
		currentMass = GameManager.StartMass;
		maxSpeed = GameManager.StartSpeed;
	}
	
	void FixedUpdate()
	{
		CheckChildren();
		SetNavigatorPos();
	}
	
	void SetNavigatorPos()
	{
		List<float> xMaxList = new List<float>();
		List<float> xMinList = new List<float>();
		List<float> yMaxList = new List<float>();
		List<float> yMinList = new List<float>();
		
		if(this.transform.childCount == 0) return;

		foreach(Transform child in this.transform)
		{
			Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(child);

			float radius = bounds.size.x/2;

			xMinList.Add(child.position.x - radius);
			xMaxList.Add(child.position.x + radius);
			yMinList.Add(child.position.y - radius);
			yMaxList.Add(child.position.y + radius);
		}
		// The Rect fields are reused as plain slots: x holds minimum x, y maximum x, width minimum
		// y and height maximum y. GetNavPosBySquare reads them back in that sense.
		Vector3 navPos = GetNavPosBySquare(
			new Rect(xMinList.Min(), xMaxList.Max(), yMinList.Min(), yMaxList.Max())
			);
		if(navPos != Vector3.zero)
		{
			Navigator.position = navPos;
		}
		
		xMinList.Clear();
		yMinList.Clear();
		xMaxList.Clear();
		yMaxList.Clear();
	}
	
	private Vector3 GetNavPosBySquare(Rect forPoints)
	{
		// Spreads are measured against 1.3 × √Points. With 100 points (13), a box 13 wide and 13
		// high gives l = -50, clamped to -30, so z is -28.5.
		float Ssq = k* Mathf.Sqrt(GameManager.Points);
		float c = Mathf.Abs(forPoints.x - forPoints.y);
		float d = ((c)/Ssq)*100;
		float e = Mathf.Abs(forPoints.width - forPoints.height);
		float f = ((e)/Ssq)*100;

		float l;
		if(d + f != 0)
		{
			l = (d + f) / -4;
		}
		else
		{
			l = Navigator.position.z;
		}

		if(l > -5 || float.IsNaN(l))
		{
			l = -5;
		}
		else if(l < -30 || float.IsInfinity(l) )
		{
			l = -30;
		}

		float x = (forPoints.x + forPoints.y) / 2;
		float y = (forPoints.width + forPoints.height) / 2;

		// A zero vector tells SetNavigatorPos to leave the Navigator where it is.
		if(float.IsNaN(x) || float.IsNaN(y))
		{
			return Vector3.zero;
		}

		return new Vector3(x, y, l + 1.5f);
	}
	
	public void Init(Color colour, string name, int _id)
	{
		// base.Awake is called by hand because this class's own Awake hides it, and it loads the
		// prefabs CreateBall needs.
		base.Awake();
		id = _id;
		currentName = name; 
		currentColor = colour;
		GameManager.Points = GameManager.StartMass;

		CreateBall(FoodGenerator.I.GeneratePosition());
		GiveSubIdToChildren();
	}
	
	public void DestroyMe()
	{
		List<GameObject> ch = new  List<GameObject>();
		foreach(Transform child in this.transform) 
		{
			ch.Add(child.gameObject);
		}

		ch.ForEach ((child) => 
		            {
			Destroy(child);
		});
	}

	public void DestroyPlayer()
	{
		Destroy(this.transform.parent.gameObject);
	}

}
