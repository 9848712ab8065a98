/*
 * Shows the buy and sell buttons for one kind of cargo object in a shop and carries out the trade
 * against the attached trailer's object carrier. The owning ShopPanel supplies the game system and
 * the vehicle. Refresh sets button visibility from trailer type, free slots, carried types and
 * cash. Purchase and Sell change the cargo and the cash, then ask the owner to refresh every item
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class ShopItemPanel : MonoBehaviour
{
    public Button purchaseButton;
    public Button sellButton;

    public Text purchaseCostText;
    public Text sellCostText;

    public int purchaseCostPerUnit = 10;
    public int sellCostPerUnit = 5;

    public AudioClip purchaseSound;
    public AudioClip sellSound;
    public AudioClip notEnoughCashSound;

    public DynamicObject.DynamicObjectType objectType;
    public DynamicObject objectPrefab;

    [HideInInspector]
    public ShopPanel owner;

    public Text trailerText;


    private void Start()
    {
        purchaseCostText.text = purchaseCostPerUnit + "$";
        sellCostText.text = sellCostPerUnit + "$";
    }

    /// <summary>
    /// Hides both buttons; ShopPanel calls this on every enable before any Refresh, so panels start
    /// hidden when no trailer is attached.
    /// </summary>
    public void Init()
    {
        purchaseButton.gameObject.SetActive(false);
        sellButton.gameObject.SetActive(false);
    }

    public void Refresh()
    {
        if( owner.gs.Player.attachmentSlot.Attached == null )
        {
            purchaseButton.gameObject.SetActive( false );
            sellButton.gameObject.SetActive( false );

            return;
        }

        // Box trailers may buy any type except the two cow types, while animal trailers may buy
        // only those two.
        if( owner.vehicle.type.Equals( Vehicle.VehicleType.VT_BOX_TRAILER ) )
        {
            if( owner.vehicle.objectCarrier.FreeSlots == 0 )
            {
                purchaseButton.gameObject.SetActive( false );
            }
            else
            {
                if(objectType == DynamicObject.DynamicObjectType.DOT_ADULT_COW ||
                   objectType == DynamicObject.DynamicObjectType.DOT_COW) 
                {
                    purchaseButton.gameObject.SetActive(false);
                }
                else
                {
                    purchaseButton.gameObject.SetActive(true);
                }
               

            }

            if( owner.vehicle.objectCarrier.Contains( objectType ) )
            {
                sellButton.gameObject.SetActive( true );
            }
            else
            {
                sellButton.gameObject.SetActive( false );
            }
        }
        else if( owner.vehicle.type.Equals( Vehicle.VehicleType.VT_ANIMAL_TRAILER ) )
        {
            if( owner.vehicle.objectCarrier.FreeSlots == 0 )
            {
                purchaseButton.gameObject.SetActive( false );
            }
            else
            {
                // On an animal trailer, non-cow types leave the purchase button as it was, which
                // after Init means hidden.
                if( objectType == DynamicObject.DynamicObjectType.DOT_ADULT_COW ||
                   objectType == DynamicObject.DynamicObjectType.DOT_COW )
                {
                    purchaseButton.gameObject.SetActive( true );
                }
            }

            if( owner.vehicle.objectCarrier.Contains( objectType ) )
            {
                sellButton.gameObject.SetActive( true );
            }
            else
            {
                sellButton.gameObject.SetActive( false );
            }
        }
        else
        {
            purchaseButton.gameObject.SetActive( false );
            sellButton.gameObject.SetActive( false );
        }

        // Runs after every branch, so lack of cash hides purchase even when a slot is free; e.g. a
        // cost of 10 with 9 cash hides it.
        if(owner.gs.stats.Cash < purchaseCostPerUnit)
        {
            purchaseButton.gameObject.SetActive(false);
        }
    }

    public void Purchase()
    {
        ObjectCarrier carrier = owner.vehicle.objectCarrier;
        DynamicObject newObject = Instantiate(objectPrefab);
        
        // The new object is loaded into the trailer before the purchase event fires and before
        // cash is deducted.
        carrier.QuickLoad( newObject.ofp );

        owner.gs.Events.OnObjectPurchase.SafeInvoke( newObject );


        owner.gs.stats.Cash -= purchaseCostPerUnit;

        // Refreshing through the owner updates every item panel, since a purchase changes free
        // slots and cash for all of them.
        owner.Refresh();
        // Used slots are shown as 8 minus FreeSlots; with 3 free slots the label reads Cargo: 5/8.
        trailerText.text = "Cargo: " + (8 - owner.vehicle.objectCarrier.FreeSlots) + "/8" ;
    }

    public void Sell()
    {
        ObjectCarrier carrier = owner.vehicle.objectCarrier;
        // Unload takes a carried object of this panel's type, and its owner is the DynamicObject
        // to remove.
        DynamicObject removedObject = carrier.Unload( objectType ).owner;

        // The sell event fires before Destroy is requested, so listeners still get the object.
        owner.gs.Events.OnObjectSell.SafeInvoke( removedObject );

        Destroy( removedObject.gameObject );

        owner.gs.stats.Cash += sellCostPerUnit;

        owner.Refresh();
        trailerText.text = "Cargo: " + (8 - owner.vehicle.objectCarrier.FreeSlots) + "/8";
    }
}
