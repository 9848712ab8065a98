/*
 * Detail window for the farm picked in the selection menu. SetFarm must run before the window is
 * enabled, because OnEnable loads the farm from farmID. It then fills the image and localized
 * labels, sets the minimap sprite and the scene to load, and shows the mission index stored in
 * PlayerStats.misjaStart on the "GameSystem" object. PreviousMission and NextMission step through
 * missions and write the new index back to misjaStart. LoadMission publishes the shown mission as
 * current. SaveMission advances the stored index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FarmWindow : MonoBehaviour {
    public Mission mission;

    MissionFarm farm;
    public int farmID;

    public Text missionNumberText;
    public Text missionDescription;
    public Text missionTitle;
    public Text missionProgressText;
    public Slider missionProgressBar;

    [SerializeField]
    Image farmWidescreenImage;

    [SerializeField]
    private Text navBarText;

    public GameObject languageSystem;
    /// <summary>
    /// Maps a mission's numerMisji to the grid entry holding its title; the description sits at the
    /// following entry.
    /// </summary>
    public int[] wierszeTytulowMisji;
    public GameObject playButton;
    public GameObject playButtonLoading;
    public GameObject playVehicle;
    public GameObject opcje;
    public GameObject dzwiek;
    public GameObject muzyka;
    public GameObject jakoscGrafiki;
    public GameObject niska;
    public GameObject srednia;
    public GameObject wysoka;
    public GameObject brakOpcji;
    public int missionID;

    public GameObject background;


    public void OnEnable()
    {
        background.SetActive(true);
        farm = VR_GameSystem.Inst.missions.GetFarm(farmID);
        farmWidescreenImage.sprite = farm.farmWideImage;
        string farmName = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, farmID + 25];
        // Drops the first three characters of the localized name before showing it; a name shorter
        // than that makes Remove throw.
        farmName = farmName.Remove(0, 3);
        navBarText.text = farmName;
        // These labels all use the same lookup, with the language code and a fixed entry per
        // label.
        playButton.GetComponent<Text>().text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 1];
        playButtonLoading.GetComponent<Text>().text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 1];
        playVehicle.GetComponent<Text>().text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 1];
        opcje.GetComponent<Text>().text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 3];
        dzwiek.GetComponent<Text>().text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 5];
        muzyka.GetComponent<Text>().text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 6];
        jakoscGrafiki.GetComponent<Text>().text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 7];
        niska.GetComponent<Text>().text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 9];
        srednia.GetComponent<Text>().text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 10];
        wysoka.GetComponent<Text>().text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 11];
        brakOpcji.GetComponent<Text>().text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 8];



        VR_GameSystem.Inst.Gui.minimap.minimapImage.sprite = farm.farmMinimapImage;
        VR_GameSystem.Inst.levelLoader.SetSceneToLoad(farm.sceneName);

        // GameObject.Find needs an active object named exactly "GameSystem" carrying PlayerStats.
        missionID = GameObject.Find("GameSystem").GetComponent<PlayerStats>().misjaStart;
        SetMission(missionID);
    }

    public void SetMission(int id)
    {
        SetMission(farm.GetMission(id));
    }
    /// <summary>
    /// Mission numbers start at 1, and the id passed to SetMission(int) is the number minus one.
    /// From mission 3 this passes 1 (mission 2), and NextMission passes 3 (mission 4).
    /// </summary>
    public void PreviousMission()
    {
        // Stops at mission 1, so there is nothing to step back to.
        if (mission.number > 1)
        {
            SetMission(mission.number - 2);
            // Reads the number of the newly shown mission, so after moving to mission 2 the stored
            // index becomes 1.
            missionID = mission.number - 1;
            GameObject.Find("GameSystem").GetComponent<PlayerStats>().misjaStart = missionID;
        }
            
    }
    public void NextMission()
    {
        // Stops once the shown number equals the mission count, which is the last mission.
        if (mission.number < farm.missions.Length)
        {
            SetMission(mission.number);
            missionID = mission.number - 1;
            GameObject.Find("GameSystem").GetComponent<PlayerStats>().misjaStart = missionID;
        }
          
    }
    public void SetMission(Mission mis)
    {
        mission = mis;
        // The "00" format pads single digits, so mission 3 shows as "03".
        missionNumberText.text = mission.number.ToString("00");

        // numerMisji is used as a 1-based index into wierszeTytulowMisji. If its first entry is
        // 40, mission 1 takes its title from entry 40 and its description from entry 41.
        missionDescription.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, wierszeTytulowMisji[mission.numerMisji-1] +1];
        missionTitle.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, wierszeTytulowMisji[mission.numerMisji - 1]];

        string wynik = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 122];
        // Strips the literal "1/15" from the localized label, so the real count appended below
        // replaces it.
        wynik = wynik.Replace("1/15", string.Empty);


        missionProgressText.text = wynik + mission.number + " / " + farm.missions.Length ;
        // The float cast avoids integer division: mission 3 of 12 gives 0.25 instead of 0.
        missionProgressBar.value = (float)mission.number / farm.missions.Length;

    }
    public void SetFarm(int id)
    {
        farmID = id;
    }

    public void LoadMission()
    {
        VR_GameSystem.Inst.missions.CurrentMission = mission;
    }

    /// <summary>
    /// Only advances the stored start index; the mission on screen stays the same.
    /// </summary>
    public void SaveMission()
    {
        GameObject.Find("GameSystem").GetComponent<PlayerStats>().misjaStart++;
        missionID = GameObject.Find("GameSystem").GetComponent<PlayerStats>().misjaStart;
    }
}
