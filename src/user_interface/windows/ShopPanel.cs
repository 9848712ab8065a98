/*
 * Hosts the shop's item panels and, on each enable, links them to the game system and hides their
 * buttons. If the player has a trailer attached, it records that vehicle and refreshes them;
 * otherwise it shows a localized message.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class ShopPanel : MonoBehaviour
{
    [SerializeField]
    private ShopItemPanel[] shopItems;

    [HideInInspector]
    public VR_GameSystem gs;

    [HideInInspector]
    public Vehicle vehicle;

    [SerializeField]
    private Text trailerText;

    public GameObject languageSystem;

    void OnEnable()
    {
        // Owner links are set only on the first enable, while gs is still unset.
        if( gs == null )
        {
            gs = VR_GameSystem.Inst;

            for( int i = 0; i < shopItems.Length; i++ )
            {
                shopItems[i].owner = this;
            }
        }

        Init();

        
        if( gs.Player.attachmentSlot == null)
        {
            // The message comes from the CSV grid, indexed by the current language code and a
            // fixed row.
            trailerText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 69];
        }
        else if ( gs.Player.attachmentSlot.Attached != null )
        {

            trailerText.text = "Cargo: " + (8 - gs.Player.attachmentSlot.Attached.vehicle.objectCarrier.FreeSlots) + "/8";
            // vehicle must be set before Refresh, since the item panels read owner.vehicle.
            vehicle = gs.Player.attachmentSlot.Attached.vehicle;

            Refresh();
        }
        else
        {
            trailerText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 69];
        }
        
        
    }

    void OnDisable()
    {
        // Cleared so that the next enable reads the player's attachment again rather than reusing
        // this trailer.
        vehicle = null;
    }

    public void Init()
    {
        for( int i = 0; i < shopItems.Length; i++ )
        {
            shopItems[i].Init();
        }
    }

    public void Refresh()
    {
        for( int i = 0; i < shopItems.Length; i++ )
        {
            shopItems[i].Refresh();
        }
    }
}
