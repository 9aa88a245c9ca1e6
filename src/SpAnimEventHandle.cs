/*
 * Lets ShowEffect emit one burst from the assigned particle emitter.
 */
using UnityEngine;

public class SpAnimEventHandle : MonoBehaviour
{
	public ParticleEmitter fx;

	private void ShowEffect()
	{
		this.fx.Emit();
	}
}
