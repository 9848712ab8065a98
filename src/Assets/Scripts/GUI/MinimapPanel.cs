/*
 * Holds a scrollable, zoomable minimap panel and the ratios that convert world X and Z into panel
 * units. The ratios are the panel rect size divided by mapXSize and mapYSize. They are computed on
 * first access or OnEnable, and each recompute fires OnRatioUpdate so icons can reposition. The
 * three Scale methods clamp a zoom factor to [scaleMin, scaleMax], and ApplyScale then resizes the
 * panel while keeping the same world offset. OnEnable moves the panel to the MainIcon when one is
 * set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MinimapPanel : MonoBehaviour
{
    public RectTransform minimapPanel;
    public ScrollRect minimapScrollRect;
    /// <summary>
    /// World extent along X and along Z (mapYSize pairs with world Z); a zero value would make the
    /// ratio infinite.
    /// </summary>
    public float mapXSize;
    public float mapYSize;
    public Image minimapImage;
    public float zoomSpeed = 0.5f;
    /// <summary>
    /// Panel size captured at Init; scale multiplies it, so a scale of 1 restores this size.
    /// </summary>
    private float mapDefaultWidth;
    private float mapDefaultHeight;
    private float mapXRatio;
    private float mapYRatio;
    private bool initialised;
    public UnityEvent OnRatioUpdate;
    private Transform mainIcon;

    private Vector2 vecBuffer = new Vector2(0, 0);
    public float scaleMax = 4.0f;
    public float scaleMin = 0.5f;
    private float scale = 1;

    public Transform MainIcon
    {
        get { return mainIcon; }
        set { mainIcon = value; }
    }

    public float MapXRatio
    {
        get
        {
            // A ratio read before OnEnable has run still gets computed values.
            if (!initialised) Init();
            return mapXRatio;
        }
    }

    public float MapYRatio
    {
        get
        {
            if (!initialised) Init();
            return mapYRatio;
        }
    }

    public void Update()
    {
    }

    private void UpdateRatio()
    {
        // Example: a 512-wide panel over a 1000-unit map gives 0.512 panel units per world unit.
        mapXRatio = minimapPanel.rect.width / mapXSize;
        mapYRatio = minimapPanel.rect.height / mapYSize;
        OnRatioUpdate.SafeInvoke();
    }

    private void Init()
    {
        UpdateRatio();
        mapDefaultWidth = minimapPanel.sizeDelta.x;
        mapDefaultHeight = minimapPanel.sizeDelta.y;
        initialised = true;
    }


    public void ScaleDelta(float amount)
    {
        scale += amount;
        if (scale < scaleMin)
        {
            scale = scaleMin;
        }
        if (scale > scaleMax)
        {
            scale = scaleMax;
        }
        ApplyScale(scale);
    }

    public void ScaleMultiplier(float multiplier)
    {
        // Example: scale 1 with multiplier 2 gives 2, then 4 (scaleMax), then stays at 4.
        scale = scale * multiplier;
        if (scale < scaleMin)
        {
            scale = scaleMin;
        }
        if (scale > scaleMax)
        {
            scale = scaleMax;
        }
        ApplyScale(scale);
    }

    public void ScaleSet(float value)
    {
        scale = value;
        if (scale < scaleMin)
        {
            scale = scaleMin;
        }
        if (scale > scaleMax)
        {
            scale = scaleMax;
        }
        ApplyScale(scale);
    }

    private void Reclamp()
    {
        // Force a re-clamp via velocity.
        vecBuffer.x = 4f;
        vecBuffer.y = 4f;
        minimapScrollRect.velocity = vecBuffer;
    }

    private void ApplyScale(float scale)
    {
        // ApplyScale reads the ratios directly, so Init must have run first. The position is
        // converted to world units with the old ratio and back with the new one: anchored x 100 at
        // ratio 0.5 is 200 world units, and at ratio 1 it becomes 200.
        Vector2 pos = minimapPanel.anchoredPosition;
        pos.x = pos.x / mapXRatio;
        pos.y = pos.y / mapYRatio;

        Vector2 size;
        size = new Vector2();
        size.x = mapDefaultWidth * scale;
        size.y = mapDefaultHeight * scale;
        minimapPanel.sizeDelta = size;
        UpdateRatio();

        // size is reused here to hold the new anchored position.
        size.x = pos.x * mapXRatio;
        size.y = pos.y * mapYRatio;
        minimapPanel.anchoredPosition = size;
        Reclamp();
    }

    public void OnEnable()
    {
        if (!initialised)
        {
            Init();
        }

        if (mainIcon)
        {
            Vector2 pivot = minimapPanel.pivot;
            Vector2 size = minimapPanel.sizeDelta;
            // Negates the icon's panel coordinate and adds size*pivot, the offset from the panel's
            // lower-left corner to its pivot. Example: ratio 0.5, world X 200, width 1024, pivot
            // 0.5 gives -100 + 512 = 412.
            vecBuffer.x = -mapXRatio * mainIcon.position.x + size.x * pivot.x;
            vecBuffer.y = -mapYRatio * mainIcon.position.z + size.y * pivot.y;
            minimapPanel.anchoredPosition = vecBuffer;
            Reclamp();
        }
    }
}
