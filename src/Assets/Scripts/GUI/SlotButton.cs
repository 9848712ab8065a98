using UnityEngine;
using UnityEngine.UI;

public class SlotButton : MonoBehaviour
{

    public string slotID;
    public Text text;
    public GameObject trashButton;
    public GameObject languageSystem;

    private bool isUsed;
    public void OnEnable()
    {
        // The key "State" + slotID + "Saved" is also written by SlotTrasher, so both must build it
        // the same way.
        isUsed = PlayerPrefsX.GetBool("State" + slotID + "Saved", false);
        UpdateButton();
    }

    public void UpdateButton()
    {
        if (isUsed == true)
        {
            // Entry 21 of the language grid is the text for a used slot. Entry 18, below, is the
            // text for an empty slot.
            text.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 21];
            trashButton.SetActive(true);
        }
        else
        {
            text.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 18];
            trashButton.SetActive(false);
        }
    }

    public void SetUsed(bool value)
    {
        // PlayerPrefs are written only when the state actually changes.
        if (isUsed != value)
        {
            isUsed = value;
            PlayerPrefsX.SetBool("State" + slotID + "Saved", value);
            UpdateButton();
        }
    }
	
	public void WczytajZapis()
	{
		// The current slot is set before LoadStats is called.
		GameObject.Find("GameSystem").GetComponent<PlayerStats>().UstawCurrentSlot(slotID);
		GameObject.Find("GameSystem").GetComponent<PlayerStats>().LoadStats();
	}
}
