/*
 * Spawns traps from the "Trap" resource under this object, at random map positions or at a given
 * spot.
 */
using UnityEngine;

public class TrapGenerator : MonoBehaviour 
{
	public static TrapGenerator I;

	private GameObject Trap;
	private bool move;
	private Vector3 MoveVector = new Vector3();

	void Awake()
	{
		I = this;
		 Trap = (GameObject) Resources.Load("Trap", typeof(GameObject));
	}

	public void CreateTraps(int traps)
	{
		for(int i = 0 + this.transform.childCount; i < traps; i++)
		{
			InstanceTrap();
		}
	}

	public void InstanceTrap()
	{
		InstanceTrap(FoodGenerator.I.GeneratePosition());
	}


	public void InstanceTrap(Vector3 vect, Vector3 born)
	{
		// The flag and vector are consumed by the next InstanceTrap(vect) call, which tweens that
		// trap by born × 1000 over one second and clears the flag. Traps made without a push stay
		// put.
		move = true;
		MoveVector = born;
		InstanceTrap(vect);
	}

	public void InstanceTrap(Vector3 vect)
	{
		GameObject obj = (GameObject) Instantiate(Trap);
		obj.transform.parent = this.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = vect;
		obj.GetComponent<TrapController>().Init(GameManager.StartTrapMass);
		if(move)
		{
			TweenPosition.Begin(obj, 1f, obj.transform.localPosition + MoveVector * 1000f );
			move = false;
		}
	}
}
