using System.Collections.Generic;
using System.Linq;
using FarmGame.Host;
using UnityEngine;

// Runs the host in-process, as `dotnet run --project example` does, and keeps what it prints.
public abstract class HostTest
{
	protected readonly List<string> log = new List<string>();
	protected readonly Host host = new Host();

	protected HostTest()
	{
		// Set anew per test, so each log gathers only that test's output.
		StandInHost.Print = log.Add;
		// The world is static and shared, so each test starts with no saved prefs.
		PlayerPrefs.DeleteAll();
	}

	protected void Start()
	{
		host.Start();
	}

	/// <summary>Starts the host and plays slot 1's first mission up to the running level.</summary>
	protected void StartLevel()
	{
		Start();
		PlayLevel();
	}

	protected void PlayLevel()
	{
		// Start on the loading screen only shows after the 0.2 s wait.
		Run("click Canvas/MenuGUI/Slots/Slot1", "click Canvas/MenuGUI/FarmSelection/Play", "click Canvas/MenuGUI/FarmWindow/Play",
			"wait 0.2", "click Canvas/LoadingScreen/Start");
	}

	/// <summary>Starts the level with a freshly chosen tractor, ready to drive.</summary>
	protected void StartDriving()
	{
		StartLevel();
		Run("click Canvas/GameGUI/VehicleSelection/Tractor", "click Canvas/GameGUI/VehicleSelection/Start");
	}

	protected const string Tractor = "Farm01/Level/Tractor(Clone)";

	/// <summary>Hitches a level vehicle to the tractor, as the hook trigger and the attach button do.</summary>
	protected ObjectCarrier Hitch(string vehicle)
	{
		Run("enter " + Tractor + "/Hook Farm01/Level/" + vehicle + "/Hook", "click Canvas/GameGUI/VehiclePanel/AttachmentPanel/AttachmentGUI/Attach");
		return Find<ObjectCarrier>("Farm01/Level/" + vehicle);
	}

	/// <summary>Puts new items of the game's item list onto a carrier.</summary>
	protected void Load(ObjectCarrier carrier, DynamicObject.DynamicObjectType type, int count)
	{
		// First throws when the item list lacks the type.
		DynamicObject prefab = VR_GameSystem.Inst.GC.itemContents.gameItems.First(i => i.itemPrefab.type == type).itemPrefab;
		// QuickLoad takes each copy's ofp rather than the object itself.
		for (int i = 0; i < count; i++) carrier.QuickLoad(((DynamicObject)Object.Instantiate(prefab)).ofp);
	}

	protected void Run(params string[] commands)
	{
		foreach (string c in commands) host.Execute(c);
	}

	/// <summary>What `show PATH` prints.</summary>
	protected string Show(string path)
	{
		// Cleared first, so the returned text is only the dump.
		log.Clear();
		host.Execute("show " + path);
		return string.Join("\n", log);
	}

	protected bool Active(string path) { return Host.FindObject(path).activeInHierarchy; }

	protected string TextAt(string path) { return Find<UnityEngine.UI.Text>(path).text; }

	protected T Find<T>(string path) where T : Component
	{
		return Host.FindObject(path).GetComponent<T>();
	}

	protected IEnumerable<string> Problems()
	{
		// Host messages and GUI warnings count as problems alongside errors.
		return log.Where(l => l.StartsWith("[Error]") || l.StartsWith("[host]") || l.StartsWith("[Warning] [GUISystem]"));
	}
}
