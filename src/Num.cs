/*
 * Removes its own game object when NumOver is invoked.
 */
using UnityEngine;

public class Num : MonoBehaviour
{   
	 
	void Start ()
	{
	}
	void Update ()
	{
	
	}
	void NumOver()
	{
		GameObject.DestroyObject(gameObject);			
	}
}
