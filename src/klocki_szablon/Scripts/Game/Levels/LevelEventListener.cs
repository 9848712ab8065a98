using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A helper constructor which serves as a gateway between LevelLoader DragAndDrop-like events.
/// </summary>
public class LevelEventListener : MonoBehaviour
{

	/// <summary>
	/// The three events below share their names with the LevelLoader events.
	/// </summary>
	private LevelLoader loader;

	/// <summary>
	/// The on level start.
	/// </summary>
	public UnityEvent OnLevelStart;

	/// <summary>
	/// The on level end.
	/// </summary>
	public UnityEvent OnLevelEnd;

	/// <summary>
	/// The on level load.
	/// </summary>
	public UnityEvent OnLevelLoad;
}
