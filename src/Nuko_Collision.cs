/*
 * Drives the player's interactions from a trigger collider: OnTriggerEnter and OnTriggerExit
 * record by tag which NPC, paint bucket or shadow object is in reach, and Update combines those
 * flags with key presses. E starts an NPC's dialogue or refills paint to 7, with a 60-second
 * cooldown on refills. Holding Space on a shadow fills a progress slider while draining paint, and
 * reaching the shadow's maxNumForSlider restores it, untags it and counts it. The tutorial shadow
 * is gated by shadowTutorial, and finishing it sets canPaintShadows for normal shadows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Nuko_Collision : MonoBehaviour
{
    public Slider shadowSlider;
    public Slider shadowPaintSlider;
    public GameObject collidedShadow;
    public GameObject collidedNpc;
    public bool isCollidingTheShadow;
    public bool isCollidingNpc;
    public bool canPaintShadows;
    public bool shadowTutorial;
    public GameObject talkBubble;
    public Animator brushPart;
    public bool isPaintEmpty;
    public bool isCollidingBucket;
    public GameObject collidedBucket;
    public bool bucketOnDelay;
    public int shadowLimit;
    public int shadowsPainted;
    public GameObject dialoguePanel;
    public GameObject dialogueText;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(isCollidingNpc && Input.GetKeyDown(KeyCode.E))
        {
            talkBubble.SetActive(false);
            isCollidingNpc = false;
            collidedNpc.GetComponent<NpcScript>().StartDialogue();
        }
        if(isCollidingBucket && !bucketOnDelay && Input.GetKeyDown(KeyCode.E))
        {
            talkBubble.SetActive(false);
            isCollidingBucket = false;
            // Each brushing frame removes 0.01, so a refill to 7 lasts about 700 held frames.
            shadowPaintSlider.value = 7f;
            // bucketOnDelay blocks another refill until RefillDelay clears it 60 seconds later.
            bucketOnDelay = true;
            StartCoroutine(RefillDelay());
        }
        // GetKeyDown fires once per press to start the brush animation and sound; the GetKey block
        // below runs on every held frame.
        if(isCollidingTheShadow && !isPaintEmpty && Input.GetKeyDown(KeyCode.Space))
        {
            brushPart.ResetTrigger("StopBrushing");
            brushPart.SetTrigger("StartBrushing");
            GetComponent<AudioSource>().Play();
        }
        if(isCollidingTheShadow && !isPaintEmpty && Input.GetKey(KeyCode.Space))
        {
            // Progress grows by 5 per second, so a maxNumForSlider of 10 needs 2 seconds of
            // holding; paint drops per frame rather than per second, so it drains faster in real
            // time at higher frame rates.
            shadowSlider.value += 5 * Time.deltaTime;
            shadowPaintSlider.value -= 0.01f;
        }
        if(Input.GetKeyUp(KeyCode.Space))
        {
            // Releasing Space drops progress to zero, so a shadow has to be painted in one
            // uninterrupted hold.
            shadowSlider.value = 0f;
            brushPart.ResetTrigger("StartBrushing");
            brushPart.SetTrigger("StopBrushing");
            GetComponent<AudioSource>().Stop();
        }
        // isCollidingTheShadow is tested first, so collidedShadow is only read once it has been
        // set; exact equality can hold because the slider clamps its value to maxValue, which
        // OnTriggerEnter set to this same number.
        if(isCollidingTheShadow && shadowSlider.value == collidedShadow.GetComponent<BringBackShadow>().maxNumForSlider)
        {
            shadowSlider.gameObject.SetActive(false);
            collidedShadow.GetComponent<BringBackShadow>().TurnOnShadow();
            // Untagging stops the object from matching either shadow tag on later entries, and
            // clearing the flag below stops this block from repeating while the slider still reads
            // its maximum.
            collidedShadow.tag = "Untagged";
            shadowsPainted++;
            isCollidingTheShadow = false;
            brushPart.ResetTrigger("StartBrushing");
            brushPart.SetTrigger("StopBrushing");
            GetComponent<AudioSource>().Stop();
            if(shadowTutorial)
            {
                shadowTutorial = false;
                canPaintShadows = true;
            }
        }
        // Paint counts as empty at exactly 0 and as available at 0.1 or more; between those values
        // the flag keeps its previous state.
        if(shadowPaintSlider.value == 0f)
        {
            isPaintEmpty = true;
        }
        if(shadowPaintSlider.value >= 0.1f)
        {
            isPaintEmpty = false;
        }
    }

    public void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.CompareTag("BringShadow") && canPaintShadows == true)
        {
            collidedShadow = coll.gameObject;
            shadowSlider.maxValue = collidedShadow.GetComponent<BringBackShadow>().maxNumForSlider;
            isCollidingTheShadow = true;
            shadowSlider.gameObject.SetActive(true);
        }
        if(coll.gameObject.CompareTag("BringShadowTutorial") && shadowTutorial == true)
        {
            collidedShadow = coll.gameObject;
            shadowSlider.maxValue = collidedShadow.GetComponent<BringBackShadow>().maxNumForSlider;
            isCollidingTheShadow = true;
            shadowSlider.gameObject.SetActive(true);
        }
        if(coll.gameObject.CompareTag("Npc"))
        {
            talkBubble.SetActive(true);
            collidedNpc = coll.gameObject;
            isCollidingNpc = true;
        }
        if(coll.gameObject.CompareTag("PaintBucket"))
        {
            collidedBucket = coll.gameObject;
            isCollidingBucket = true;
            talkBubble.SetActive(true);
        }
    }
    public void OnTriggerExit(Collider coll)
    {
        if(coll.gameObject.CompareTag("BringShadow") && canPaintShadows == true)
        {
            isCollidingTheShadow = false;
            shadowSlider.gameObject.SetActive(false);
        }
        if(coll.gameObject.CompareTag("BringShadowTutorial") && shadowTutorial == true)
        {
            isCollidingTheShadow = false;
            shadowSlider.gameObject.SetActive(false);
        }
        if(coll.gameObject.CompareTag("Npc"))
        {
            talkBubble.SetActive(false);
            isCollidingNpc = false;
        }
        if(coll.gameObject.CompareTag("PaintBucket"))
        {
            isCollidingBucket = false;
            talkBubble.SetActive(false);
        }
    }

    IEnumerator RefillDelay()
    {
        yield return new WaitForSeconds(60);
        bucketOnDelay = false;
    }
}
