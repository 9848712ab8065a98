/*
 * Gives a moving object an icon on the minimap panel. OnEnable creates the icon under the panel,
 * and OnDisable destroys it. LateUpdate moves the icon each frame by multiplying the object's
 * world X and Z by the panel's ratios. An object flagged setAsMainIcon also registers its
 * transform as the panel's MainIcon.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinimapDynamicIcon : MonoBehaviour
{
    public RectTransform iconPrefab;
    public bool setAsMainIcon = false;

    private RectTransform icon;
    private MinimapPanel minimap;
    private Vector2 pos;

    void OnEnable()
    {
        if (icon == null)
        {
            if (minimap == null)
            {
                // The panel is looked up once and cached; if it is missing, the component disables
                // itself and no icon is made.
                minimap = VR_GameSystem.Inst.Gui.minimap;
                if (minimap == null)
                {
                    Debug.LogWarning("[MinimapIcon] Missing minimap object, can't make an icon.");
                    enabled = false;
                    return;
                }
            }
            if (setAsMainIcon)
            {
                minimap.MainIcon = transform;
            }
            icon = Instantiate(iconPrefab);
            icon.name = gameObject.name + " MinimapIcon";
            icon.SetParent(minimap.minimapPanel, false);
        }
    }

    void OnDisable()
    {
        if (icon != null)
        {
            // Clears MainIcon only if it still points at this object.
            if (minimap.MainIcon == transform) minimap.MainIcon = null;
            Destroy(icon.gameObject);
        }
    }

    void LateUpdate()
    {
        if (icon != null)
        {
            pos.x = minimap.MapXRatio * transform.position.x;
            pos.y = minimap.MapYRatio * transform.position.z;
            icon.anchoredPosition = pos;
        }
    }
}
