using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows either the speed controls or the precision controls, and keeps the player vehicle's
/// precise mode matching the choice stored in precisionModeEnabled.
/// </summary>
public class PrecisionPanel : MonoBehaviour
{
    public GameObject speedEffect;
    public GameObject speedButton;
    public GameObject precisionEffect;
    public GameObject precisionButton;

    private VR_GameSystem gs;

    private bool precisionModeEnabled;
    public void OnEnable()
    {
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }
        // Re-applies the stored mode whenever the player changes vehicle, so a newly driven
        // vehicle takes on the panel's current choice.
        gs.Events.OnPlayerVehicleChange.AddListener(OnPlayerVehicleChange);
    }

    public void OnDisable()
    {
        if (gs != null)
        {
            gs.Events.OnPlayerVehicleChange.RemoveListener(OnPlayerVehicleChange);
        }
    }

    private void OnPlayerVehicleChange(Vehicle v)
    {
        if(v != null && v.vehicleMovement != null)
        {
            v.vehicleMovement.SetPreciseMode(precisionModeEnabled);
        }
    }

    public void Start()
    {
        // Starts in speed mode: speed objects shown, precision objects hidden, flag false.
        SetActiveObjects(false);
    }

    private void SetActiveObjects(bool value)
    {

        precisionModeEnabled = value;

        if(speedEffect == null)
        {
            Debug.LogWarning("[PrecisionPanel] : Missing Speed Effect object!");
        }
        else
        {
            speedEffect.SetActive(!value);
        }

        if(speedButton == null)
        {
            Debug.LogWarning("[PrecisionPanel] : Missing Speed Button object!");
        }
        else
        {
            speedButton.SetActive(!value);
        }

        if(precisionEffect == null)
        {
            Debug.LogWarning("[PrecisionPanel] : Missing Precision Effect object!");
        }
        else
        {
            precisionEffect.SetActive(value);
        }

        if(precisionButton == null)
        {
            Debug.LogWarning("[PrecisionPanel] : Missing Precision Button object!");
        }
        else
        {
            precisionButton.SetActive(value);
        }

    }

    public void SetPrecision(bool value)
    {
        Vehicle player = VR_GameSystem.Inst.Player;
        if(player != null)
        {
            // The panel and the stored flag change only when a player vehicle exists. Otherwise
            // only the warning is logged.
            SetActiveObjects(value);
            VR_GameSystem.Inst.Player.vehicleMovement.SetPreciseMode(value);
        }
        else
        {
            Debug.LogWarning("[PrecisionPanel]: Tried to set precision mode when the player vehicle in GameSystem is null!");
        }
    }
}
