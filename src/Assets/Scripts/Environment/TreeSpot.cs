/*
 * A single planting spot under a TreeArea. It holds the planted GameTree, an optional planting UI,
 * and the id and owner that TreeArea.ReloadSpots assigns.
 */
using UnityEngine;

using VR.Events;


public class TreeSpot : MonoBehaviour
{
    [HideInInspector]
    private GameTree tree;
    public GameTree Tree { 
        get { return tree; }
        // A non-null tree gets this spot as its owner, and the owner's OnGameTreePlant fires, so
        // owner must already be set. Assigning null clears the spot without raising any event.
        set
        {
            tree = value;
            if(tree != null)
            {
                tree.treeSpotOwner = this;
                owner.OnGameTreePlant.SafeInvoke(tree);
            }
        }
    }
    [HideInInspector]
    public TreeSpotPlantUI plantUI;
    [HideInInspector]
    public int id = -1;

    [HideInInspector]
    public TreeArea owner;


    public GameTreeEvent OnTreePlant;

    /// <summary>
    /// A single style is shared by every spot. ShowGizmo resets its colour on each call: red while
    /// the spot has no owner, green once it has one.
    /// </summary>
    private static GUIStyle labelStyle = new GUIStyle();
    public void ShowGizmo()
    {
        Color areaColor = new Color(1f, 1f, 1f, 0.12f);
        Color wireColor = new Color(1f, 1f, 1f, 0.3f);
        Gizmos.color = areaColor;
        Gizmos.DrawSphere(transform.position, 1f);
        Gizmos.color = wireColor;
        Gizmos.DrawWireSphere(transform.position, 1f);


        labelStyle.fontStyle = FontStyle.Bold;
        if (owner == null)
        {
            labelStyle.normal.textColor = Color.red;
        }
        else
        {
            labelStyle.normal.textColor = Color.green;
        }
    }


}
