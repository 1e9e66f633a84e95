/*
 * Trigger on a ball's child object: touching another ball of the same player asks the Player to
 * join the two, while a different player's ball over 5 mass heavier is passed to this ball's
 * Eaten.
 */
using UnityEngine;

public class Joiner : MonoBehaviour {
	public Player currentPlayer;
	public BallController currentBall;

	void Start () {
		// Assumes this object sits under its ball, which sits under the Player object.
		currentPlayer = transform.parent.parent.GetComponent<Player>();
		currentBall = transform.parent.GetComponent<BallController>();
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		// The SubID check keeps a ball from joining with itself.
		if (currentPlayer && other.tag == "Player" && other.GetComponent<BallController>().ID == currentPlayer.id && other.GetComponent<BallController>().SubID != currentBall.SubID) {
			currentPlayer.Join(currentBall.SubID, other.GetComponent<BallController>().SubID); 
		}
		else if (currentPlayer && other.tag == "Player" && other.GetComponent<BallController>().ID != currentPlayer.id && other.GetComponent<BallController>().Mass > (this.currentBall.Mass + 5)) {
			// Needs a strictly greater margin: with this ball at 15, a mass of 20 does nothing and
			// 21 triggers.
			this.currentBall.Eaten(other.gameObject);
		}
		
	}
}
