using UnityEngine;
using System.Collections;

public class BanditAnimations : MonoBehaviour {
	public float idleAnimSpeed = 0.5f;
	public float hitAnimSpeed = 0.5f;
	public float deathAnimSpeed = 1f;
	public float shootAnimSpeed = 1f;

	private GameManager _gameManager;
	public GameManager gameManager { get { if (_gameManager == null) { _gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>(); } return _gameManager; } }
	
	private Animation _animations;
	public Animation animations { get { if (_animations == null) { _animations = GetComponentInChildren<Animation>(); } return _animations; } }

	private bool animPaused;

	void Start () {

		PlayIdleAnim ();
		animations["hit"].layer = 10;
		animations["death"].layer = 20;
		animations["shootBandit"].layer = 5;
		animations["idle"].layer = 0;

	}

	void Update () {
		if (gameManager.paused) {
			foreach (AnimationState state in animations) {
				state.speed = 0;
			}
			animPaused = true;
		} else if (!gameManager.paused && animPaused) {
			foreach (AnimationState state in animations) {
				if (state.name == "idle") {
					state.speed = idleAnimSpeed;
				}
				if (state.name == "hit") {
					state.speed = hitAnimSpeed;
				}
				if (state.name == "death") {
					state.speed = deathAnimSpeed;
				}
				if (state.name == "shootBandit") {
					state.speed = shootAnimSpeed;
				}
			}
			animPaused = false;
		}
	}

	// Play the idle anim
	public void PlayIdleAnim () {
		animations.CrossFade("idle");
		foreach (AnimationState state in animations) {
			if (state.name == "idle") {
				state.speed = idleAnimSpeed;
			}
		}
	}

	// Play the death animation
	public void PlayDeathAnim () {
		StopCoroutine("DoPlayHitAnim");
		animations.CrossFade("death");
		foreach (AnimationState state in animations) {
			if (state.name == "death") {
				state.speed = deathAnimSpeed;
			}
		}
	}

	// Play the hit anim
	public void PlayHitAnim () {
		StopCoroutine("DoPlayHitAnim");
		StartCoroutine("DoPlayHitAnim");
	}

	// Play the shoot anim
	public void PlayShootAnim () {
		StopCoroutine("DoPlayShootAnim");
		StartCoroutine("DoPlayShootAnim");
	}

	// Play the hit anim to the end, then play the idle
	IEnumerator DoPlayHitAnim () {
		animations.CrossFade("hit");
		foreach (AnimationState state in animations) {
			if (state.name == "hit") {
				state.speed = hitAnimSpeed;
			}
		}
		while (animations.IsPlaying("hit")){ // While our animation is still playing
			yield return null; // Frame by frame, keep checking if it is still playing
		}
		animations.CrossFade("idle");
	}

	// Play the shoot animation
	IEnumerator DoPlayShootAnim () {
		animations.Play("shootBandit");
		foreach (AnimationState state in animations) {
			if (state.name == "shootBandit") {
				state.speed = shootAnimSpeed;
			}
		}
		while (animations.IsPlaying("shootBandit")) { // While our animation is still playing
			yield return null; // Frame by frame, keep checking if it is still playing
		}
		animations.Play("idle");
	}
}
