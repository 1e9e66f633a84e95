/*
 * Fills the map with food objects from the "Food" resource under this object, and supplies random
 * positions that trap and player spawning also use.
 */
using UnityEngine;

public class FoodGenerator : MonoBehaviour 
{
	public static FoodGenerator I;
	
	public int FoodQuantity = 50;
	public Vector3 FoodScale = new Vector3(1f, 0.1f, 1f);
	
	private GameObject food;

	void Awake()
	{
		I = this;
	}

	void Start()
	{
		food = (GameObject) Resources.Load("Food", typeof(GameObject));
	}
	
	public void GenerateFoods()
	{
		// Existing children count, so the call only tops up to FoodQuantity.
		for(int i = 0 + this.transform.childCount; i < FoodQuantity; i++)
		{
			GenerateFood();
		}
	}
	
	private void GenerateFood()
	{
		GameObject obj = (GameObject) Instantiate(food);
		obj.transform.parent = this.transform;
		obj.transform.localScale = FoodScale;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localPosition = GeneratePosition();
	}
	
	public int mapSize;
	public Vector3 GeneratePosition()
	{
		// Both bounds are int, so integer halves are used and each coordinate is a whole number.
		float x = Random.Range(mapSize/2, -mapSize/2);
		float y = Random.Range(mapSize/2, -mapSize/2);
		Vector2 position = new Vector2(x, y);
		
		
		return position;
	}
	
}
