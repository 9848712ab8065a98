/*
 * Places an icon on the minimap for an object that is not tracked per frame. The icon is
 * positioned once on creation and again whenever the panel fires OnRatioUpdate after a zoom.
 * OnDisable destroys the icon and unsubscribes from that event.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinimapStaticIcon : MonoBehaviour
{
    public RectTransform iconPrefab;
    private RectTransform icon;
    private MinimapPanel minimap;
    void OnEnable()
    {
        if (icon == null)
        {
            if (minimap == null)
            {
                // The panel is cached; if it is missing, the component disables itself before
                // creating anything.
                minimap = VR_GameSystem.Inst.Gui.minimap;
                if (minimap == null)
                {
                    Debug.LogWarning("[MinimapIcon] Missing minimap object, can't make an icon.");
                    enabled = false;
                    return;
                }
            }
            icon = Instantiate(iconPrefab);
            icon.name = gameObject.name + " MinimapIcon";
            icon.SetParent(minimap.minimapPanel, false);
            // Sets the initial position now, because the listener fires only on later ratio
            // changes.
            OnRatioUpdate();
            minimap.OnRatioUpdate.AddListener(OnRatioUpdate);
        }
    }
    private void OnRatioUpdate()
    {
        icon.anchoredPosition = new Vector2(minimap.MapXRatio * transform.position.x, minimap.MapYRatio * transform.position.z);
    }


    void OnDisable()
    {
        if (icon != null)
        {
            Destroy(icon.gameObject);
        }
        if (minimap != null)
        {
            minimap.OnRatioUpdate.RemoveListener(OnRatioUpdate);
        }
    }
}
