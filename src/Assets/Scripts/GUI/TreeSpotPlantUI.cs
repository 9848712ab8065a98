using UnityEngine;
using UnityEngine.UI;

public class TreeSpotPlantUI : MonoBehaviour
{
    [HideInInspector]
    public TreeArea treeArea;
    [HideInInspector]
    public TreeSpot treeSpot;

    [SerializeField]
    public Button button;

    [SerializeField]
    [Tooltip("Enable distance in meters to player vehicle to enable the button.")]
    float enableDistance = 5.0f;

    public void PlantTree()
    {
        treeArea.PlantTree(treeSpot);
        this.GetComponent<AudioSource>().Play();
    }

    public void OnEnable()
    {
        // Polls every 0.4 s instead of every frame. OnDisable cancels it.
        InvokeRepeating("CheckDistanceToPlayer", 0.0f, 0.4f);
    }

    private void CheckDistanceToPlayer()
    {
        // With no player vehicle, the button keeps its last state.
        if (VR_GameSystem.Inst.Player == null) return;
        //calculate distance
        Vector3 playerPos = VR_GameSystem.Inst.Player.transform.position;
        Vector3 treePos = transform.position;
        // Horizontal distance only; height is ignored. For example, dx 3 and dz 4 give 5, which
        // equals the default enableDistance and disables the button.
        float distance = new Vector2(treePos.x - playerPos.x, treePos.z - playerPos.z).magnitude;

        //enable or disable button based on distance
        if (distance >= enableDistance)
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
