using UnityEngine;
using UnityEngine.UI;

public class SlotTrasher : MonoBehaviour
{
    private string slotID;

    [SerializeField]
    private Animator animator;
    [SerializeField]
    private Text timeText;

    [SerializeField]
    private Button trashButton;

    public void OnEnable()
    {
        trashButton.interactable = true;
	}

    /// <summary>
    /// The flag is stored inverted: Trash(true) marks the slot as not saved. Cash, fuel and mission
    /// are reset under the same per-slot keys. Call SetID first.
    /// </summary>
    public void Trash(bool value)
            {
                PlayerPrefsX.SetBool("State" + slotID + "Saved", !value);
				PlayerPrefs.SetInt("Cash" + slotID, 0); //kasa
				PlayerPrefs.SetFloat("Fuel" + slotID, 100.0f); //paliwo
				PlayerPrefs.SetInt("Misja" + slotID, 0); //misja
	}

    public void SetID(string id)
    {
        slotID = id;
    }

    public void SetTime(string value)
    {
    }
}
