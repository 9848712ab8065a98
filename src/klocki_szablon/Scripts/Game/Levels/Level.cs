using UnityEngine;

/// <summary>
/// Simple script which defines a play-level in the game. A level usually affects the game-settings.
/// (i.e. fields for different levels have different sizes, different tasks, different fees)
/// </summary>
public class Level : MonoBehaviour
{
	[SerializeField(),Tooltip("The level gameobject which should be enabled after loading the scene.")]
	private GameObject levelGameObject;

	/// <summary>
	/// Registers this level with the loader once the loaded scene starts, so StartLevel has a level
	/// to activate.
	/// </summary>
	private void Start()
	{
		
		VR_GameSystem.Inst.levelLoader.CurrentLevel = this;
	}

	public void ActivateLevel()
	{
		levelGameObject.SetActive(true);
	}
}
