using UnityEngine;

public class AttachmentPanel : MonoBehaviour
{
    //attachment slot for panel
    [HideInInspector]
    public AttachmentSlot slot;

    //owner of this panel
    public VehiclePanel owner;

    public float maximumShowSpeed = 2.0f;

    public GameObject attachmentGUI;

    public GameObject attachButton;

    public GameObject detachButton;

    public Attachment target;

    private float playerSpeed;

    public float PlayerSpeed
    {
        private get { return playerSpeed; }
        set
        {
            playerSpeed = Mathf.Abs(value);
            if (isShown)
            {
                if (playerSpeed > maximumShowSpeed)
                {
                    attachmentGUI.SetActive(false);
                }
                else
                {
                    attachmentGUI.SetActive(true);
                }
            }
        }
    }

    public void OnEnable()
    {
        Initialize();
    }

    private void Initialize()
    {
        slot = null;
        Hide();
        attachButton.SetActive(true);
        detachButton.SetActive(false);
    }

    private bool isShown;

    //update speed of player
    //show or hide wheel based on speed
    public void Update()
    {
        if (owner.player != null)
        {
            PlayerSpeed = owner.player.vehicleMovement.Speed.z;
            if (target == null)
            {
                Hide();
            }
        }
    }

    //the wheel should not show when player moves fast
    public void Show()
    {
        isShown = true;
        if (playerSpeed < maximumShowSpeed)
        {
            attachmentGUI.SetActive(true);
        }
    }

    //hide wheel
    public void Hide()
    {
        isShown = false;
        attachmentGUI.SetActive(false);
    }

    public void Attach()
    {
        slot.Attach();
        attachButton.SetActive(false);
        detachButton.SetActive(true);
    }

    public void Detatch()
    {
        slot.Detach();
        attachButton.SetActive(true);
        detachButton.SetActive(false);
    }

}
