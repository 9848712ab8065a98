using UnityEngine;

public class Language : MonoBehaviour {
    // The column of CSVReader.grid that holds the chosen language.
    public int languageCode;

    // The line of each mission's title, by Mission.numerMisji: its description is on the next line
    // and its objective i on the line title + 1 + i.
    public int[] wierszeTytulowMisji;
}
