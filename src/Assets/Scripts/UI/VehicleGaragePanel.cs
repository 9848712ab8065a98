/*
 * Fills a scrollable garage panel with one button for each vehicle in the game system's vehicle
 * contents. Start fetches those contents and then runs Init once. Init instantiates a button per
 * vehicle and passes each button's transform to AddToContents. AddToContents places the buttons in
 * rows, left to right, and grows the content rectangle so the scroll view covers every button.
 */
using UnityEngine;

using UnityEngine.UI;

public class VehicleGaragePanel : MonoBehaviour
{
	public VehicleGarageButton vehicleButtonPrefab;
	[SerializeField]
	private int buttonAmountPerRow = 4;
	/// <summary>
	/// Counts the buttons placed in the current row and returns to zero when a row fills up.
	/// </summary>
	private int buttonCurrentAmount;

	private VehicleGarageButton[] buttons;
	private VehicleContents vc;
	public RectTransform vehicleContentPanel;

	//zmienne wewnetrzne
	private bool initialised;
	private float currentX;
	/// <summary>
	/// Starts one unit below the top, so the first row sits at y = -1. Each new row moves further
	/// into negative y.
	/// </summary>
	private float currentY = -1;

	public GameObject scrollGarage;
	public GameObject itemsRect;

	void Start()
	{
		VR_GameSystem gs = VR_GameSystem.Inst;
		if(gs != null)
		{
			// Init reads vc.vehicles, so these contents must be set before Init runs.
			vc = gs.GC.vehicles;
		}

		if(!initialised)
		{
			Init();
		}
	}

	/// <summary>
	/// Places a button at (currentX, currentY) and moves the cursor by the button's own size. For
	/// example, with 4 buttons per row and 100x50 buttons, buttons go at x = 0, 100, 200 and 300.
	/// The fourth button wraps the cursor to x = 0, y = -51.
	/// </summary>
	private void AddToContents(RectTransform rt)
	{
		rt.SetParent(vehicleContentPanel.transform, false);
		rt.anchoredPosition = new Vector2(currentX, currentY);
		currentX += rt.sizeDelta.x;
		buttonCurrentAmount++;
		if(buttonCurrentAmount >= buttonAmountPerRow)
		{
			buttonCurrentAmount = 0;
			currentY -= rt.sizeDelta.y;
			currentX = 0;
		}

		//zwiekszanie rozmiarow content panel
		float contentX = currentX + rt.sizeDelta.x;
		float contentY = -currentY + rt.sizeDelta.y;

		Vector2 contentSizeDelta = vehicleContentPanel.sizeDelta;
		if(contentSizeDelta.x < contentX)
		{
			contentSizeDelta.x = contentX;
		}
		if(contentSizeDelta.y < contentY)
		{
			contentSizeDelta.y = contentY;
		}

		vehicleContentPanel.sizeDelta = contentSizeDelta;
	}

	/// <summary>
	/// Accepts a plain Transform from an instantiated prefab. Anything that is not a RectTransform
	/// is logged and skipped.
	/// </summary>
	private void AddToContents(Transform t)
	{
		RectTransform rt = t as RectTransform;
		if(rt == null)
		{
			Debug.LogError("[VehicleGaragePanel] Adding non Rect Transform gameobject to contents is not supported.");
		}
		else
		{
			AddToContents(rt);
		}
	}

	private void Init()
	{
		//instancjowanie przyciskow z pojazdami
		buttons = new VehicleGarageButton[vc.vehicles.Length];
		VehicleGarageButton vgb;
		int it = 0;
		foreach(GameVehicle v in vc.vehicles)
		{
			vgb = Instantiate(vehicleButtonPrefab);
			vgb.SetVehicle(v);
			buttons[it] = vgb;
			AddToContents(vgb.transform);
			it++;
		}

		initialised = true;

		// Resets the scroll position and the items rectangle once the buttons are placed, so the
		// view opens at a fixed starting offset.
		scrollGarage.GetComponent<Scrollbar>().value = 1;
		itemsRect.transform.localPosition = new Vector3(0, -411.8157f, 0);
	}
}
