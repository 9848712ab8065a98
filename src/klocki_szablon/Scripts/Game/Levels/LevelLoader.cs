using UnityEngine;
using UnityEngine.Events;


/// <summary>
/// A LevelLoader implementation which does a non-blocking operation of loading a level. This method can be used i.e.
/// when loading a level requires to wait before initializing the scene, because that may interfere with the execution
/// queue (loading level from main contents directly into level main instead of loading a menu).
/// </summary>
public class LevelLoader : MonoBehaviour
{

	/// <summary>
	/// Must be set through SetSceneToLoad before LoadLevel. It is passed straight to
	/// Application.LoadLevelAsync.
	/// </summary>
	string sceneToLoad;

	/// <summary>
	/// The loading level.
	/// </summary>
	bool loadingLevel = false;

	/// <summary>
	/// The level loaded.
	/// </summary>
	bool levelLoaded = false;

	/// <summary>
	/// The async.
	/// </summary>
	AsyncOperation async;


	/// <summary>
	/// If true the loader will show the level immediately after loading. Otherwise the StartLevel method has to be called.
	/// </summary>
	[Tooltip("If true the loader will show the level immediately after loading. Otherwise the StartLevel method has to be called.")]
	public bool startLoadedLevelAutomatically;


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

	/// <summary>
	/// The on level finish load.
	/// </summary>
	public UnityEvent OnLevelFinishLoad;

	/// <summary>
	/// Set by Level.Start in the loaded scene. StartLevel dereferences it, so it must be set by the
	/// time levelLoaded is true.
	/// </summary>
	Level currentLevel;

	/// <summary>
	/// Gets or sets the current level.
	/// </summary>
	/// <value>The current level.</value>
	public Level CurrentLevel
	{
		get
		{
			return currentLevel;
		}
		set
		{
			currentLevel = value;
		}
	}


	/// <summary>
	/// Ends the level. Invokes level end event and destroys the level gameobject.
	/// </summary>
	public void EndLevel()
	{
		// Without a current level, nothing happens and OnLevelEnd is not raised.
		if(currentLevel == null)
			return;

		OnLevelEnd.SafeInvoke();
		GameObject.Destroy(currentLevel.gameObject);
		currentLevel = null;

		// Cleared so a later StartLevel logs an error instead of activating a destroyed level.
		levelLoaded = false;
	}

	/// <summary>
	/// Sets the name of the scene to load.
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	public void SetSceneToLoad(string sceneName)
	{
		sceneToLoad = sceneName;
	}
		
	
	/// <summary>
	/// Loads the level asynchroniously.
	/// </summary>
	public void LoadLevel()
	{

		// Listeners run before the loading screen is shown and the async load begins.
		OnLevelLoad.SafeInvoke();

		LoadingScreen loadingScreen = VR_GameSystem.Inst.Gui.loadingScreen;
		loadingScreen.Show(true);
		async = Application.LoadLevelAsync(sceneToLoad);

		// Update polls async only while this flag is set.
		loadingLevel = true;

	}

	/// <summary>
	/// Activates the level gameobject and starts the level.
	/// </summary>
	public void StartLevel()
	{
		if(levelLoaded)
		{
			VR_GameSystem.Inst.Gui.loadingScreen.Show(false);

			VR_GameSystem.Inst.Gui.MenuGUI.SetActive(false);
			currentLevel.ActivateLevel();
			OnLevelStart.SafeInvoke();
			
		}
		else
			Debug.LogError("[LevelLoader] Tried to start the level when it was not loaded yet!",this);
	}

	
	void Update()
	{
		if(loadingLevel)
		{
			// While loading, async.progress feeds the loading bar every frame. On completion the
			// bar is set to full explicitly.
			if(!async.isDone)
				VR_GameSystem.Inst.Gui.loadingScreen.UpdateProgress(async.progress);
			else
			{
				VR_GameSystem.Inst.Gui.loadingScreen.UpdateProgress(1.0f);
				// The flags are flipped before OnLevelFinishLoad. Handlers that call StartLevel
				// then see the level as loaded, and this branch does not run again.
				levelLoaded = true;
				loadingLevel = false;
				OnLevelFinishLoad.SafeInvoke();
				if(startLoadedLevelAutomatically)
					StartLevel();
			}
		}
	}
}
