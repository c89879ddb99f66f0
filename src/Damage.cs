/*
 * Applies knockback and hit flashing. knockBackward scales a direction by knockBackPwr and starts
 * a coroutine that runs for knockTime seconds. Each physics step it zeroes the velocity and adds
 * the scaled force, with movement input and the Collector turned off and players made invincible.
 * Setting stopKnockBack freezes the Rigidbody and ends the loop early, and death zeroes the force.
 * Afterwards input, Collector, invincibility and the knockingBack animator flag are restored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Damage : MonoBehaviour
{
    public int invincibilityFrame=0;
    /// <summary>
    /// Multiplies the knockback direction: dir (1, 0) gives a force of (160, 0, 0), applied again
    /// on every physics step.
    /// </summary>
    public float knockBackPwr = 160.0f;
    public float knockTime = 1.0f;
    public bool stopKnockBack = false;
    public bool isPlayer = true;
    public bool KnockingBack;
    private Rigidbody rb;
    private Animation flashingAnimation;

    private ArrowKeyMovement moveController;

    private Animator animator;

    private Collector collector;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        flashingAnimation = GetComponent<Animation>();
        moveController = GetComponent<ArrowKeyMovement>();
        animator = GetComponent<Animator>();
        collector = GetComponent<Collector>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator knockBack(float duration, Vector3 direction){

        KnockingBack = true;
        if(animator != null && gameObject.tag == "Player"){
            animator.SetBool("knockingBack", KnockingBack);
        }
        if(gameObject.CompareTag("Player")){
            // For players the loop starts one frame later; other objects begin at once.
            yield return new WaitForSeconds(0.0f);
        }
        float timeCounter = 0;
        if(moveController != null){
            moveController.inputEnable = false;
        }
        if(collector!= null){
            collector.enabled = false;
        }

        if(this.gameObject.CompareTag("Player")){
            this.GetComponent<Health>().setinvincibility(true);
        }
        while (duration > timeCounter)
        {
            // On death the force is zeroed and timeCounter jumps to duration, so this is the last
            // pass of the loop.
            if(GetComponent<Health>().isDied()){
                GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                direction = Vector3.zero;
                Debug.Log("break");
                timeCounter = duration;
                Debug.Log(GetComponent<Rigidbody>().velocity);
            }
            if(!stopKnockBack){
                timeCounter += Time.deltaTime;

            	// The velocity is reset before each push, so the motion comes from that step's
            	// force alone and does not build up across steps.
            	rb.velocity = new Vector3(0.0f, 0.0f, 0.0f);
                rb.AddForce(direction.x, direction.y, 0);
            }else{
                // stopKnockBack freezes all motion and sets duration to 0, so the loop exits after
                // this step.
                rb.constraints = RigidbodyConstraints.FreezeAll;
                duration=0;
            }
            yield return new WaitForFixedUpdate();
        }
        
        if(stopKnockBack){
            // Constraints are set back to frozen Z position and rotation.
            rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            stopKnockBack = false;
        }
        // Invincibility is turned off for any object with Health, though only players had it
        // turned on above.
        this.GetComponent<Health>().setinvincibility(false);
        KnockingBack = false;
        // Input stays disabled if the object died during knockback.
        if(moveController != null && !GetComponent<Health>().isDied()){
            moveController.inputEnable = true;
        }
        if(collector != null){
            collector.enabled = true;
        }

        if(animator != null && gameObject.tag == "Player"){
            animator.SetBool("knockingBack", KnockingBack);
        }
    }

    public void knockBackward(Vector3 dir){
        Vector3 direction = new Vector3(dir.x*knockBackPwr, dir.y*knockBackPwr, 0.0f);
        flashingAesthetic();
        StartCoroutine(knockBack(knockTime, direction));
    }


    public void flashingAesthetic()
    {
        Debug.Log("flashing");
        // The Dragon signals flashing through its Animator. Other objects play a legacy Animation
        // clip chosen by isPlayer, or nothing if they have no Animation component.
        if (gameObject.CompareTag("Dragon"))
        {
            GetComponent<Animator>().SetBool("flashing", true);
        }
        if (flashingAnimation == null)
        {
            return;
        }
        if (isPlayer)
        {
            flashingAnimation.Play("damage_flashing");
        }
        else
        {
            flashingAnimation.Play("enemyFlashing");
        }
    }
}
