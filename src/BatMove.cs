/*
 * Flies an enemy in random directions at a speed that ramps up and down. Every 0.4 s
 * changeKeeseSpeed adds or subtracts 0.4–0.5, switching to slowing down at maxSpeed and to
 * speeding up at -1. Every 4 s changeKeeseDir picks a new random unit direction. While speed is
 * zero or below, the Rigidbody is fully frozen and the Animator disabled. Leaving the room box
 * (roomRangeX, roomRangeY in local coordinates) points the direction back toward the centre. Once
 * Health reports death, movement stops for good.
 */
using UnityEngine;

public class BatMove : MonoBehaviour {

	public GameObject target;
	public float speed;
	public Vector3 keeseVel;
	public float nextChangeDir;
	public float nextChangeSpeed;

	private Rigidbody rb;
	private Animator anim;
	private Health health;

	public float roomRangeX = 5.5f;
	public float roomRangeY = 3f;

	public bool move = true;
	public float maxSpeed = 4f;
	public bool accelerating = true;
	// Use this for initialization
	void Start () {
		health = GetComponent<Health> ();
		rb = GetComponent<Rigidbody>();
		anim = GetComponent<Animator>();
		accelerating = true;
		// The integer Range gives 0 or 1.
		speed = UnityEngine.Random.Range(0,2);
	}
	
	// Update is called once per frame
	void Update () {
		if(health.isDied()){
			move = false;
		}	        

		if (move == true) {
			rb.velocity = keeseVel * speed;
			if (Time.time >= nextChangeSpeed) {
				changeKeeseSpeed ();
				// Both timers advance by fixed steps from their previous value, not from
				// Time.time, so a timer behind the clock fires once per frame until it catches up.
				nextChangeSpeed += 0.4f;
			}
			if (Time.time >= nextChangeDir) {
				changeKeeseDir ();
				nextChangeDir += 4f;
			}
			hitRoomRangeCheck ();
			if (speed <= 0) {
				rb.constraints = RigidbodyConstraints.FreezeAll;
				rb.velocity = Vector3.zero;
				anim.enabled = false;
			}else{
				rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				anim.enabled = true;
			}
		}
		
	}

	private void changeKeeseSpeed() {
		if (accelerating) {
			speed += UnityEngine.Random.Range (0.4f, 0.5f);
		} else {
			speed -= UnityEngine.Random.Range (0.4f, 0.5f);
		}
		if (speed <= -1) {
			accelerating = true;
			rb.velocity = Vector3.zero;
		}
		if (speed >= maxSpeed) {
			accelerating = false;
		}
		rb.velocity = keeseVel * speed;
		// The animation runs at normal speed below 2 and at double speed from 2 up.
		if (speed < 2) {
			anim.speed = 1;
		} else if (speed < 0) {
			anim.speed = 0;
		} else {
			anim.speed= 2;
		}
	}
	
	private void changeKeeseDir() {
		keeseVel = Vector3.zero;
		// Components range over -180 to 179 and are then normalized, giving a random direction.
		keeseVel = new Vector3 (UnityEngine.Random.Range (-180, 180), UnityEngine.Random.Range (-180, 180), 0);
		keeseVel.Normalize ();
		rb.velocity = keeseVel * speed;
	}
	
	private void hitRoomRangeCheck() {
		if (transform.localPosition.x >= roomRangeX || transform.localPosition.x <= -roomRangeX) {
			// For example, localPosition.x = 5.6 gives an x component of -5.6 plus a random y from
			// 0 to maxSpeed; after normalizing, the bat heads back inward.
			keeseVel = new Vector3 (-transform.localPosition.x, UnityEngine.Random.Range (0, maxSpeed), 0);
			keeseVel.Normalize ();
		}
		if (transform.localPosition.y >= roomRangeY || transform.localPosition.y <= -roomRangeY) {
			keeseVel = new Vector3 (UnityEngine.Random.Range (0, maxSpeed), -transform.localPosition.y, 0);
			keeseVel.Normalize ();
		}
	}
}
