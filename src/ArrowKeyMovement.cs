/*
 * Drives a character's Rigidbody every frame. A player's keys become a velocity along one axis,
 * arrows or axes for player 1 and k ; o l for player 2, and attack keys are passed on to Attack. A
 * non-player instead picks a random cardinal direction every 3 seconds. Facing changes go through
 * updateFaceDir, which stores the facing, snaps position to a half-unit grid when turning between
 * vertical and horizontal, and sends the facing to the Animator. Attack reads that facing through
 * getFacingDirVector2 to aim weapons, and stopMoveForSecond blocks input while making Health
 * invincible.
 */
using UnityEngine;
using System.Collections;

public class ArrowKeyMovement : MonoBehaviour {
	/// <summary>
	/// updateFaceDir relies on these numeric values: Down and Up (below Left) count as vertical,
	/// Left and Right as horizontal. The integer is also written to the Animator's "faceDirection"
	/// parameter.
	/// </summary>
	public enum faceDirection{Down=0, Up=1, Left=2, Right=3};
	private faceDirection faceDir;
	public float movement_speed = 4f;
	private Animator animator;
	private Attack attack;
	public bool inputEnable = true;
	private bool IDLE;
	private Rigidbody rb;
	public bool isPlayer = true;
    public bool isPlayer1 = true;
	/// <summary>
	/// Starts at 3 so a non-player picks its first direction on the first Update instead of waiting
	/// 3 seconds.
	/// </summary>
	private float autoTimeCount = 3;
    private Health health;

	// Use this for initialization
	void Start () {

		rb = GetComponent<Rigidbody> ();
		faceDir = faceDirection.Down;
		animator = GetComponent<Animator> ();
		attack = GetComponent<Attack> ();
		health = GetComponent<Health> ();
		IDLE = true;
	    // Whether this is player 1 is taken from Health, replacing the inspector value.
	    isPlayer1 = GetComponent<Health>().isPlayer1;
		if (!isPlayer) {
			inputEnable = false;
		}
	}

	//control the animation here
	void Update () {
		if(isPlayer){
			if(!GameManager.gm.gameEnd && inputEnable){
				buttonInputSimulator();
				Vector2 moveVector = GetInput();
				rb.velocity = moveVector * movement_speed;
			}else if(GameManager.gm.gameEnd){
				// Disabling the component stops all later Updates, so movement never resumes once
				// the game has ended.
				this.enabled = false;
			}
			if(rb.velocity.magnitude <= 0){
				IDLE = true;
			}else{
				IDLE = false;
			}
			// A speed of 0 freezes the walk animation on its current frame while standing still;
			// after the game ends the animation keeps running.
			if(IDLE && !GameManager.gm.gameEnd){
				animator.speed = 0.0f;
			}else{
				animator.speed = 1.0f;
			}
		}else{
			// Once 3 seconds have built up, autoInput picks a new direction and resets the counter
			// to 0.
			if(autoTimeCount >= 3){
				Debug.Log (rb.velocity);
				Vector2 moveVector = autoInput();
				Debug.Log (moveVector);
				rb.velocity = moveVector * movement_speed;
				Debug.Log (rb.velocity.ToString() + " after");
			}
			autoTimeCount += Time.deltaTime;
		}
		// Facing follows the actual velocity each frame, so a zero velocity leaves the last facing
		// unchanged.
		updateFaceDir (gameObject.GetComponent<Rigidbody> ().velocity.x, gameObject.GetComponent<Rigidbody> ().velocity.y);
	}





	//auto input only for enemy
	Vector2 autoInput(){
		autoTimeCount = 0;
		float hor = 1f;
		float ver = 0f;
		Debug.Log (new Vector2(hor, ver));
		// The integer Range returns 0 to 3: 0 keeps the default right, 1 is up, 2 is down, 3 is
		// left.
		int rand = UnityEngine.Random.Range (0,4);
		if(rand == 1){
			hor = 0f;
			ver = 1f;
		}else if(rand == 2){
			hor = 0f;
			ver = -1f;
		}else if(rand == 3){
			hor = -1f;
			ver = 0f;
		}
		Debug.Log (new Vector2(hor, ver));
		updateFaceDir (hor, ver);
		return new Vector2 (hor, ver);
	}

	// Prcessing All the Button Input
	void buttonInputSimulator(){
		if(isPlayer1){
			if(Input.GetKeyDown("z")){
				pressButtonB();
			}
			if(Input.GetKeyDown("x")){
					pressButtonA();
			}
			if(Input.GetKeyDown("return")){
				pressButtonStart();
			}
			if(Input.GetKeyDown("left shift") || Input.GetKeyDown("right shift")){
				pressButtonSelect();
			}

		}else{
			if(Input.GetKeyDown("[")){
				pressButtonB();
			}
			if(Input.GetKeyDown("]")){
				pressButtonA();
			}
		}
	}


	//Simulate Arrow Key Input as Movement
	Vector2 GetInput(){
		float hor = Input.GetAxisRaw("Horizontal");
		float ver = Input.GetAxisRaw("Vertical");
		if(isPlayer1){
			hor = Input.GetAxisRaw("Horizontal");
			ver = Input.GetAxisRaw("Vertical");

		}else{
			// Player 2 keys: k is left, ; is right, l is down, o is up. When both keys of a pair
			// are held, the one checked first wins (k over ;, l over o).
			if(Input.GetKey("k")){
				hor = -1f;
			}else if(Input.GetKey(";")){
				hor = 1f;
			}else{
				hor = 0f;
			}

			if(Input.GetKey("l")){
				ver = -1f;
			}else if(Input.GetKey("o")){
				ver = 1f;
			}else{
				ver = 0f;
			}
		}

		// Horizontal input overrides vertical, so holding right and up gives (1, 0) and movement
		// stays on one axis.
		if(Mathf.Abs(hor)>0){
			ver = 0f;
		}
		updateFaceDir (hor, ver);
		return new Vector2 (hor, ver);
	}


	//help update Link's facing direction
	void updateFaceDir(float hor, float ver){
		faceDirection oldFaceDir = faceDir;
		if(hor > 0){
			faceDir = faceDirection.Right;
		}else if(hor < 0){
			faceDir = faceDirection.Left;
		}else if(ver > 0){
			faceDir = faceDirection.Up;
		}else if(ver < 0){
			faceDir = faceDirection.Down;
		}

		// Turning from vertical to horizontal snaps y, and turning from horizontal to vertical
		// snaps x, which keeps the character on half-unit lanes.
		if(oldFaceDir < faceDirection.Left && faceDir >= faceDirection.Left){
			gridMoveCorrection(false);
		}else if(oldFaceDir >= faceDirection.Left && faceDir < faceDirection.Left){
			gridMoveCorrection(true);
		}

		animator.SetInteger ("faceDirection", (int) faceDir);
	}

	//correct link's position for horizontal Movement
	void gridMoveCorrection(bool correctHor){
		if(correctHor){
			// Rounds to the nearest 0.5, e.g. x = 3.3 gives round(6.6) = 7, then 3.5.
			float x = Mathf.Round (transform.position.x * 2) / 2f;
			transform.position = new Vector3(x, transform.position.y, transform.position.z);
		}else{
			float y = Mathf.Round (transform.position.y * 2) / 2f;
			transform.position = new Vector3(transform.position.x, y, transform.position.z);
		}
	}
	

	void pressButtonA(){
		attack.buttonA ();
	}
	
	void pressButtonB(){
		attack.buttonB ();
	}

	void pressButtonStart(){

	}
	void pressButtonSelect(){

	}

	/// <summary>
	/// Unlike getFacingDirVector2, this recomputes the facing from the current Rigidbody velocity
	/// before returning it; a zero velocity keeps the stored facing.
	/// </summary>
	public int getFacingDir(){
		if (rb.velocity.x > 0) {
			faceDir = faceDirection.Right;
		} else if (rb.velocity.x < 0) {
			faceDir = faceDirection.Left;
		} else if (rb.velocity.y > 0) {
			faceDir = faceDirection.Up;
		} else if (rb.velocity.y < 0) {
			faceDir = faceDirection.Down;
		}
		return (int)faceDir;
	}

	public Vector2 getFacingDirVector2(){
		if (faceDir == faceDirection.Down) {
			return new Vector2 (0, -1);
		} else if (faceDir == faceDirection.Up) {
			return new Vector2 (0, 1);
		} else if (faceDir == faceDirection.Right) {
			return new Vector2 (1, 0);
		} else {
			return new Vector2 (-1, 0);
		}
	}
	//this function stop moving fore a season time.
	public void stopMoveForSecond(float time){
		// While invincible, including during an earlier stop, the call is ignored, so stops do not
		// stack or extend.
		if(health.invincibility == true)
		{
			return;
		}
		StartCoroutine(stopMoveForSecondDelay (time));
	}

	/// <summary>
	/// Update's input branch is skipped while inputEnable is false, so the zeroed velocity holds
	/// until time seconds have passed.
	/// </summary>
	IEnumerator stopMoveForSecondDelay(float time){
		rb.velocity = Vector3.zero;
		inputEnable = false;
		health.invincibility = true;
		yield return new WaitForSeconds (time);
		inputEnable = true;
		health.invincibility = false;
	}
}
