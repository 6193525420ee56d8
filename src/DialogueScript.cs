/*
 * Advances a dialogue one panel per Return press: each panel object runs this while it is active,
 * shows its successor when there is one, then hides itself; the last panel closes the dialogue,
 * re-enables player movement and can unlock shadow painting.
 */
using UnityEngine;

public class DialogueScript : MonoBehaviour
{
    public bool isLastPanel;
    public bool isThereNextPanel;
    public bool unlocksShadowPaint;
    public GameObject shadowUnlockNpc;
    public GameObject nextPanel;
    public GameObject dialoguePanel;
    public TPMPlayerMove nuko;
    public GameObject shadowPaintSlider;
    public GameObject colliderToDisable;
    public bool hasColliderToDisable;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return))
        {
            if(isLastPanel)
            {
                dialoguePanel.SetActive(false);
                nuko.enabled = true;
                if(unlocksShadowPaint)
                {
                    shadowPaintSlider.SetActive(true);
                    // Flags the player's interaction trigger for the tutorial shadow; the retag
                    // below makes this NPC match the tag Nuko_Collision accepts while that flag is
                    // set.
                    nuko.transform.Find("InteractionColl").GetComponent<Nuko_Collision>().shadowTutorial = true;
                    shadowUnlockNpc.tag = "BringShadowTutorial";
                }
                if(hasColliderToDisable)
                {
                    colliderToDisable.SetActive(false);
                }
            }
            if(isThereNextPanel)
            {
                nextPanel.SetActive(true);
            }
            this.gameObject.SetActive(false);
        }
    }
}
