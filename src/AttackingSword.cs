/*
 * A sword or bow projectile. After setDirection picks one of four sprites, it waits 0.3 s and then
 * either flies along its direction for 1.5 s or is destroyed at once. A bow always flies. A sword
 * flies only when the static count is below 10 and GameManager reports full health. On touching
 * any non-Player object with Health, it deals damage, passes its direction as knockback and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class AttackingSword : MonoBehaviour {
	public int damage = 1;
	public float speed = 8f;
	private Vector2 direction;
	public bool isBow = false;
	public Sprite[] swordSprites;
	public static int attackingSwordNum = 0;
	private int spriteIdx;
	private Rigidbody rb;
	void Start(){
		rb = GetComponent<Rigidbody> ();
		
	}    

	void Update () {
		// The launch coroutine starts only after setDirection has run, and only once.
		if (!started && setDirectioned) {
			StartCoroutine(start());
		}
	}

	public void setDirection(Vector2 dir){
		direction = dir;
		Debug.Log ("set bow postiion: "  + dir.ToString ());
		//set sprite
		if (dir.y < 0) {
			GetComponent<SpriteRenderer>().sprite = swordSprites[1];
			spriteIdx = 1;
		}else if (dir.y > 0) {
			GetComponent<SpriteRenderer>().sprite = swordSprites[0];
			spriteIdx = 0;
		}else if (dir.x > 0) {
			GetComponent<SpriteRenderer>().sprite = swordSprites[3];
			spriteIdx = 3;
			
		}else if (dir.x < 0) {
			GetComponent<SpriteRenderer>().sprite = swordSprites[2];
			spriteIdx = 2;
		}
		setDirectioned = true;

	}

	public void shotOut(){
		Debug.Log ("changing velocity" + direction.ToString ());
		// Only x and y are set; the existing z velocity is kept.
		rb.velocity = new Vector3(direction.x * speed, direction.y * speed, rb.velocity.z);
	}

	void OnTriggerEnter(Collider other){
		
		Health health = other.gameObject.GetComponent<Health> ();
		
		if (health != null && !other.gameObject.CompareTag("Player")) {
			Debug.Log ("touch enemy,change health");
			health.changeHealth(-damage, new Vector3(direction.x, direction.y, 0));
			Debug.Log ("touch enemy,call GM");
			Debug.Log ("touch enemy, self destroy");
			Destroy (gameObject);
			
		}
	}

	bool started = false;
	bool setDirectioned = false;
	IEnumerator start(){
		started = true;
		yield return new WaitForSeconds (0.3f);
		if (isBow) {
			shotOut ();
			Destroy (gameObject, 1.5f);
		} else if (attackingSwordNum < 10) {
			if (GameManager.gm.linkFullHealth ()) {
				shotOut ();
				Destroy (gameObject, 1.5f);
			} else {
				Destroy (gameObject);
			}
		} else {
			Destroy (gameObject);
		}
	}
}
