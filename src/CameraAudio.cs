/*
 * Plays game audio from the camera. The attached AudioSource plays a looping background track, and
 * it plays the game-over clip once, when GameManager reports the game has ended. Pick-up and rupee
 * sounds play as separate one-shot sources at the camera position. Other scripts reach this
 * instance through the static cameraAudio field, which Start assigns.
 */
using UnityEngine;

public class CameraAudio : MonoBehaviour
{
	public static CameraAudio cameraAudio;

    public AudioClip BGM;
    public AudioClip gameOverClip;
    public AudioClip pickUpClip;
    public AudioClip getTreasureClip;
    public AudioClip rupeeObtainClip;
    public AudioClip swordAttackClip;

    AudioSource audioSource;
    public bool playEndClip = false;
    // Start is called before the first frame update
    void Start()
    {
        cameraAudio = this;
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // playEndClip is set inside playGameOver, so the game-over clip starts once instead of
        // restarting every frame.
        if(GameManager.gm.gameEnd && !playEndClip)
        {
            playGameOver();
        }
    }

    public void playBGM()
    {
        audioSource.loop = true;
        audioSource.clip = BGM;
        audioSource.Play();
    }

    public void playGameOver()
    {
        playEndClip = true;
        audioSource.loop = false;
        audioSource.clip = gameOverClip;
        audioSource.Play();
    }

    public void playPickUp()
    {
        audioSource.loop = false;
        AudioSource.PlayClipAtPoint(pickUpClip, transform.position);
        // PlayClipAtPoint makes its own temporary source for each clip, so both clips play
        // together. Clearing the clip below leaves the background track unset until playBGM
        // assigns it again.
        AudioSource.PlayClipAtPoint(getTreasureClip, transform.position);
        audioSource.clip = null;
    }

    public void playRupeeObtain()
    {
        audioSource.loop = false;

        AudioSource.PlayClipAtPoint(rupeeObtainClip, transform.position);
        audioSource.clip = null;
    }
}
