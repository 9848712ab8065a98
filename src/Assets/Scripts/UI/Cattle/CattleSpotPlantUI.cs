/*
 * Makes a plant button clickable only while the player is close to this spot, checked every 0.4
 * seconds from enable until disable. Pressing it plants cattle on the spot.
 */
using UnityEngine;
using UnityEngine.UI;

public class CattleSpotPlantUI : MonoBehaviour
{
    [HideInInspector]
	public CattleArea cattleArea;
    [HideInInspector]
	public CattleSpot cattleSpot;

    [SerializeField]
    private Button button;

    [Tooltip("Enable distance in meters to player vehicle to enable the button.")]
    [SerializeField]
    private float enableDistance = 5f;

    /// <summary>
    /// Needs an AudioSource on this object for the plant sound.
    /// </summary>
    public void PlantCattle()
    {
		cattleArea.PlantCattle (cattleSpot);
        GetComponent<AudioSource>().Play();
    }

    public void OnEnable()
    {
        InvokeRepeating ("CheckDistanceToPlayer", 0f, 0.4f);
    }

    void CheckDistanceToPlayer()
    {
        if (VR_GameSystem.Inst.Player == null) return;
        Vector3 vehiclePosition = VR_GameSystem.Inst.Player.transform.position;
        Vector3 position = transform.position;

        // Height is ignored. Example: the player 3 m off on x and 4 m off on z gives 5, which at
        // the default enableDistance of 5 disables the button.
        float distanceToTarget = new Vector2(position.x - vehiclePosition.x,position.z - vehiclePosition.z).magnitude;
        if (distanceToTarget >= enableDistance)
        {
            button.interactable = false;
        }
        else
        {
            button.interactable = true;
        }
    }

    public void OnDisable()
    {
        CancelInvoke();
    }
}
