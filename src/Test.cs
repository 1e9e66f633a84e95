/*
 * Each frame finds 3D colliders within Radius and sends SayName to their objects, where this
 * component logs the object's name.
 */
using UnityEngine;

public class Test : MonoBehaviour 
{
	public float Radius = 10f;
	private void SphereRayCast()
	{
		Collider[] hit = Physics.OverlapSphere( transform.position, Radius);

		for(int i =0; i < hit.Length; i++)
		{
			hit[i].SendMessage("SayName");
		}
	}

	void Update()
	{
		SphereRayCast();
	}

	void SayName()
	{
		print("My name is " + this.gameObject.name);
	}

}
