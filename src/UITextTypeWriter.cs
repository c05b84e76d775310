using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a text into the Text on its GameObject, one character at a time.
/// </summary>
public class UITextTypeWriter : MonoBehaviour
{
    public float delay = 0.05f;

    /// <summary>
    /// A new call starts over with the new text.
    /// </summary>
    public void StartTyping(string text)
    {
        StopAllCoroutines();
        StartCoroutine(TypeText(text));
    }

    IEnumerator TypeText(string text)
    {
        Text label = GetComponent<Text>();
        label.text = "";
        foreach (char letter in text)
        {
            label.text += letter;
            yield return new WaitForSeconds(delay);
        }
    }
}
