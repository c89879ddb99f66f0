/*
 * Holds the two weapon prefabs a character fires with buttons A and B, keeps the HUD weapon icons
 * matched to what is equipped, and spawns weapon instances. buttonA and buttonB call
 * useItemPrefab. It checks the owner's rupees and bombs in Inventory and the per-slot instance
 * count kept by GameManager. It then increments that count and instantiates the prefab in front of
 * the character, along ArrowKeyMovement's facing. The spawned AttackingWeapon spends the resources
 * and later decrements the count. equipMyWeapon sets the prefab and limits and flags the icon for
 * refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Attack : MonoBehaviour {
	public GameObject prefabA;
	public GameObject prefabB;
	public GameObject UIweaponA;
	public GameObject UIweaponB;
	private Animator animator;
	private Inventory inventory;
	private bool equipWeaponA = false;
	private bool equipWeaponB = false;

	private Health health;

	/// <summary>
	/// True means the slot's icon still needs its sprite copied; it is cleared after the copy so
	/// Update does not repeat it every frame.
	/// </summary>
	private bool notSetUIA = true;
	private bool notSetUIB = true;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
		inventory = GetComponent<Inventory> ();
		health = GetComponent<Health> ();
	}

	// Update is called once per frame
	void Update () {
				updateWeaponUI ();		
	}

	void updateWeaponUI(){
		if(prefabA != null && UIweaponA != null && notSetUIA == true && equipWeaponA == true){
			GameObject weaponSprite = UIweaponA.transform.Find("weaponSprite").gameObject;
			weaponSprite.SetActive(true);
			weaponSprite.GetComponent<UnityEngine.UI.Image>().sprite 
				= prefabA.GetComponent<SpriteRenderer>().sprite;
			notSetUIA = false;
		}else if(prefabA == null || equipWeaponA == false){
			if(UIweaponA != null){
				GameObject weaponSprite = UIweaponA.transform.Find("weaponSprite").gameObject;
				weaponSprite.SetActive(false);
				notSetUIA = true;
			}
		}

		if (prefabB != null && UIweaponB != null && notSetUIB == true && equipWeaponB == true){
			GameObject weaponSprite = UIweaponB.transform.Find("weaponSprite").gameObject;
			weaponSprite.SetActive(true);
			weaponSprite.GetComponent<UnityEngine.UI.Image>().sprite 
				= prefabB.GetComponent<SpriteRenderer>().sprite;
			notSetUIB = false;
		}else if(prefabB == null || equipWeaponB == false){
			if(UIweaponB != null){
				GameObject weaponSprite = UIweaponB.transform.Find("weaponSprite").gameObject;
				weaponSprite.SetActive(false);
				notSetUIB = true;
			}
		}
	}

	/// <summary>
	/// weaponA true fills slot A (position 0), otherwise slot B (position 1). The slot index is
	/// written onto the passed prefab, so instances made from it carry the key GameManager counts
	/// under. Slot A's limit is sent to GameManager only in single-player; slot B's always is.
	/// </summary>
	public bool equipMyWeapon(GameObject prefab, bool weaponA = true){
		if(prefab == null)
		{
			return false;
		}
		if (weaponA == true) {
			prefabA = prefab;
			equipWeaponA = true;
			notSetUIA = true;
			if(!GameManager.gm.multiPlayer){
				GameManager.gm.prefabAInstanceLimit = prefab.GetComponent<AttackingWeapon>().weaponInstanceLimit;
			}
			prefab.GetComponent<AttackingWeapon>().equipPosition = 0;
		} else {
			prefabB = prefab;
			equipWeaponB = true;
			notSetUIB = true;
			GameManager.gm.prefabBInstanceLimit = prefab.GetComponent<AttackingWeapon>().weaponInstanceLimit;
			prefab.GetComponent<AttackingWeapon>().equipPosition = 1;
		}

		return true;
	}

	/// <summary>
	/// Only slot B is ever offered as free (1); -1 means B is already equipped.
	/// </summary>
	public int getEmptyWeaponPosition(){
		if(!equipWeaponB)
		{
			return 1;
		}
		return -1;
	}

	public void buttonA(){
		if(prefabA == null){
			Debug.Log("not weapon A");
			return;
		}
		useItemPrefab (prefabA, 0);
	}
	
	public void buttonB(){
		if(prefabB == null){
			return;
		}
		useItemPrefab (prefabB, 1);
	}

	/// <summary>
	/// Clears the attack animation flag 0.4 s after a shot.
	/// </summary>
	public IEnumerator stopAttack(){
		yield return new WaitForSeconds (0.4f); 
		animator.SetBool ("attacking", false);
	}

	 private void useItemPrefab(GameObject prefab, int position){
		if(prefab == null){
			return;
		}
        // Each player checks its own inventory; a Health marked notPlayer skips the material check
        // entirely.
        if (health.isPlayer1)
        {
			if (Inventory.linkItems.GetRupees() < prefab.GetComponent<AttackingWeapon>().rupeeConsumption ||
				Inventory.linkItems.GetBomb() < prefab.GetComponent<AttackingWeapon>().bombConsumption)
			{
				Debug.Log("not enough material");
				return;
			}
		} else if (!health.notPlayer && !health.isPlayer1) {
			if (Inventory.link2Items.GetRupees() < prefab.GetComponent<AttackingWeapon>().rupeeConsumption ||
				Inventory.link2Items.GetBomb() < prefab.GetComponent<AttackingWeapon>().bombConsumption)
			{
				Debug.Log("not enough material");
				return;
			}
		}

		// For example, with a limit of 1 and one live instance already counted for this slot, 1 <=
		// 1 holds and nothing spawns.
		if (prefab.GetComponent<AttackingWeapon>().weaponInstanceLimit <= GameManager.gm.getCurrentInstanceAmount(position, health.isPlayer1))
		{
			return;
		}
		// The count goes up before instantiating; AttackingWeapon.selfDestory brings it back down.
		GameManager.gm.changeInstanceAmount(position, 1, 0, health.isPlayer1);
		//generate item and pass position and facing dir

		GameObject obj = Instantiate (prefab);
		Vector2 facingDir = GetComponent<ArrowKeyMovement>().getFacingDirVector2 ();
		obj.GetComponent<AttackingWeapon>().setDirection (facingDir);
		obj.GetComponent<AttackingWeapon>().shotByPlayer1 = health.isPlayer1;
		if(health.isPlayer1 == false)
		{
			// Player 2's projectiles are tinted black.
			obj.GetComponent<SpriteRenderer>().color = new Color(0,0,0,1);
		}
		// The weapon appears 0.8 units ahead of the character along its facing.
		obj.transform.position = new Vector3 (transform.position.x + facingDir.x * 0.8f,
		                                    transform.position.y + facingDir.y * 0.8f, transform.position.z);
		animator.SetBool ("attacking", true);
		StartCoroutine (stopAttack ());
	}
}
