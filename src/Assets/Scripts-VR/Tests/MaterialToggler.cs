/*
 * Assigns one material from the list to every listed renderer; id must index materials.
 */
using UnityEngine;

public class MaterialToggler : MonoBehaviour
{
    public MeshRenderer[] targetRenderers;
    public Material[] materials;

    public void SwapMaterial(int id)
    {
        for (int i = 0; i < targetRenderers.Length; ++i)
        {
            targetRenderers[i].material = materials[id];
        }
    }
}
