/*
 * Switches a RectTransform between two stored layouts: one used when ads are enabled and one for
 * normal play. On enable it asks the GUI system whether ads are on and applies the matching
 * layout. The Save methods copy the target's current layout into either slot.
 */
using UnityEngine;

public class AdsPositionTweaker : MonoBehaviour
{
    //=====Variables==========
    public RectTransform targetRectTransform;

    [SerializeField]
    private RectTransformData normalTransformData;
    [SerializeField]
    private RectTransformData adsTransformData;

    //======Functions=========

    public void SetAdsPosition()
    {
        targetRectTransform.SetData(adsTransformData);
    }

    public void SetNormalPosition()
    {
        targetRectTransform.SetData(normalTransformData);
    }

    public void SaveNormalPosition()
    {
        normalTransformData = targetRectTransform.GetData();
    }

    public void SaveAdsPosition()
    {
        adsTransformData = targetRectTransform.GetData();
    }
    void OnEnable()
    {
        // Without a target it disables itself, so neither layout is applied.
        if(targetRectTransform == null)
        {
            Debug.Log("[AdsPositionTweaker] target RectTransform variable can't be null!",this);
            this.enabled = false;
            return;
        }
        if(VR_GameSystem.Inst.Gui.AdsEnabled)
        {
            SetAdsPosition();
        }
        else
        {
            SetNormalPosition();
        }
    }
}
