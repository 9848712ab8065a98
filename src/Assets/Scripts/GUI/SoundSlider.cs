using UnityEngine;
using UnityEngine.UI;

public class SoundSlider : MonoBehaviour
{
    public Animator sliderAnimator;
    public string parameterName;
    public Slider slider;

    private bool ready = false;

    public void OnEnable()
    {
        // ready is set after the initial assignment, so any UpdateFloat call that assignment
        // triggers leaves the volume untouched.
        slider.value = VR_GameSystem.Inst.Audio.SoundVolume;
        ready = true;
    }

    public void OnDisable()
    {
        ready = false;
    }

    public void UpdateFloat()
    {
        if (ready == true)
        {
            VR_GameSystem.Inst.Audio.SoundVolume = slider.value;
        }
    }
}
