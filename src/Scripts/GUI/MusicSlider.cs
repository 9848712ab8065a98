/*
 * Syncs a UI slider with the game's music volume in both directions.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicSlider : MonoBehaviour {
    public Animator sliderAnimator;
    public string parameterName;
    public Slider slider;
    bool ready;

    public void OnEnable() {
        slider.value = VR_GameSystem.Inst.Audio.MusicVolume;
        // ready is set only after the slider is seeded, so any UpdateFloat call that seeding
        // triggers is ignored.
        ready = true;
    }
    public void OnDisable() {
        ready = false;
    }

    public void UpdateFloat() {
        if (ready) {
            VR_GameSystem.Inst.Audio.MusicVolume = slider.value;
        }
    }
}
