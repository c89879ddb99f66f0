using UnityEngine;

public class AnimationEvent : MonoBehaviour {
	public GameObject returnTarget;
	public AudioClip clip;
	public bool returning = false;
	public float returnSpeed = 11f;
	// Use this for initialization
	void Start () {
	
	}

	void Update()
	{
		// Boomerang-style weapons pick their return target lazily, since the thrower is only known
		// once Attack has set shotByPlayer1; enemy shots never get a return target.
		if(returnTarget == null && GetComponent<AttackingWeapon>() != null && !GetComponent<AttackingWeapon>().shotByEnemy)
		{
			if (GetComponent<AttackingWeapon>().shotByPlayer1)
			{
				returnTarget = GameManager.gm.Link;
			}
			else
			{
				returnTarget = GameManager.gm.Link2;
			}
		}
		if (returning)
		{
			float step = returnSpeed * Time.deltaTime;
			gameObject.transform.position = Vector3.MoveTowards(transform.position, returnTarget.transform.position, step);
		}
	}

	/// <summary>
	/// Called from an animation event once the hit animation ends; the outward flight stops and
	/// switching to returning makes Update home the object back to the thrower.
	/// </summary>
	public void endHitAnimation()
	{
		GetComponent<Animator>().SetBool("hitEnemy", false);
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		returning = true;
	}

	public void selfDestroy() {
		Destroy(gameObject);
	}

	public void playClip() {
		if (clip == null) {
			return;
		}
		AudioSource.PlayClipAtPoint (clip, Camera.main.transform.position);
	}

	public void stopFlashing() {
		GetComponent<Animator> ().SetBool ("flashing", false);
	}
}
