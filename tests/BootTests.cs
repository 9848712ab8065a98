/*
 * Boots the game with the inherited Start and checks what boot leaves behind: slot "0", the saved
 * QualityLevel preference applied to both VR_GameSystem and QualitySettings, the main camera
 * reference, and menu texts taken from the language file.
 */
using UnityEngine;
using Xunit;

// Jobs 1 (boot) and 2 (localisation).
public class BootTests : HostTest
{
	[Fact]
	public void BootsWithSlotZeroAndTheSavedQuality()
	{
		PlayerPrefs.SetInt("QualityLevel", 1);

		Start();

		Assert.Empty(Problems());
		Assert.Equal("0", VR_GameSystem.Inst.currentSlot);
		Assert.Equal(1, VR_GameSystem.Inst.qualityLevel);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Same(Find<Camera>("Main Camera"), VR_GameSystem.Inst.MainCamera);
	}

	[Fact]
	public void MenuShowsTheTextsOfTheLanguageFile()
	{
		Start();

		string menu = Show("Canvas/MenuGUI");
		Assert.Equal("New game", Find<UnityEngine.UI.Text>("Canvas/MenuGUI/Slots/Slot1/Text").text);
		Assert.Contains("Text text=\"New game\"", menu);
		Assert.Contains("Cash text=\"Cash: 0$\"", menu);
		Assert.Contains("Title text=\"Farm Game\"", menu);
		Assert.Contains("Header text=\"Choose a game\"", menu);
	}
}
