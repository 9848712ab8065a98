/*
 * Keeps a text showing the player's cash, with dots between groups of three digits. It refreshes
 * on every cash change event and once on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleCashTextUpdater : MonoBehaviour
{
    VR_GameSystem gs;

    public Text cashText;


    int thousandsINT;
    int restINT;

    string rest = "000";
    string thousands = "0.";
    void OnEnable()
    {
        if (gs == null)
            gs = VR_GameSystem.Inst;
        gs.Events.OnCashChange.AddListener(OnCashChange);
        OnCashChange(gs.stats.Cash);
    }

    void OnDisable()
    {
        if (gs != null)
            gs.Events.OnCashChange.RemoveListener(OnCashChange);
    }

    void OnCashChange(int value)
    {
        if (value > 999)
        {
            // value / 1000 is integer division, so RoundToInt already receives a whole number.
            // Example: 1234567 gives thousands "1.234." and rest 567, shown as 1.234.567; 5007
            // gives "5." and "007".
            thousandsINT = Mathf.RoundToInt(value / 1000);
            thousands = thousandsINT.ToString("#,0", new System.Globalization.NumberFormatInfo { NumberGroupSeparator = "." }) + ".";
            restINT = value - (thousandsINT * 1000);
            if (restINT > 99)
            {
                rest = "" + restINT;
            }
            else if (restINT < 100 && restINT > 9)
            {
                rest = "0" + restINT;
            }
            else if (restINT < 10)
            {
                rest = "00" + restINT;
            }
        }
        else
        {
            // Values up to 999, negative ones included, are printed as they are.
            thousands = "";
            restINT = value;
            rest = "" + restINT;
        }
        cashText.text = thousands + rest;
    }
}
