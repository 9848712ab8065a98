/*
 * Checks the main menu flow through the host: save slots that read and write their own numbered
 * PlayerPrefs keys, the options screen, choosing a farm and a mission, and loading, starting and
 * abandoning a level. Slot data is written straight into PlayerPrefs before Start, because the
 * HostTest constructor clears them. A second Start in the same test reads back what the first run
 * saved.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 3 (save slots), 4 (options), 5 (farm and mission choice) and 6 (level).
public class MenuTests : HostTest
{
	/// <summary>
	/// Path prefixes ending in a slash, so child names can be appended directly.
	/// </summary>
	const string Slots = "Canvas/MenuGUI/Slots/";
	const string Farms = "Canvas/MenuGUI/FarmSelection/";
	const string Window = "Canvas/MenuGUI/FarmWindow/";

	[Fact]
	public void SlotLoadsItsSavedStatsAndLevelEndSavesThemForTheNextRun()
	{
		// Slot 2's keys end in the slot number: cash, the mission index and a saved flag. The flag
		// makes that slot's button read Continue, while the empty slot 1 reads New game.
		PlayerPrefs.SetInt("Cash2", 1250);
		PlayerPrefs.SetInt("Misja2", 1);
		PlayerPrefsX.SetBool("State2Saved", true);
		Start();
		Assert.Equal("Continue", TextAt(Slots + "Slot2/Text"));
		Assert.Equal("New game", TextAt(Slots + "Slot1/Text"));

		Run("click " + Slots + "Slot2");
		Assert.Equal("2", VR_GameSystem.Inst.currentSlot);
		Assert.Equal(1250, VR_GameSystem.Inst.stats.Cash);
		Assert.Equal(1, VR_GameSystem.Inst.stats.misjaStart);
		// The cash of 1250 is shown with a dot as the thousands separator, as 1.250, both in the
		// value text and in the labelled text.
		Assert.Equal("1.250", TextAt("Canvas/MenuGUI/CashValue"));
		Assert.Equal("Cash: 1.250$", TextAt("Canvas/MenuGUI/Cash"));

		// Cash is changed in memory, then the level is played and abandoned; abandoning writes the
		// new cash to Cash2, which the restarted run shows as 3.007.
		VR_GameSystem.Inst.stats.Cash = 3007;
		Run("click " + Farms + "Play", "click " + Window + "Play", "wait 0.2", "click Canvas/LoadingScreen/Start",
			"click Canvas/GameGUI/AbandonPanel/Abandon");
		Assert.Equal(3007, PlayerPrefs.GetInt("Cash2"));

		Start();
		Run("click " + Slots + "Slot2");
		Assert.Equal("3.007", TextAt("Canvas/MenuGUI/CashValue"));
		Assert.Empty(Problems());
	}

	[Fact]
	public void TrashResetsTheSlot()
	{
		PlayerPrefs.SetInt("Cash3", 500);
		PlayerPrefs.SetInt("Misja3", 2);
		PlayerPrefsX.SetBool("State3Saved", true);
		Start();

		// Trash sets the slot's keys to zero, resets its label and hides its own button, and the
		// slot then loads with no cash.
		Run("click " + Slots + "Slot3/Trash");

		Assert.Equal(0, PlayerPrefs.GetInt("Cash3"));
		Assert.Equal(0, PlayerPrefs.GetInt("Misja3"));
		Assert.Equal("New game", TextAt(Slots + "Slot3/Text"));
		Assert.False(Active(Slots + "Slot3/Trash"));
		Run("click " + Slots + "Slot3");
		Assert.Equal(0, VR_GameSystem.Inst.stats.Cash);
	}

	[Fact]
	public void OptionsSetQualityAndVolumesForTheNextRunAndTurnTheAudioOff()
	{
		Start();
		// Quality 1 is applied at once to the game state, to Unity's quality level and to the
		// QualityLevel key, and the two volumes go to the audio system.
		Run("click " + Slots + "OptionsButton", "set Canvas/MenuGUI/Options/Quality 1",
			"set Canvas/MenuGUI/Options/Sound 0.4", "set Canvas/MenuGUI/Options/Music 0.25");

		Assert.Equal(1, VR_GameSystem.Inst.qualityLevel);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(1, PlayerPrefs.GetInt("QualityLevel"));
		Assert.Equal(0.4f, VR_GameSystem.Inst.Audio.SoundVolume);
		Assert.Equal(0.25f, VR_GameSystem.Inst.Audio.musicSource.volume);

		Start();
		// After the restart, the option sliders read back the stored values.
		Run("click " + Slots + "OptionsButton");
		Assert.Equal(0.4f, Find<Slider>("Canvas/MenuGUI/Options/Sound").value);
		Assert.Equal(0.25f, Find<Slider>("Canvas/MenuGUI/Options/Music").value);
		Assert.Equal(1, Find<Slider>("Canvas/MenuGUI/Options/Quality").value);

		// While audio is off, playing this host-built clip prints no sound line; once audio is
		// back on, it does.
		AudioClip clip = FarmGame.Host.Build.Clip("Test");
		Run("click Canvas/MenuGUI/Options/AudioOff");
		log.Clear();
		VR_GameSystem.Inst.Audio.Play(clip);
		Assert.DoesNotContain("[sound] Test", log);
		Run("click Canvas/MenuGUI/Options/AudioOn");
		VR_GameSystem.Inst.Audio.Play(clip);
		Assert.Contains("[sound] Test", log);
	}

	[Fact]
	public void FarmChoiceShowsTheFarmAndItsMissions()
	{
		Start();
		// Two Next clicks reach a farm marked unavailable, so its Play button is hidden; two
		// Previous clicks return to the first farm.
		Run("click " + Slots + "Slot1", "click " + Farms + "Next", "click " + Farms + "Next");
		Assert.Equal("02 Sunny Hills", TextAt(Farms + "FarmName"));
		Assert.True(Active(Farms + "Unavailable"));
		Assert.False(Active(Farms + "Play"));

		Run("click " + Farms + "Previous", "click " + Farms + "Previous", "click " + Farms + "Play");
		Assert.False(Active("Canvas/MenuGUI/FarmSelection"));
		Assert.Equal("Green Valley", TextAt(Window + "NavBar"));
		Assert.Equal("First harvest", TextAt(Window + "MissionTitle"));
		Assert.Equal("Work your first field and sell what it gives.", TextAt(Window + "MissionDescription"));
		Assert.Equal("Mission 1 / 3", TextAt(Window + "MissionProgress"));

		// Three NextMission clicks stop at mission 3 of 3, so the choice is clamped at the last
		// mission, index 2; PreviousMission steps back to index 1.
		Run("click " + Window + "NextMission", "click " + Window + "NextMission", "click " + Window + "NextMission");
		Assert.Equal("Mission 3 / 3", TextAt(Window + "MissionProgress"));
		Assert.Equal("03", TextAt(Window + "MissionNumber"));
		Assert.Equal(2, VR_GameSystem.Inst.stats.misjaStart);
		Run("click " + Window + "PreviousMission");
		Assert.Equal("The orchard", TextAt(Window + "MissionTitle"));
		Assert.Equal(1, VR_GameSystem.Inst.stats.misjaStart);
	}

	[Fact]
	public void LevelLoadsStartsAndIsAbandoned()
	{
		Start();
		Run("click " + Slots + "Slot1", "click " + Farms + "Play", "click " + Window + "Play");
		// Just after Play the loading bar is partway and Start is hidden; after 0.2 s the bar is
		// full and Start appears.
		Assert.True(Active("Canvas/LoadingScreen"));
		Assert.False(Active("Canvas/LoadingScreen/Start"));
		float progress = Find<Slider>("Canvas/LoadingScreen/Progress").value;
		Assert.InRange(progress, 0.01f, 0.99f);

		Run("wait 0.2");
		Assert.Equal(1f, Find<Slider>("Canvas/LoadingScreen/Progress").value);
		Assert.True(Active("Canvas/LoadingScreen/Start"));

		// Start swaps the menu and loading screen for the level and the game GUI and begins the
		// first mission.
		Run("click Canvas/LoadingScreen/Start");
		Assert.True(Active("Farm01/Level"));
		Assert.False(Active("Canvas/MenuGUI"));
		Assert.False(Active("Canvas/LoadingScreen"));
		Assert.True(Active("Canvas/GameGUI"));
		Assert.True(VR_GameSystem.Inst.missions.CurrentMission.InProgress);
		Assert.Equal("FirstHarvest", VR_GameSystem.Inst.missions.CurrentMission.missionTitle);

		// Abandon destroys the farm root, returns to the slots and stops the mission.
		Run("click Canvas/GameGUI/AbandonPanel/Abandon");
		Assert.Null(GameObject.Find("Farm01"));
		Assert.True(Active("Canvas/MenuGUI/Slots"));
		Assert.False(Active("Canvas/GameGUI"));
		Assert.False(VR_GameSystem.Inst.missions.CurrentMission.InProgress);
	}
}
