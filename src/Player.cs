/*
 * Plays the named animation on the character sprite's spanim.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public exSprite character;

	private void PlaySpriteAnim(string _name)
	{
		this.character.spanim.Play(_name);
	}
}
