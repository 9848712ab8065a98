/*
 * Debug helpers meant to be called from UI events: they teleport the player to a scene landmark,
 * change the time scale, fill the shed and force a tree to be planted. Each TeleportPlayerTo
 * method looks up the first active object of one landmark type. If none exists, it logs and
 * returns. Otherwise it passes that object's position to PlayerToSpot, which moves the player and
 * any attached vehicle. The remaining methods go through the VR_GameSystem.Inst singleton, so it
 * must exist before they are called.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDebugerBrother : MonoBehaviour {
    private GameObject shopPanel;
    private GameObject fuelPanel;
    private GameObject shedPanel;

    private void PlayerToSpot(Transform target) {
        PlayerToSpot(target.position);
    }
    private void PlayerToSpot(Vector3 pos) {
        VR_GameSystem gs = VR_GameSystem.Inst;

        // Puts the player beside and above the landmark rather than inside it; a target at (10, 0,
        // 10) becomes (7, 2, 13).
        pos.y += 2.0f;
        pos.z += 3.0f;
        pos.x -= 3.0f;

        // The vehicle keeps the offset it had from the player. The offset is measured before the
        // player moves, so it is the pre-teleport relationship that gets reapplied.
        if (gs.Player.attachmentSlot.Attached != null) {
            Vector3 diff = gs.Player.attachmentSlot.Attached.vehicle.transform.position
                - gs.Player.transform.position;
            gs.Player.attachmentSlot.Attached.vehicle.transform.position = pos + diff;
        }
        gs.Player.transform.position = pos;
    }
    public void TeleportPlayerToShed() {
        // FindObjectOfType returns only one active instance, so with several sheds there is no
        // control over which one is used.
        ShedStorageTrigger shed = FindObjectOfType<ShedStorageTrigger>();
        if (shed == null) {
            Debug.Log("[PlayerDebugerBrother] No shed found.", this);
            return;
        }
        PlayerToSpot(shed.transform.position);
    }
    public void TeleportPlayerToShop() {
        ShopCenterTrigger shop = FindObjectOfType<ShopCenterTrigger>();
        if (shop == null) {
            Debug.Log("[PlayerDebugerBrother] No shop found.", this);
            return;
        }
        PlayerToSpot(shop.transform.position);
    }
    public void TeleportPlayerToTreeArea() {
        TreeArea area = FindObjectOfType<TreeArea>();
        if (area == null) {
            Debug.Log("[PlayerDebugerBrother] No TreeArea found.", this);
            return;
        }
        PlayerToSpot(area.transform.position);
    }
    public void TeleportPlayerToCattleArea() {
        CattleArea area = FindObjectOfType<CattleArea>();
        if (area == null) {
            Debug.Log("[PlayerDebugerBrother] No CattleArea found.", this);
            return;
        }
        PlayerToSpot(area.transform.position);
    }
    public void TeleportPlayerToWindmill() {
        MillTrigger mill = FindObjectOfType<MillTrigger>();
        if (mill == null) {
            Debug.Log("[PlayerDebugerBrother] No mill found.", this);
            return;
        }
        PlayerToSpot(mill.transform.position);
    }
    public void TeleportPlayerToPetrolStation() {
        PetrolStationTrigger pst = FindObjectOfType<PetrolStationTrigger>();
        if (pst == null) {
            Debug.Log("[PlayerDebugerBrother] No PetrolStation found.", this);
            return;
        }
        PlayerToSpot(pst.transform.position);
    }
    public void TeleportPlayerToFarmField() {
        FarmField ff = FindObjectOfType<FarmField>();
        if (ff == null) {
            Debug.Log("[PlayerDebugerBrother] No FarmField found.", this);
            return;
        }
        PlayerToSpot(ff.transform.position);
    }

    /// <summary>
    /// Scales all Time-driven motion; 0 freezes it and 1 restores normal speed.
    /// </summary>
    public void SetTimescale(float value) {
        Time.timeScale = value;
    }
    public void OpenShed() {
    }
    public void OpenShop() {
    }
    public void OpenFuel() {
    }
    public void AddEveryItemToShed() {
        VR_GameSystem.Inst.GC.shed.AddEveryItem();
    }
    public void ForcePlantTree() {
        // Always targets the first tree area, so the list must hold at least one entry or the
        // indexing throws.
        VR_GameSystem.Inst.GC.treeContents.treeAreas[0].ForcePlantTree();
    }
}
