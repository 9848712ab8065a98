/*
 * Shows the fuel of the player's current vehicle as a whole number, refreshed every frame. The
 * vehicle starts as the player's own vehicle in Start and is then replaced through the
 * player-vehicle-change event. A null vehicle clears the display source, and the text keeps its
 * last value.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelStats : MonoBehaviour {
    public Text text;
    VehicleMovement player;

    // Start is called before the first frame update
    void Start() {
        VR_GameSystem.Inst.Events.OnPlayerVehicleChange.AddListener(OnPlayerVehicleChange);

        if (VR_GameSystem.Inst.Player != null) {
            player = VR_GameSystem.Inst.Player.vehicleMovement;
        }
    }

    void OnDestroy() {

        // During shutdown the game system may already be gone, so the listener is removed only if
        // it still exists.
        if (VR_GameSystem.Inst != null) {
            VR_GameSystem.Inst.Events.OnPlayerVehicleChange.RemoveListener(OnPlayerVehicleChange);
        }
    }

    void OnPlayerVehicleChange(Vehicle pl) {
        if (pl != null) {
            player = pl.vehicleMovement;
        } else {
            player = null;
        }
    }

    private void Update() {
        if (player != null) {
            // The cast truncates and "00" pads, so 7.9 shows as "07"; 123 shows as "123".
            text.text = ((int)player.Fuel).ToString("00");
        }
    }
}
