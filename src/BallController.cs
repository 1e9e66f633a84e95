/*
 * Models one ball of a player or bot. Setting Mass always runs UpdateSize, which tweens the scale,
 * recomputes Radius and, for balls not owned by GameManager.PlayerID, resizes the BotVision range.
 * Eaten adjusts GameManager.Points, feeds the eating ball and destroys this one, while FixedUpdate
 * keeps the ball inside the square map.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallController : MonoBehaviour
{
    public UILabel Name;
    public UISprite sprite;

    public int ID;
    public int SubID;
    public float Radius;

	//for navigation system
    List<Transform> Enemies = new List<Transform>();
    List<Transform> Comrades = new List<Transform>();

	int i; // for frames
	public int _m;
	/// <summary>
	/// Every assignment runs UpdateSize, even one that leaves the value unchanged, and outside code
	/// can change mass only through Init or Feed.
	/// </summary>
	public int Mass
    {
        get { return _m; }
        private set
        {
            _m = value;
            UpdateSize();
        }
    }


    /// <summary>
    /// ID is set before Mass because UpdateSize, which the Mass setter runs, reads ID.
    /// </summary>
    public void Init(int mass, Color32 col, string name, int id)
    {
        ID = id;
        Name.text = name;
        sprite.color = col;
        Mass = mass;
    }

    public void UpdateSize()
    {
        float scale = CalculationManager.GetScaleByMass(Mass);

        TweenScale.Begin(transform.gameObject, 0.1f, new Vector3(scale, scale, 0));
        var scaleBounds = NGUIMath.CalculateAbsoluteWidgetBounds(transform);

        // The tween has only begun: the bounds are at the current scale, so they are scaled to the new one.
        Radius = scaleBounds.size.x / 2 * scale / transform.localScale.x;

        if (ID != GameManager.PlayerID)
        {
            var BotVisionRad = transform.FindChild("BotVision").GetComponent<BotVision>().rangeRadius;
            // Mass/5 is integer division. Example: scale 2, Radius 50, Mass 100 gives 250 +
            // 100 + 20 = 370.
            BotVisionRad.radius = 500 / scale + Radius * 2 + Mass/5;
        }
    }

    public void Feed(int foods)
    {
        Mass += foods;
    }

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player") Check(other.transform);
	}

	/// <summary>
	/// Draws this ball above any other ball more than 5 heavier: with Mass 10, another ball of 16
	/// triggers it, but one of 15 does not.
	/// </summary>
	void Check( Transform other )
	{
		if( other.GetComponent<BallController>().ID != this.ID ) //then someone is not yourself
			if( other.GetComponent<BallController>().Mass > Mass + 5) //if someone is heavier
			{
				sprite.depth = other.GetComponent<BallController>().sprite.depth + 1;
				Name.depth   = sprite.depth + 1;
			}
	}

    /// <summary>
    /// pl is the eating ball, and points rise when the local player eats another's ball and fall
    /// when another player eats one of the local player's.
    /// </summary>
    public void Eaten(GameObject pl)
    {
        if (pl.transform.parent.GetComponent<Player>().id == GameManager.PlayerID && ID != GameManager.PlayerID)
            GameManager.Points += Mass;
        else if (pl.transform.parent.GetComponent<Player>().id != GameManager.PlayerID && ID == GameManager.PlayerID)
            GameManager.Points -= Mass;

       // Drops this ID from the eater's BotVision enemies when this was its owner's last ball.
       if (transform.parent.GetComponent<Player>().CurrentChildren == 1
           && pl.transform.parent.GetComponent<Player>().id != GameManager.PlayerID)
	   {
            pl.transform.FindChild("BotVision").GetComponent<BotVision>().Enemies.Remove(ID);
	   }

        pl.GetComponent<BallController>().Feed(Mass);
        Destroy(this.gameObject);
    }

	void FixedUpdate()
	{
		ShoveOffMapBorders();
	}

	/// <summary>
	/// Clamps local x and y separately to plus or minus SideSize/2, and sets z to 0 on each clamp.
	/// </summary>
	void ShoveOffMapBorders()
	{
		float x = transform.localPosition.x;
		if( Mathf.Abs( x ) > MapManager.I.SideSize/2)
		{
			if( x>0 ) transform.localPosition = new Vector3( MapManager.I.SideSize/2, transform.localPosition.y, 0f);
			else if( x<0 )  transform.localPosition = new Vector3( -MapManager.I.SideSize/2, transform.localPosition.y, 0f);
		}
		
		x = transform.localPosition.y;
		if( Mathf.Abs( x ) > MapManager.I.SideSize/2)
		{
			if( x>0 ) transform.localPosition = new Vector3( transform.localPosition.x, MapManager.I.SideSize/2, 0f);
			else if( x<0 )  transform.localPosition = new Vector3( transform.localPosition.x, -MapManager.I.SideSize/2, 0f);
		}
	}


}
