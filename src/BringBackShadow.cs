/*
 * Restores a painted object's shadow: TurnOnShadow switches shadow casting on for the main
 * renderer and, when hasMultipleMeshes is set, for every renderer in meshes, then can open a
 * dialogue and disable the player's movement script.
 */
using UnityEngine;

public class BringBackShadow : MonoBehaviour
{
    public Renderer myMesh;
    public bool opensDialogue;
    public TPMPlayerMove nuko;
    public GameObject dialoguePanel;
    public GameObject dialogueText;
    /// <summary>
    /// Target value the player's paint-progress slider must reach before TurnOnShadow is called.
    /// </summary>
    public float maxNumForSlider = 10f;
    public bool hasMultipleMeshes;
    public Renderer[] meshes;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TurnOnShadow()
        {
            myMesh.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            if (hasMultipleMeshes)
            {
                foreach(Renderer m in meshes)
                {
                    m.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                }
            }
            if (opensDialogue)
            {
                dialoguePanel.SetActive(true);
                dialogueText.SetActive(true);
                nuko.enabled = false;
            }
        }
}
