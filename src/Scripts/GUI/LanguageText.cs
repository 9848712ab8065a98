/*
 * Puts one localized string into a UI Text, choosing the entry of texts indexed by the
 * LanguageSystem's currentLanguage. It runs in edit mode as well. Awake registers it with the game
 * system's LanguageSystem, and OnDestroy unregisters it.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LanguageText : MonoBehaviour
{
    public Text target;
    public string[] texts;

    LanguageSystem languageSystem;
    [HideInInspector]
    public int ID = -1;

    private void Awake()
    {
        if (languageSystem == null)
        {
            languageSystem = VR_GameSystem.Inst.language;
            if (languageSystem == null)
            {
                Debug.LogWarning("[LanguageText] : Missing LanguageSystem reference in the GameSystem object! Disabling.");
                enabled = false;
                return;
            }
            languageSystem.AddText(this);
        }
    }

    private void OnEnable()
    {
        if (target!=null)
        {
            // The language is read only on enable, so a later change to currentLanguage shows only
            // after the object is re-enabled. texts needs an entry for every language index.
            target.text = texts[languageSystem.currentLanguage];
        }
    }

    private void OnDestroy()
    {
        if (languageSystem != null)
        {
            languageSystem.RemoveText(this);
        }
    }


}
