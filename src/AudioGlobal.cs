/*
 * Keeps its game object alive across scene loads, starting from Start.
 */
using UnityEngine;

public class AudioGlobal : MonoBehaviour 
{
	void Start () 
	{
		//在进入场景的时候不清除本对象
		DontDestroyOnLoad(this);
	}
	
	void Update ()
	{

	}
}
