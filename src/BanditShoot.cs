/*
 * Runs a bandit's firing loop: while the Bandit is not dead and its z position lies strictly
 * between minDistance and maxDistance, it plays the shoot animation, fires 1.2 seconds later, then
 * waits maxTimeBetweenShots. Each shot spawns the bullet prefab at the gun facing negative z and
 * shows the muzzle flash for 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class BanditShoot : MonoBehaviour {
	public float minTimeBetweenShots;
	public float maxTimeBetweenShots;
	public float minDistance;
	public float maxDistance;
	public GameObject bullet;
	public Transform gun;
	private Transform _trans;
	public GameObject muzzleFlash;
	public Character charScript;
	private Transform trans { get { if (_trans == null) { _trans = gameObject.GetComponent <Transform>(); } return _trans; } }
	private Bandit bandit;
	private BanditAnimations _anims;
	private BanditAnimations anims { get { if (_anims == null) { _anims = gameObject.GetComponent <BanditAnimations>(); } return _anims; } }

	// Use this for initialization
	void Start () {
		bandit = GetComponent<Bandit>();
		StartCoroutine(DoShoot());
	}

	IEnumerator DoShoot () {
		while (!bandit.dead) {
			if (trans.position.z > minDistance) {
				if (trans.position.z < maxDistance) {
					anims.PlayShootAnim();
					yield return new WaitForSeconds(1.2f);
					ShootBullet();
					yield return new WaitForSeconds(maxTimeBetweenShots);
				}
			}
			// Yielding one frame when out of range stops the loop from spinning forever within a
			// single frame.
			yield return null;
		}
	}

	public void ShootBullet () {
		// Instantiate the projectile at the position and rotation of this transform
		Instantiate(bullet, gun.position, Quaternion.LookRotation (-Vector3.forward));
		StartCoroutine("DoFlash");
	}
	
	IEnumerator DoFlash () {
		muzzleFlash.renderer.enabled = true;
		yield return new WaitForSeconds(0.2f);
		muzzleFlash.renderer.enabled = false;
	}
}
