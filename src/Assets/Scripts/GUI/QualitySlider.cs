using UnityEngine;
using UnityEngine.UI;

public class QualitySlider : MonoBehaviour
{
    public Animator sliderAnimator;
    public string parameterName;
    public Slider slider;

    private bool ready = false;

    public void OnEnable()
    {
        // The slider is set before ready becomes true, so any change callback this fires does not
        // write the level back.
        slider.value = (int)VR_GameSystem.Inst.qualityLevel;
        ready = true;
    }

    public void OnDisable()
    {
        ready = false;
    }

    public void OnValueChange(float value)
    {
        if (ready == true)
        {
            VR_GameSystem.Inst.qualityLevel = (int)value;
        }
    }
}
