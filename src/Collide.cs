using UnityEngine;
using System.Collections;

public class Collide : MonoBehaviour {
	
	public LayerMask layers;
	private Character _charScript;
	private Transform _trans;
	public GameObject[] hurtSFX;
	public Renderer[] rens;
	
	private Character charScript { get { if (_charScript == null) { _charScript = GetComponent<Character>(); } return _charScript; } }
	private Transform trans { get { if (_trans == null) { _trans = gameObject.GetComponent <Transform>(); } return _trans; } }
	
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter (Collider other) {
		// This is masking, we will never need to worry about trying to get this to be removed...  This simply checks
		// if, while using the bitwise operators, the object collided with is on the same layer as specified.  Google
		// masking to understand how it works and why I needed to do it this way...
		if (((layers >> other.gameObject.layer) & 1) == 1) {
			Instantiate(hurtSFX[Random.Range(0, hurtSFX.Length)],trans.position,trans.rotation);
			charScript.LoseLife();
			StartCoroutine(DoFlash());
		}
	}

	IEnumerator DoFlash () {
		// Four off/on cycles of 0.1s each way, about 0.8s in all, always ending with renderers
		// enabled.
		int flashesLeft = 4;
		while (flashesLeft > 0) {
			foreach (Renderer ren in rens) {
				ren.enabled = false;
			}
			yield return new WaitForSeconds(0.1f);
			foreach (Renderer ren in rens) {
				ren.enabled = true;
			}
			yield return new WaitForSeconds(0.1f);
			flashesLeft--;
		}
		yield return null;
	}
}
