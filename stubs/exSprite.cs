// Stand-in for the sprite plug-in's exSprite and exSpriteAnimation: nothing is drawn; the clip that
// plays is kept.
using System.Collections.Generic;
using UnityEngine;

public class exSprite : Component
{
	public bool customSize;
	public float width;
	public float height;

	public exSpriteAnimation spanim
	{
		get { return GetComponent<exSpriteAnimation>(); }
	}
}

public class exSpriteAnimation : Component
{
	// [for the host] the clips that started, "OBJECT:CLIP"
	public static List<string> started = new List<string>();

	// [readable] the clip playing, null when stopped
	public string playing;

	public void Play(string name)
	{
		playing = name;
		started.Add(gameObject.name + ":" + name);
	}

	public void Stop()
	{
		playing = null;
	}
}
