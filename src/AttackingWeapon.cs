/*
 * Controls a spawned weapon instance, whether created by Attack or by an enemy. Once setDirection
 * has run, Update starts the start coroutine. For non-enemy shots that coroutine spends the
 * owner's rupees and bombs and stops the owner for actionStopTime. It then waits meleeAttackTime
 * and either fires through shotOut or self-destroys, based on the slot's instance count in
 * GameManager and, optionally, full health. OnTriggerEnter deals damage or stuns. selfDestory
 * either hands a returning weapon to AnimationEvent or destroys the object, triggering an
 * Explosion if configured and decrementing the slot count after the same delay.
 */
using UnityEngine;
using System.Collections;

public class AttackingWeapon : MonoBehaviour {
	public bool shotByEnemy = false;
	public bool shotByPlayer1 = true;
	public bool shotByPlayer2 = false;
	public bool needFullHealthForRange = false;
	public bool shotOutExplosion = false;
	public bool explodeShot = false;
	public bool canShotDia = false;
	public bool explosion = false;
	public bool noHitDestroy = false;
	public bool returnAsDestroy = false;
	public bool hitted = false;
	public bool hasMaxDisance = false;
	public bool canShotOut = true;
	public float maxRangeDistance = 999;
	public bool damageBound = false;

	public int rupeeConsumption = 0;
	public int bombConsumption = 0;
	public float actionStopTime = 0;

	//weapon info for instanciate control
	public int equipPosition = -1;
	/// <summary>
	/// Recorded in Start; with hasMaxDisance the weapon destroys itself once it is maxRangeDistance
	/// away from this point.
	/// </summary>
	private Vector3 startPosition;


	//weapon time info
	public float meleeAttackTime = 0;
	public float rangeAttackTime = 0;
	public float rangeAttackSpeed = 0;

	//for instance amount control
	public bool hasAmountLimit = false;
	/// <summary>
	/// Maximum number of live instances per slot; Attack refuses to spawn once the slot count
	/// reaches it.
	/// </summary>
	public int weaponInstanceLimit = 0;
	public int weaponRangeInstanceLimit = 0;




	//the destruction of these weapon may cased by animation

	public int damage = 1;
	public float speed = 8f;
	private Vector2 direction;

	//add weapon sprites
	public Sprite[] weaponSprites;
	private int spriteIdx;

	public AudioClip attackingSoundEffect;
	public AudioClip shotOutSoundEffect;
	private Rigidbody rb;
	private bool started = false;
	private bool setDirectioned = false;
	/// <summary>
	/// Set by shotOut. selfDestory uses it to decide when an explosion fires: shotOutExplosion
	/// weapons explode only after launch, the others only before.
	/// </summary>
	private bool shottedOut = false;

	private Animation anima;







	public static int attackingSwordNum = 0;

	void Start(){
		if (attackingSoundEffect != null) {
			AudioSource.PlayClipAtPoint (attackingSoundEffect, Camera.main.transform.position);
		}

		rb = GetComponent<Rigidbody> ();
		anima = GetComponent<Animation>();

		startPosition = transform.position;
	}    

	void Update () {
		if (!started && setDirectioned) {
			StartCoroutine(start());
		}
		if (hasMaxDisance && Vector3.Distance(transform.position, startPosition) >= maxRangeDistance)
		{
			selfDestory();
		}
	}

	public void setDirection(Vector2 dir){
		direction = dir;
		//set sprite
		if (weaponSprites.Length == 0) {
			setDirectioned = true;
			return;
		}
		if (dir.y < 0) {
			GetComponent<SpriteRenderer>().sprite = weaponSprites[1];
			spriteIdx = 1;
		}else if (dir.y > 0) {
			GetComponent<SpriteRenderer>().sprite = weaponSprites[0];
			spriteIdx = 0;
		}else if (dir.x > 0) {
			GetComponent<SpriteRenderer>().sprite = weaponSprites[3];
			spriteIdx = 3;
			
		}else if (dir.x < 0) {
			GetComponent<SpriteRenderer>().sprite = weaponSprites[2];
			spriteIdx = 2;
		}
		setDirectioned = true;
	}

	public void shotOut(){
		
		if(canShotDia == true && shotByPlayer1 == true)
		{
			// A player 1 diagonal needs one vertical and one horizontal key, from either the
			// arrows or WASD. Each component is speed·√2/2, so speed 8 gives about 5.66 per axis
			// and 8 overall; its sign comes from the raw axis divided by its magnitude.
			if((Input.GetKey ("up")||Input.GetKey ("down")) &&
			   (Input.GetKey ("left")||Input.GetKey ("right"))||
			   (Input.GetKey ("w")||Input.GetKey ("s")) &&
			   (Input.GetKey ("a")||Input.GetKey ("d")))
			{
				Debug.Log("Dia");
				float v = Mathf.Sqrt(2) / 2 * speed;
				rb.velocity = new Vector3(v * (Input.GetAxisRaw("Horizontal") / Mathf.Abs(Input.GetAxisRaw("Horizontal"))), 
				v * (Input.GetAxisRaw("Vertical") / Mathf.Abs(Input.GetAxisRaw("Vertical"))), rb.velocity.z);
			}
			else
			{
				rb.velocity = new Vector3(direction.x * speed, direction.y * speed, rb.velocity.z);
			}
		}
		
		else if(canShotDia == true && shotByPlayer1 == false)
		{
			// Player 2 fires diagonally when one of o/l and one of k/; are held together.
			if((Input.GetKey ("o")||Input.GetKey ("l")) &&
			   (Input.GetKey ("k")||Input.GetKey (";")))
			{
				float v = Mathf.Sqrt(2) / 2 * speed;
				int verSign = 0;
				int horSign = 0;
				if(Input.GetKey("o"))
				{
					// For player 2, o and l set the vertical sign and k and ; the horizontal one.
					verSign = 1;
				}
				if(Input.GetKey("l"))
				{
					verSign = -1;
				}
				if(Input.GetKey("k"))
				{
					 horSign = -1;
				}
				if(Input.GetKey(";"))
				{
					  horSign = 1;
				}
				rb.velocity = new Vector3(v * (horSign / Mathf.Abs(horSign)), 
				v * (verSign / Mathf.Abs(verSign)), rb.velocity.z);
			}
			else
			{
				rb.velocity = new Vector3(direction.x * speed, direction.y * speed, rb.velocity.z);
			}
		}
		else
		{
			rb.velocity = new Vector3(direction.x * speed, direction.y * speed, rb.velocity.z);
		}
		shottedOut = true;
		if (anima != null && anima.clip != null){
			anima.Play();
		}
		if (shotOutSoundEffect != null) {
			AudioSource.PlayClipAtPoint (shotOutSoundEffect, Camera.main.transform.position);
		}
	}

	void OnTriggerEnter(Collider other){
		Health health = other.gameObject.GetComponent<Health> ();
		// Destroying stops several triggers from resolving one weapon. A Player-tagged target on
		// the shooter's own side is ignored, and the weapon keeps flying.
		if (!shotByEnemy && health != null && !noHitDestroy && !Destroying) {
			if (other.gameObject.CompareTag("Player") && 
				other.gameObject.GetComponent<Health>().isPlayer1 == shotByPlayer1)
			{
				return;
			}
			Destroying = true;
			// With damageBound, damage applies only if it reaches the target's initHealth.
			// Otherwise a target with initHealth of 3 or less is stopped through EnemyMovement for
			// 4 s, and any other through ArrowKeyMovement for 1 s.
			if(!damageBound || damage >= health.initHealth)
			{
				// change damage if different player
				if (other.gameObject.CompareTag("Player") && 
					other.gameObject.GetComponent<Health>().isPlayer1 != shotByPlayer1)
				{
					// partner player=2x damage
					damage *= 2;
				}
				// The knockback direction is the weapon's flight direction.
				health.changeHealth(-damage, new Vector3(direction.x, direction.y, 0));
			}
			else if (damageBound && health.initHealth <= 3)
			{
				//stop for x second
				other.GetComponent<EnemyMovement>().stopMove(4f);
			}
			else if (damageBound)
			{
				//stop for x second
				other.GetComponent<ArrowKeyMovement>().stopMoveForSecond(1f);
			}
			hitted = true;
			selfDestory(0f, hitted);
		}else if (shotByEnemy && other.gameObject.CompareTag("Player") && Destroying == false) {
			other.gameObject.GetComponent<Health> ().changeHealth (-damage, new Vector3 ());
			Destroying = true;
			hitted = true;
			selfDestory (0f, hitted);
		}
	}
	
	/// <summary>
	/// Resources are spent here at launch; Attack only checked that there were enough.
	/// </summary>
	IEnumerator start(){
		started = true;
		if (!shotByEnemy){

			if(shotByPlayer1){
				Inventory.linkItems.AddRupees(-rupeeConsumption);
				Inventory.linkItems.addBombs(-bombConsumption);
			}else{
				Inventory.link2Items.AddRupees(-rupeeConsumption);
				Inventory.link2Items.addBombs(-bombConsumption);
			}
			GameManager.gm.linkStopForTime(actionStopTime, shotByPlayer1);
		}
		yield return new WaitForSeconds (meleeAttackTime);
		// The count already includes this instance, because Attack incremented it before
		// instantiating. With a limit of 2 and two live instances, 2 <= 2 passes.
		if (GameManager.gm.getCurrentInstanceAmount(equipPosition, shotByPlayer1) <= weaponInstanceLimit && canShotOut)
		{
			if (!needFullHealthForRange)
			{
				shotOut ();
			}
			else if ((shotByPlayer1 ? GameManager.gm.linkFullHealth() : Inventory.link2Items.health.currentHealth == Inventory.link2Items.health.currentMaxHeart * Health.HEALTH_PER_HEART)
				&& GameManager.gm.getCurrentInstanceAmount (equipPosition, shotByPlayer1) <= weaponInstanceLimit - 1) 
			{//only shotByplayer pass this level of limtation
				shotOut ();
			}
			else
			{
				selfDestory();
			}
		}
		else
		{
			Debug.Log(" destorying");
			selfDestory();
		}
	}

	private bool Destroying = false;
	/// <summary>
	/// returnAsDestroy weapons are never destroyed here, and their slot count is not decremented.
	/// Calls are ignored while the weapon is returning. An unhit weapon calls endHitAnimation to
	/// start returning, while a hit sets "hitEnemy" so its animation plays first.
	/// </summary>
	public void selfDestory(float delay = 0f, bool hitted = false)
	{
		if (returnAsDestroy)
		{
			if (GetComponent<AnimationEvent> ().returning)
			{
				return;
			}
			if (hitted == false)
			{
				GetComponent<AnimationEvent> ().endHitAnimation ();
			}
			else
			{
				GetComponent<Animator> ().SetBool ("hitEnemy", true);
			}
			return;
		}
		if (explosion && gameObject.GetComponent<Explosion> () != null) {
			if (shotOutExplosion && shottedOut) {//only explode when shotOut 
				gameObject.GetComponent<Explosion> ().doExplosion ();
				Debug.Log("Sword shot up");
			} else if(!shotOutExplosion && !shottedOut){
				gameObject.GetComponent<Explosion> ().doExplosion ();
			}
		}
		Destroy(gameObject, delay);
		if (!shotByEnemy){
			// The decrement uses the same delay as Destroy, so the count tracks the object's
			// lifetime; enemy shots were never counted.
			GameManager.gm.changeInstanceAmount (equipPosition, -1, delay, shotByPlayer1);
		}
	}

	private void freezeMove(GameObject gameObject){
		
	}
}
