/*
 * Ends the current level through the level loader when the mission is abandoned.
 */
using UnityEngine;

public class AbandonPanel : MonoBehaviour
{
    public void AbandonMission()
    {
        VR_GameSystem.Inst.levelLoader.EndLevel();
    }
}
