/*
 * Starts the run loop at Start and cross-fades to death on request, using the first Animation
 * found here or in children.
 */
using UnityEngine;

public class PlayerAnimations : MonoBehaviour {

	private Animation _animations;
	public Animation animations { get { if (_animations == null) { _animations = GetComponentInChildren<Animation>(); } return _animations; } }

	void Start () {
		animations.Play("run");
	}

	// Play the death animation
	public void PlayDeathAnim () {
		animations.CrossFade("death");
	}
}
