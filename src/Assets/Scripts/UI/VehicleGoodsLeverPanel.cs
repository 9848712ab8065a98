/*
 * Drives an on/off lever built on a UI slider that switches the current vehicle goods user on or
 * off. OnEnable attaches a pointer listener component and a value-changed callback to the slider.
 * SetValue then moves between the off and on states and plays warning sounds as the lever nears
 * either end. Activate and Deactivate change the indicator colours and call Run on the target that
 * the owning VehicleGoodsUserPanel exposes. When the pointer is released, the lever drops back to
 * off if there is no target or the target's amount is zero.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on the slider object and forwards pointer down and up events to its owning lever. If it has
/// no owner, it destroys its game object instead of forwarding.
/// </summary>
public class VehicleGoodsLeverPanelPointerDownUpListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	[HideInInspector]
	public VehicleGoodsLeverPanel owner;

	public void OnPointerDown(PointerEventData eventData)
	{
		if(owner != null)
		{
			owner.OnPointerDown();
		}
		else
		{
			Destroy(gameObject);
			return;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if(owner != null)
		{
			owner.OnPointerUp();
		}
		else
		{
			Destroy(gameObject);
			return;
		}
	}
}

public class VehicleGoodsLeverPanel : MonoBehaviour
{
	[SerializeField]
	private float almostOffValue = 0.2f;
	[SerializeField]
	private float almostOnValue = 0.8f;
	[SerializeField]
	private float onValue = 1;

	[SerializeField]
	private VehicleGoodsUserPanel owner;

	[SerializeField]
	private AudioClip audioClipOff; //Dzwiek wylaczania
	[SerializeField]
	private AudioClip audioClipAlmostOff;
	[SerializeField]
	private AudioClip audioClipAlmostOn;
	[SerializeField]
	private AudioClip audioClipOn;
	[SerializeField]
	private float offValue = 0; //Poziom od ktorego mechanizm ulega wylaczeniu

	[SerializeField]
	private Slider slider;

	[SerializeField]
	private Image lightIndicator;
	[SerializeField]
	private Image lightIndicatorAura;

	[SerializeField]
	private Color lightIndicatorColorOff;
	[SerializeField]
	private Color lightIndicatorColorEmpty;
	[SerializeField]
	private Color lightIndicatorColorOn;

	//zmienne wewnetrzne
	private float startValue;
	private float value;
	private bool hasPlayedMovementSound;
	private bool activated;

	private void RestartToDefaultState()
	{
		if(slider != null)
		{
			slider.value = 0;
		}
		value = 0;
		startValue = 0;
		activated = false;
		hasPlayedMovementSound = false;
	}

	/// <summary>
	/// Each enable adds a new listener component, and OnDisable destroys it. This pairing keeps the
	/// slider to one listener.
	/// </summary>
	public void OnEnable()
	{
		if(slider != null)
		{
			VehicleGoodsLeverPanelPointerDownUpListener listener = slider.gameObject.AddComponent<VehicleGoodsLeverPanelPointerDownUpListener>();
			listener.owner = this;

			slider.onValueChanged.AddListener(SetValue);
		}

		RestartToDefaultState();
	}

	public void OnDisable()
	{
		if(slider != null)
		{
			VehicleGoodsLeverPanelPointerDownUpListener listener = slider.GetComponent<VehicleGoodsLeverPanelPointerDownUpListener>();
			if(listener != null)
			{
				Destroy(listener);
			}

			slider.onValueChanged.RemoveListener(SetValue);
		}
	}

	/// <summary>
	/// Works as a two-state switch with a warning sound on each side. For example, with almostOn =
	/// 0.8 and on = 1, dragging to 0.85 plays the almost-on clip once and reaching 1 activates.
	/// When active, going below 0.2 plays the almost-off clip and reaching 0 deactivates. The
	/// hasPlayedMovementSound flag limits each warning to one play until the next state change or
	/// pointer press.
	/// </summary>
	public void SetValue(float _value)
	{
		value = _value;
		if(!activated)
		{
			if(value >= onValue)
			{
				Activate();
				hasPlayedMovementSound = false;
			}
			else
			{
				if(!hasPlayedMovementSound && value > almostOnValue)
				{
					hasPlayedMovementSound = true;
					PlaySound(audioClipAlmostOn);
				}
			}
		}
		else
		{
			if(value <= offValue)
			{
				Deactivate();
				hasPlayedMovementSound = false;
			}
			else
			{
				if(!hasPlayedMovementSound && value < almostOffValue)
				{
					hasPlayedMovementSound = true;
					PlaySound(audioClipAlmostOff);
				}
			}
		}
	}

	/// <summary>
	/// On release, the lever only stays on when a target exists and holds a nonzero amount.
	/// </summary>
	public void OnPointerUp()
	{
		VehicleGoodsUser user = owner.Target;
		if(user == null)
		{
			Deactivate();
		}
		else
		{
			if(user.Amount == 0)
			{
				Deactivate();
			}
		}
	}

	public void OnPointerDown()
	{
		startValue = slider.value;
		hasPlayedMovementSound = false;
	}

	/// <summary>
	/// Setting slider.value here can call SetValue again through onValueChanged. The activated
	/// check ensures the sound, the colours and the Run call happen only once.
	/// </summary>
	public void Activate()
	{
		slider.value = 1;
		if(!activated)
		{
			PlaySound(audioClipOn);
			VehicleGoodsUser user = owner.Target;
			
			float amount = 0;
			if(user != null)
			{
				amount = user.Amount;
			}

			// A zero or missing amount still activates the lever but shows the empty colour.
			if(amount > 0)
			{
				if(lightIndicator != null)
				{
					lightIndicator.color = lightIndicatorColorOn;
				}
				if(lightIndicatorAura != null)
				{
					lightIndicatorAura.color = lightIndicatorColorOn;
				}
			}
			else
			{
				if(lightIndicator != null)
				{
					lightIndicator.color = lightIndicatorColorEmpty;
				}
				if(lightIndicatorAura != null)
				{
					lightIndicatorAura.color = lightIndicatorColorEmpty;
				}
			}

			startValue = 1;
			activated = true;

			if(user != null)
			{
				user.Run(true);
			}
		}
	}

	public void Deactivate()
	{
		slider.value = 0;
		if(activated)
		{
			PlaySound(audioClipOff);
			if(lightIndicator != null)
			{
				lightIndicator.color = lightIndicatorColorOff;
			}
			if(lightIndicatorAura != null)
			{
				lightIndicatorAura.color = lightIndicatorColorOff;
			}
			startValue = 0;
			activated = false;

			VehicleGoodsUser user = owner.Target;
			if(user != null)
			{
				user.Run(false);
			}
		}
	}

	private void PlaySound(AudioClip clip)
	{
		VR_GameSystem.Inst.Audio.Play(clip);
	}
}
