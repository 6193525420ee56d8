using UnityEngine;

public class NpcScript : MonoBehaviour
{
    public GameObject dialoguePanel;
    public GameObject dialogueText;
    public TPMPlayerMove nuko;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Movement stays off until a DialogueScript marked isLastPanel turns nuko back on.
    /// </summary>
    public void StartDialogue()
    {
        dialoguePanel.SetActive(true);
        dialogueText.SetActive(true);
        nuko.enabled = false;
    }
}
