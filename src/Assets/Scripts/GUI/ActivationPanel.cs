using UnityEngine;

public class ActivationPanel : MonoBehaviour
{
    //owner of this panel
    public VehiclePanel owner;

    //should be activation button
    public GameObject activationButton;

    //should be deactivation button
    public GameObject deactivationButton;

    //panel type
    public ActivationPanelType type;

    public enum ActivationPanelType
    {
        APT_VEHICLE, APT_ATTACHMENT
    }

    public void OnEnable()
    {
        activationButton.SetActive(true);
        deactivationButton.SetActive(false);
    }

    public void Activate()
    {
        if (type == ActivationPanelType.APT_VEHICLE)
        {
            owner.player.farmFieldWorker.Work(true);
        }
        else
        {
            owner.player.attachmentSlot.Attached.vehicle.farmFieldWorker.Work(true);
        }
        activationButton.SetActive(false);
        deactivationButton.SetActive(true);
    }

    public void Deactivate()
    {
        if (type == ActivationPanelType.APT_VEHICLE)
        {
            owner.player.farmFieldWorker.Work(false);
        }
        else
        {
            owner.player.attachmentSlot.Attached.vehicle.farmFieldWorker.Work(false);
        }
        activationButton.SetActive(true);
        deactivationButton.SetActive(false);
    }

}
