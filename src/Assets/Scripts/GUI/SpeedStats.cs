using UnityEngine;
using UnityEngine.UI;

public class SpeedStats : MonoBehaviour
{
    public Text text;
    public float scale;

    private VehicleMovement player;

    private void Start()
    {
        // Reads the current player as well as subscribing, because the event only reports later
        // changes.
        VR_GameSystem.Inst.Events.OnPlayerVehicleChange.AddListener(OnPlayerVehicleChange);
        if(VR_GameSystem.Inst.Player != null)
        {
            player = VR_GameSystem.Inst.Player.vehicleMovement;
        }
    }

    private void OnDestroy()
    {
        if(VR_GameSystem.Inst != null)
        {
            VR_GameSystem.Inst.Events.OnPlayerVehicleChange.RemoveListener(OnPlayerVehicleChange);
        }
    }

    private void OnPlayerVehicleChange(Vehicle pl)
    {
        if(pl != null)
        {
            player = pl.vehicleMovement;
        }
        else
        {
            player = null;
        }
    }

    private void Update()
    {
        if (player != null)
        {
            // Forward (z) speed times scale, truncated, with at least two digits. For example, 4.7
            // × 3.6 = 16.92 shows "16", and 1.8 shows "01".
            text.text = ((int)(player.Speed.z * scale)).ToString("00");
        }
    }
}
