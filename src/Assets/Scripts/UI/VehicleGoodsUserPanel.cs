/*
 * Shows the fill level and goods sprite for the goods user of the vehicle attached to the player.
 * OnEnable subscribes to the global attach and detach events and picks up any vehicle that is
 * already attached. SetTarget swaps the single tracked VehicleGoodsUser, moving the load, unload,
 * run, update and empty subscriptions to the new target. Each of those events refreshes the slider
 * from FillRatio. The content panel is shown only when the loaded goods type appears in
 * supportedTypes.
 */
using UnityEngine;

using UnityEngine.UI;

public class VehicleGoodsUserPanel : MonoBehaviour 
{
	public Sprite defaultGoodsSprite; //sprite uzywany gdy brak wlasciwego (np fertilizer)
	/// <summary>
	/// Defaults to a one-element array holding the enum's default value.
	/// </summary>
	public DynamicObject.DynamicObjectType[] supportedTypes = new DynamicObject.DynamicObjectType[1];
	public Slider slider;
	public Image image;

	public VehicleGoodsLeverPanel lever;
	public GameObject contentPanel;

	/// <summary>
	/// This is the only goods user whose events this panel listens to. It is null while nothing
	/// suitable is attached.
	/// </summary>
	private VehicleGoodsUser target;
	private VR_GameSystem gs;

	public void OnEnable()
	{
		if(gs == null)
		{
			gs = VR_GameSystem.Inst;
		}

		gs.Events.OnVehicleAttach.AddListener(OnVehicleAttach);
		gs.Events.OnVehicleDetach.AddListener(OnVehicleDetach);

		contentPanel.SetActive(false);

		if(gs.Player != null && gs.Player.attachmentSlot != null && gs.Player.attachmentSlot.Attached != null)
		{
			SetTarget(gs.Player.attachmentSlot.Attached.vehicle.goodsUser);
		}
	}

	public void OnDisable()
	{
		if(gs != null)
		{
			gs.Events.OnVehicleAttach.RemoveListener(OnVehicleAttach);
			gs.Events.OnVehicleDetach.RemoveListener(OnVehicleDetach);
		}
		SetTarget(null);
	}

	public VehicleGoodsUser Target
	{
		get
		{
			return target;
		}
	}

	public bool DoesSupportType(DynamicObject.DynamicObjectType type)
	{
		foreach(DynamicObject.DynamicObjectType t in supportedTypes)
		{
			if(t == type)
			{
				return true;
			}
		}
		return false;
	}

	private void HidePanel()
	{
		contentPanel.SetActive(false);
	}

	/// <summary>
	/// The equality check returns first when both values are null, so RemoveTargetEvents below
	/// always has a non-null target.
	/// </summary>
	private void SetTarget(VehicleGoodsUser _target)
	{
		if(target == _target)
		{
			return;
		}

		if(_target == null)
		{
			RemoveTargetEvents();
			HidePanel();
			target = _target;
		}
		else
		{
			if(target != null)
			{
				RemoveTargetEvents();
			}
			target = _target;
			ShowPanel(target);
			AddTargetEvents();
		}
	}

	private void AddTargetEvents()
	{
		target.OnLoad.AddListener(OnLoad);
		target.OnUnload.AddListener(OnUnload);
		target.OnRunStart.AddListener(OnRunStart);
		target.OnRunStop.AddListener(OnRunStop);
		target.OnUpdate.AddListener(OnUpdate);
		target.OnEmpty.AddListener(OnEmpty);
	}

	private void RemoveTargetEvents()
	{
		target.OnLoad.RemoveListener(OnLoad);
		target.OnUnload.RemoveListener(OnUnload);
		target.OnRunStart.RemoveListener(OnRunStart);
		target.OnRunStop.RemoveListener(OnRunStop);
		target.OnUpdate.RemoveListener(OnUpdate);
		target.OnEmpty.RemoveListener(OnEmpty);
	}

	private void OnRunStart(VehicleGoodsUser user)
	{
		UpdatePanel();
	}

	private void OnRunStop(VehicleGoodsUser user)
	{
		UpdatePanel();
	}

	private void OnLoad(VehicleGoodsUser user)
	{
		UpdatePanel();
		ShowPanel(user);
	}

	/// <summary>
	/// Unloading refreshes the fill and sprite but leaves the panel visible.
	/// </summary>
	private void OnUnload(VehicleGoodsUser user)
	{
		UpdatePanel();
		ReloadSprite();
	}

	private void OnUpdate(VehicleGoodsUser user)
	{
		UpdatePanel();
	}

	private void OnEmpty(VehicleGoodsUser user)
	{
		UpdatePanel();
	}

	public void UpdatePanel()
	{
		slider.value = target.FillRatio;
	}

	private void SetDefaultImageSprite()
	{
		image.sprite = defaultGoodsSprite;
		image.color = Color.white;
	}

	/// <summary>
	/// Falls back to the white default sprite when the shed has no prefab for the loaded type or
	/// the prefab has no sprite.
	/// </summary>
	public void ReloadSprite()
	{
		if(target == null)
		{
			return;
		}

		DynamicObject.DynamicObjectType loadedType = target.loadedType;
		DynamicObject p = gs.GC.shed.GetItemPrefab(loadedType);

		if(p == null)
		{
			SetDefaultImageSprite();
		}
		else
		{
			if(p.itemSprite == null)
			{
				SetDefaultImageSprite();
			}
			else
			{
				image.sprite = p.itemSprite;
				image.color = p.itemSpriteColor;
			}
		}
	}

	/// <summary>
	/// For an unsupported type the panel stays hidden, but the target and its event subscriptions
	/// are kept.
	/// </summary>
	private void ShowPanel(VehicleGoodsUser target)
	{
		DynamicObject.DynamicObjectType loadedType = target.loadedType;
		if(DoesSupportType(loadedType))
		{
			ReloadSprite();
			UpdatePanel();
			contentPanel.gameObject.SetActive(true);
		}
		else
		{
			return;
		}
	}

	/// <summary>
	/// A new attachment only becomes the target when no target is held yet.
	/// </summary>
	public void OnVehicleAttach(AttachmentEventInfo info)
	{
		if(target == null)
		{
			VehicleGoodsUser goodsUser = info.attachment.vehicle.goodsUser;
			if(goodsUser != null)
			{
				SetTarget(goodsUser);
			}
		}
	}

	public void OnVehicleDetach(AttachmentEventInfo info)
	{
		// Clears the target only when the detached vehicle is the one being tracked.
		if(target != null && target.vehicle == info.attachment.vehicle)
		{
			SetTarget(null);
		}
	}
}
