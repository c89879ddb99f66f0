/*
 * In Start, registers itself as the static player 1 or player 2 bomb counter; updateBombUI
 * rewrites its Text as "X " followed by the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombDisplay : MonoBehaviour {
	void Start(){
		if (player1UI) {
			bombUI = this;
		} else if (!player1UI) {
			bombUI_2 = this;
		}
		bombText = GetComponent<Text> ();
	}
	public static BombDisplay bombUI;
	public static BombDisplay bombUI_2;
	public Text bombText;
	public bool player1UI = true;
	// Update is called once per frame
	void Update () {
	}

	public void updateBombUI(int bombNum){
		bombText.text = "X " + bombNum.ToString ();
		Debug.Log (player1UI);
	}
}
