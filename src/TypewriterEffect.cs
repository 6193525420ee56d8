/*
 * Reveals fullText on the attached Text one character at a time, playing the sound at a random
 * pitch between 2 and 3 for each character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypewriterEffect : MonoBehaviour
{
    [TextArea(15, 20)] 
    public string fullText;
    private Text textComponent;
    public float typingSpeed = 0.05f; 
    public AudioSource soundObj;
    public AudioClip sound;

    void Start()
    {
        textComponent = GetComponent<Text>();
        StartCoroutine(TypeText());
        soundObj.clip = sound;
    }

    IEnumerator TypeText()
    {
        textComponent.text = ""; 
        foreach (char c in fullText)
        {
            textComponent.text += c;
            soundObj.pitch = Random.Range(2f, 3f);
            soundObj.PlayOneShot(sound);
            // Each character waits typingSpeed seconds, so 20 characters at 0.05 take about one
            // second.
            yield return new WaitForSeconds(typingSpeed);
        }
    }
}
