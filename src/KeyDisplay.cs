using UnityEngine;
using UnityEngine.UI;

public class KeyDisplay : MonoBehaviour
{
    public static KeyDisplay keyUI = null;
    public static KeyDisplay keyUI_2 = null;

    // The Text UI element
    public Text keyText;
    public bool player1UI = true;

    // Use this for initialization
    void Start()
    {
        // Registration happens in Start, so calls to updateKeyUI that arrive before this still see
        // null.
        if (player1UI)
        {
            keyUI = this;
        }
        else
        {
            keyUI_2 = this;
        }
        keyText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    // This function updates the key text UI element
    public void updateKeyUI(int keyNum)
    {
        keyText.text = "X " + keyNum.ToString();
    }
}
