/*
 * Loading screen with a progress slider. While enabled it listens to the level loader's finish
 * event and then reveals the start button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LoadingScreen : MonoBehaviour {
    public Slider progressSlider;
    public GameObject startLevelButton;

    VR_GameSystem gs;

    public void OnEnable() {
        if (gs == null) {
            gs = VR_GameSystem.Inst;
        }

        gs.levelLoader.OnLevelFinishLoad.AddListener(OnLevelFinishLoad);
        // Hiding the button on every activation means it appears only after the next finish event.
        startLevelButton.SetActive(false);
    }
    public void OnDisable() {
        if (gs != null) {
            gs.levelLoader.OnLevelFinishLoad.RemoveListener(OnLevelFinishLoad);
        }
    }

    public void UpdateProgress(float value) {
        progressSlider.value = value;
    }

    /// <summary>
    /// Toggling the whole object also adds or removes the finish listener through OnEnable and
    /// OnDisable.
    /// </summary>
    public void Show(bool value) {
        gameObject.SetActive(value);
    }

    public void OnLevelFinishLoad() {
        startLevelButton.SetActive(true);
    }
}
