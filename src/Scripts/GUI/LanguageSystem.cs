/*
 * Registry that gives each LanguageText a slot in a fixed array of 1024 entries and stores the
 * slot index as the text's ID. Slots 0 to firstFreeTextID minus 1 stay filled. Removal moves the
 * last registered text into the freed slot and gives it that ID. A removed text gets ID −1.
 */
using UnityEngine;

public class LanguageSystem : MonoBehaviour {
    public string[] availableLanguages;

    LanguageText[] texts = new LanguageText[1024];

    public int firstFreeTextID = 0;
    public int currentLanguage = 0;
    public void AddText(LanguageText text) {
        // Once all 1024 slots are taken, new texts are refused and keep ID −1.
        if(firstFreeTextID != texts.Length) {
            texts[firstFreeTextID] = text;
            text.ID = firstFreeTextID;
            firstFreeTextID++;
        } else {
            Debug.LogWarning("[LanguageSystem] : Exceeded available spaces for LanguageTexts! Edit the script to add more.");
        }
    }

    /// <summary>
    /// With texts 0, 1 and 2 registered, removing 0 moves text 2 into slot 0, renumbers it to 0,
    /// and leaves firstFreeTextID at 2.
    /// </summary>
    public void RemoveText(LanguageText text) {
        if (text.ID == -1) {
            Debug.LogWarning("[LanguageSystem] : Tried to remove a LanguageText of ID -1.");
            return;
        }
        if (texts[text.ID] != text) {
            Debug.LogWarning("[LanguageSystem] : The element of ID " + text.ID + " tried to delete itself, but there was a different element using this ID!");
            return;
        }

        firstFreeTextID--;
        if (firstFreeTextID > 0) {
            texts[text.ID] = texts[firstFreeTextID];
            texts[firstFreeTextID] = null;
            // When the removed text was itself the last one, the copy and the clear hit the same
            // slot and leave it null, so no renumbering is done.
            if (texts[text.ID] != null) {
                texts[text.ID].ID = text.ID;
            }
        } else {
            texts[text.ID] = null;
        }
        text.ID = -1;
    }
}
