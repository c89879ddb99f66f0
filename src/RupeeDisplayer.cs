/*
 * Writes a rupee count into the Text on this object. Each instance registers itself in one of two
 * static slots, chosen by player1UI, so other code can update player 1's or player 2's counter.
 * Start must run before updateRupeeUI, because it caches the Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class RupeeDisplayer : MonoBehaviour
{
    public static RupeeDisplayer rupeeUI;
    public static RupeeDisplayer rupeeUI_2;
    public bool player1UI = true;

    private Text text_component;
    // Start is called before the first frame update
    void Start()
    {
        if (player1UI)
        {
            rupeeUI = this;
        }
        else
        {
            rupeeUI_2 = this;
        }
        text_component = this.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void updateRupeeUI(int rupeeNum)
    {
        // In multiplayer the count is shown out of 50, so 12 renders as "X 12/50".
        if (GameManager.gm.multiPlayer == true)
        {
            text_component.text = "X " + rupeeNum.ToString() + "/50";
        }
        else
        {
            text_component.text = "X " + rupeeNum.ToString();
        }
    }
}
