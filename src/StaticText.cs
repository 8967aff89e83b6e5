using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script is attached to all text UI elements that require localisation.
/// It sets the text to the localised string for its key.
/// </summary>
public class StaticText : MonoBehaviour
{

    public StaticTextKey staticTextKey;

    /// <summary>
    /// On the first activation both Start and OnEnable run, so the text is set twice.
    /// </summary>
    void Start()
    {
        StartCoroutine(SetText());
    }

    private void OnEnable()
    {
        StartCoroutine(SetText());

    }

    IEnumerator SetText()
    {
        // Waits two frames before looking up the string, then sets the text.
        yield return null;
        yield return null;
        GetComponent<Text>().text = LocalizationManager.instance.GetString(staticTextKey);
    }
}
