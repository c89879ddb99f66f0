/*
 * Types a fixed message into this object's Text one character at a time, then gives player 1 back
 * their movement input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OldManWord : MonoBehaviour
{
    private string oldManword = "EASTMOST PENNINSULA \n IS THE SECRET.";

    private string tow = " IS THE SECRET.";
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void startTalk()
    {
        StartCoroutine(printWord());
    }

    IEnumerator printWord()
    {

        int i = 0;
        gameObject.GetComponent<Text>().text = string.Empty;
        while (i < oldManword.Length)
        {

            gameObject.GetComponent<Text>().text += oldManword[i];
            i++;
            // 0.2 seconds per character in scaled time, so the typing halts while the game is
            // paused.
            yield return new WaitForSeconds(.2f);
        }
        // Input returns only after the last character is shown.
        GameManager.gm.Link.GetComponent<ArrowKeyMovement>().inputEnable = true;


    }
}
