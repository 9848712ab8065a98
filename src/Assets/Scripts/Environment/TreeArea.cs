/*
 * Groups the TreeSpot children of its object into a planting area and registers with the scene's
 * TreeContents while enabled. It averages the stats of its planted trees into area-wide values.
 * Trigger enter and exit track whether the player is inside; entering creates status UI for every
 * planted tree, and trees planted while the player is inside get one when they are planted. Global
 * object load and unload events and vehicle attach and detach events show or hide a planting UI on
 * the empty spots, depending on whether the vehicle's carrier holds seedlings. PlantTree uses up a
 * seedling from the attached vehicle, while ForcePlantTree plants without that check.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using VR.Events;


public class TreeArea : MonoBehaviour
{

    /// <summary>
    /// Taken from gs.GC in OnEnable and used for planting sound, particles and registration.
    /// </summary>
    private TreeContents treeContents;

    [HideInInspector]
    public TreeSpot[] treeSpots;

    private VR_GameSystem gs;

    [SerializeField]
    private TreeSpotPlantUI plantUIPrefab;

    [SerializeField]
    private GameTree gameTreePrefab;



    public TreeAreaEvent OnPlayerEnterTreeArea;
    public TreeAreaEvent OnPlayerLeaveTreeArea;

    public GameTreeEvent OnGameTreePlant;




    private bool playerInArea = false;
    public bool PlayerInArea { get { return playerInArea; } }


    /// <summary>
    /// Refetched on every gizmo draw, so colliders added in the editor show up at once.
    /// </summary>
    private BoxCollider[] gizmoColliders;


    public int TreeAmountLimit { get { return treeSpots.Length; } }
    /// <summary>
    /// Counts occupied spots by walking the whole array each time it is read.
    /// </summary>
    public int TreeAmount
    {
        get
        {
            int c = 0;
            for (int i = 0; i < TreeAmountLimit; i++)
            {
                if (treeSpots[i].Tree != null)
                {
                    c++;
                }
            }
            return c;
        }
    }


    /// <summary>
    /// Averages only over planted trees, so empty spots do not pull the value down. Example: trees
    /// at 1.0 and 0.5 in a five-spot area give 0.75. With no trees it returns 0 instead of dividing
    /// by zero.
    /// </summary>
    public float areaFertilization
    {
        get
        {
            float rate = 0f;
            for (int i = 0; i < treeSpots.Length; i++)
            {
                if (treeSpots[i].Tree != null)
                {
                    rate += treeSpots[i].Tree.FertilizationAmount;
                }
            }
            return TreeAmount == 0 ? 0f : rate / TreeAmount;
        }
    }
    public float areaWater
    {
        get
        {
            float rate = 0f;
            for (int i = 0; i < treeSpots.Length; i++)
            {
                if (treeSpots[i].Tree != null)
                {
                    rate += treeSpots[i].Tree.WaterAmount;
                }
            }
            return TreeAmount == 0 ? 0f : rate / TreeAmount;
        }
    }
    public float areaBugs
    {
        get
        {
            float rate = 0;
            for (int i = 0; i < treeSpots.Length; i++)
            {
                if (treeSpots[i].Tree != null)
                {
                    rate += treeSpots[i].Tree.BugsAmount;
                }
            }
            return TreeAmount == 0 ? 0f : rate / TreeAmount;
        }
    }


    /// <summary>
    /// Divides total whole fruits by total capacity instead of averaging per tree, so trees with
    /// larger capacity weigh more. Example: 3 of 10 and 1 of 2 give 4 / 12 ≈ 0.33, not 0.4.
    /// </summary>
    public float areaFruits
    {
        get
        {
            float rate = 0;
            float maxRate = 0;
            for (int i = 0; i < treeSpots.Length; i++)
            {
                if (treeSpots[i].Tree != null)
                {
                    rate += treeSpots[i].Tree.FruitAmount;
                    maxRate += treeSpots[i].Tree.MaxFruitAmount;
                }
            }
            return maxRate == 0 ? 0f : rate / maxRate;
        }
    }


    private void LoadArea()
    {

    }
    private void SaveArea()
    {

    }


    public void OnEnable()
    {
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
        }
        // gs must be resolved first because both the contents object and the event hub come from
        // it. Registering lets TreeContents.GetTreeAreaContainingPlayer find this area.
        treeContents = gs.GC.treeContents;
        treeContents.AddArea(this);

        OnPlayerEnterTreeArea.AddListener(gs.Events.OnPlayerEnterTreeArea.Invoke);
        OnPlayerLeaveTreeArea.AddListener(gs.Events.OnPlayerLeaveTreeArea.Invoke);
        OnGameTreePlant.AddListener(gs.Events.OnGameTreePlant.Invoke);
        // OnGameTreePlant has two listeners: the global relay and OnTreePlantE, which creates
        // status UI. TreeSpot's Tree setter raises this event.
        OnGameTreePlant.AddListener(OnTreePlantE);
        gs.Events.OnObjectLoad.AddListener(OnObjectLoad);
        gs.Events.OnObjectUnload.AddListener(OnObjectUnload);
        gs.Events.OnObjectUse.AddListener(OnObjectUse);
        gs.Events.OnVehicleAttach.AddListener(OnVehicleAttach);
        gs.Events.OnVehicleDetach.AddListener(OnVehicleDetach);
    }

    public void OnDisable()
    {
        if (gs != null)
        {
            // Mirrors OnEnable: each listener is removed with the same delegate it was added with,
            // so re-enabling does not stack duplicates.
            treeContents.RemoveArea(this);

            OnPlayerEnterTreeArea.RemoveListener(gs.Events.OnPlayerEnterTreeArea.Invoke);
            OnPlayerLeaveTreeArea.RemoveListener(gs.Events.OnPlayerLeaveTreeArea.Invoke);
            OnGameTreePlant.RemoveListener(gs.Events.OnGameTreePlant.Invoke);
            OnGameTreePlant.RemoveListener(OnTreePlantE);
            gs.Events.OnObjectLoad.RemoveListener(OnObjectLoad);
            gs.Events.OnObjectUnload.RemoveListener(OnObjectUnload);
            gs.Events.OnObjectUse.RemoveListener(OnObjectUse);
            gs.Events.OnVehicleAttach.RemoveListener(OnVehicleAttach);
            gs.Events.OnVehicleDetach.RemoveListener(OnVehicleDetach);
        }
    }

    public void OnDrawGizmosSelected()
    {
        ShowOwnGizmo();
    }

    public void OnTriggerEnter(Collider col)
    {
        // Returning early while already inside means a player with several colliders triggers
        // entry only once.
        if (playerInArea) { return; }

        if (col.gameObject.tag.Equals(GameObjectTags.Player))
        {
            playerInArea = true;
            // Status UIs are created before listeners are told the player entered.
            OnPlayerEnterTreeAreaE();
            OnPlayerEnterTreeArea.SafeInvoke(this);
        }
    }
    public void OnTriggerExit(Collider col)
    {
        if (!playerInArea) { return; }

        // The first player-tagged collider to leave clears the flag, even if another player
        // collider is still inside.
        if (col.gameObject.CompareTag(GameObjectTags.Player))
        {
            playerInArea = false;
            OnPlayerLeaveTreeArea.SafeInvoke(this);
        }
    }



    /// <summary>
    /// Iterating a Transform visits only its direct children, so deeper TreeSpots are ignored.
    /// Spots get ids and names in child order and this area as owner. With no spots it only warns
    /// and keeps the previous treeSpots array.
    /// </summary>
    public void ReloadSpots()
    {
        Transform parent = this.GetComponent<Transform>();

        List<TreeSpot> list = new List<TreeSpot>();
        foreach(Transform child in parent)
        {
            TreeSpot spot = child.GetComponent<TreeSpot>();
            if(spot != null)
            {
                list.Add(spot);
            }
        }

        if(list.Count == 0)
        {
            Debug.LogWarning("[TreeArea] There are no TreeSpot children in the TreeArea gameobject!");
            return;
        }

        treeSpots = new TreeSpot[list.Count];
        int n = 0;

        foreach(TreeSpot spot in list)
        {
            treeSpots[n] = spot;
            spot.id = n;
            spot.name = "TreeSpot [" + n + "]";
            n++;
            spot.owner = this;
        }
        
    }




    /// <summary>
    /// All empty spots get a planting UI when the carrier holds at least one seedling, and every
    /// planting UI is removed otherwise.
    /// </summary>
    private void CheckIfTrailerContainsSeedlings(ObjectCarrier carrier)
    {
        if(carrier == null) {
            Debug.Log("[TreeArea] Tried to check a null ObjectCarrier for a required carried object!", this);
            return;
        }
        if (carrier.Contains(DynamicObject.DynamicObjectType.DOT_SEEDLING))
        {
            ShowPlantUI();
        }
        else
        {
            HidePlantUI();
        }
    }
    private void OnObjectLoad(ObjectEventInfo info)
    {
        // Loads are ignored when the player has nothing attached, but unloads are always
        // rechecked.
        if (gs.Player.attachmentSlot.Attached == null) { return; }

        CheckIfTrailerContainsSeedlings(info.carrier);
    }
    private void OnObjectUnload(ObjectEventInfo info)
    {
        CheckIfTrailerContainsSeedlings(info.carrier);
    }
    private void OnObjectUse(ObjectEventInfo info)
    {

    }
    private void OnVehicleAttach(AttachmentEventInfo info)
    {
        // Checks the newly attached vehicle's carrier, so seedlings already loaded show the
        // planting UI straight away.
        Vehicle attachedVehicle = info.attachment.vehicle;

        if (attachedVehicle.objectCarrier != null)
        {
            CheckIfTrailerContainsSeedlings(attachedVehicle.objectCarrier);
        }
    }
    private void OnVehicleDetach(AttachmentEventInfo info)
    {
        Vehicle attachedVehicle = info.attachment.vehicle;

        // Detaching a vehicle with a carrier removes every planting UI, whatever it carried.
        if (attachedVehicle.objectCarrier != null)
        {
            HidePlantUI();
        }
    }


    private void ShowPlantUI()
    {
        foreach(TreeSpot spot in treeSpots)
        {
            ShowPlantUI(spot);
        }
    }
    private void HidePlantUI()
    {
        foreach(TreeSpot spot in treeSpots)
        {
            HidePlantUI(spot);
        }
    }


    /// <summary>
    /// Occupied spots and spots that already have a UI are skipped, so repeated show calls never
    /// create duplicates.
    /// </summary>
    private void ShowPlantUI(TreeSpot spot)
    {
        if(spot.Tree != null)
        {
            return;
        }

        if(spot.plantUI == null)
        {
            spot.plantUI = Instantiate(plantUIPrefab);
            spot.plantUI.transform.SetParent(spot.transform, false);
            spot.plantUI.treeSpot = spot;
            spot.plantUI.treeArea = this;
        }
    }
    /// <summary>
    /// Destroy completes at the end of the frame. After that the reference compares equal to null
    /// in Unity, so a later ShowPlantUI builds a new one.
    /// </summary>
    private void HidePlantUI(TreeSpot spot)
    {
        if(spot.plantUI != null)
        {
            Destroy(spot.plantUI.gameObject);
        }
    }



    /// <summary>
    /// Returns the first empty spot in array order, or null when every spot is taken.
    /// </summary>
    private TreeSpot GetFirstFreeTreeSpot()
    {
        foreach (TreeSpot spot in treeSpots)
        {
            if (spot.Tree == null)
            {
                return spot;
            }
        }
        return null;
    }



    public void ForcePlantTree()
    {
        TreeSpot spot = GetFirstFreeTreeSpot();
        if(spot == null) { return; }

        ForcePlantTree(spot);
    }
    /// <summary>
    /// Assigning spot.Tree raises OnGameTreePlant through the TreeSpot setter, which relays
    /// globally and may create status UI. The sound and particle object are optional, and the
    /// particles are parented to the spot so they move and get destroyed with it.
    /// </summary>
    public void ForcePlantTree(TreeSpot spot)
    {
        spot.Tree = Instantiate(gameTreePrefab, spot.transform.position, Quaternion.identity);


        if (treeContents.treePlantSound != null)
        {
            gs.Audio.Play(treeContents.treePlantSound, spot.gameObject);
        }

        if(treeContents.treePlantParticlePrefab != null)
        {
            GameObject particleObj = Instantiate(treeContents.treePlantParticlePrefab);
            particleObj.transform.position = spot.transform.position;
            particleObj.transform.parent = spot.transform;
        }
    }
    /// <summary>
    /// Plants only on an empty spot, and only when the attached vehicle has a carrier holding a
    /// seedling. It hides this spot's planting UI and then uses up one seedling from that carrier.
    /// </summary>
    public void PlantTree(TreeSpot spot)
    {
        if(spot.Tree != null) {
            return;
        }


        Vehicle vehicle = GameOperator.GetAttachedVehicle();
        if(vehicle == null) { return; }

        ObjectCarrier carrier = vehicle.objectCarrier;
        if(carrier == null) { return; }
        if(!carrier.Contains(DynamicObject.DynamicObjectType.DOT_SEEDLING)) { return; }

        spot.Tree = Instantiate(gameTreePrefab, spot.transform.position, Quaternion.identity);

        if (treeContents.treePlantSound != null)
        {
            gs.Audio.Play(treeContents.treePlantSound, spot.gameObject);
        }

        if (treeContents.treePlantParticlePrefab != null)
        {
            GameObject particleObj = Instantiate(treeContents.treePlantParticlePrefab);
            particleObj.transform.position = spot.transform.position;
            particleObj.transform.parent = spot.transform;
        }

        HidePlantUI(spot);

        carrier.Use(DynamicObject.DynamicObjectType.DOT_SEEDLING);
    }

    /// <summary>
    /// Draws every BoxCollider on the object as a translucent filled box with a brighter wire
    /// outline, placed at the object's position plus the collider centre.
    /// </summary>
    private void ShowOwnGizmo()
    {
        Color areaColor = new Color(1f, 1f, 1f, 0.12f);
        Color wireColor = new Color(1f, 1f, 1f, 0.3f);
        gizmoColliders = this.gameObject.GetComponents<BoxCollider>();
        foreach (BoxCollider col in gizmoColliders)
        {
            Gizmos.color = areaColor;
            Gizmos.DrawCube(transform.position + col.center, col.size);
            Gizmos.color = wireColor;
            Gizmos.DrawWireCube(transform.position + col.center, col.size);
        }
    }
    /// <summary>
    /// Null entries in treeSpots are skipped here, unlike the other loops over spots.
    /// </summary>
    public void ShowGizmos()
    {
        ShowOwnGizmo();

        foreach (TreeSpot spot in treeSpots)
        {
            if (spot != null)
            {
                spot.ShowGizmo();
            }
        }
    }

    private bool IsInArea(Vector3 target)
    {
        return false;
    }
    private bool IsInArea(Transform target)
    {
        return false;
    }


    /// <summary>
    /// The status UI is parented under the current level rather than the tree, and it faces the
    /// camera with the tree as its target.
    /// </summary>
    private void CreateGameTreeStatusUIForTree(GameTree tree)
    {
        GameTreeStatusUI statusUI = Instantiate(gs.GC.treeContents.treeStatusUIPrefab);
        statusUI.Tree = tree;
        statusUI.cameraFacer.target = tree.transform;

        statusUI.transform.SetParent(gs.levelLoader.CurrentLevel.gameObject.transform);
    }

    private void OnPlayerEnterTreeAreaE()
    {
        foreach(TreeSpot spot in treeSpots)
        {
            if(spot.Tree != null) {
                CreateGameTreeStatusUIForTree(spot.Tree);
            }
        }
    }

    /// <summary>
    /// Trees planted while the player is outside get no UI here; OnPlayerEnterTreeAreaE creates
    /// theirs on the next entry.
    /// </summary>
    private void OnTreePlantE(GameTree tree)
    {
        if (playerInArea)
        {
            CreateGameTreeStatusUIForTree(tree);
        }
    }

}
