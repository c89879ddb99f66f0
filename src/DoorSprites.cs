/*
 * Holds the open and locked door sprites for each side in one shared instance, reached through the
 * static doorSprite field. The first instance to run Start claims that field, and any later one
 * destroys its whole GameObject.
 */
using UnityEngine;

public class DoorSprites : MonoBehaviour
{
    public static DoorSprites doorSprite = null;
    public Sprite updoorleft;
    public Sprite updoorright;

    public Sprite downdoorleft;

    public Sprite downdoorright;

    public Sprite leftdoor;

    public Sprite rightdoor;


    //locked type
    public Sprite updoorleftlocked;
    public Sprite updoorrightlocked;

    public Sprite downdoorleftlocked;

    public Sprite downdoorrightlocked;

    public Sprite lefdoorlocked;

    public Sprite rightdoorlocked;
    
	// Use this for initialization
	void Start () {
		if(doorSprite == null){
            doorSprite = this;
        }else if(doorSprite != this){
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
