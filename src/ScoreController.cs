/*
 * Shows the score in a label: the current value on enable, then each PointsChanged event until
 * disabled.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour {

	public UILabel Score;

	void OnEnable()
	{
		GameManager.PointsChanged += HandlePointsChanged;
		HandlePointsChanged(GameManager.Points);
	}

	void HandlePointsChanged(int obj)
	{
		Score.text = "Score: " + obj.ToString();
	}

	void OnDisable()
	{
		GameManager.PointsChanged -= HandlePointsChanged;
	}
}
