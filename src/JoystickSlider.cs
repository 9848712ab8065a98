/*
 * Turns two UI sliders into joystick input for the player's current vehicle. On enable it targets
 * the player's vehicle movement, follows vehicle changes, subscribes to slider value changes and
 * attaches a pointer listener to each slider. Slider values are written into one shared
 * JoystickState, which UpdateJoystick passes to the target on each change. OnDisable removes these
 * subscriptions and destroys the added listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class JoystickSlider : MonoBehaviour {
	

	JoystickState state = null;
	public JoystickState State {
		get { return state; }
		}
	[SerializeField]
	Slider joystickHorizontalSlider;
	[SerializeField]
	Slider joystickVerticalSlider;

	JoystickSliderEventListener horizontalEventListener;
	JoystickSliderEventListener verticalEventListener;

	public VehicleMovement joystickTarget;
	VR_GameSystem gs;

	void Awake () {

		state = new JoystickState();
		state.owner = this;

		state.y = 0f;
			
	}
	
	void OnPlayerVehicleChange(Vehicle vehicle) {
		joystickTarget = vehicle.vehicleMovement;
		}

	void OnEnable () {
		if (gs == null)
			gs = VR_GameSystem.Inst;
		
		// With no player yet, the target stays as it was until OnPlayerVehicleChange supplies one.
		if (gs.Player != null)
			joystickTarget = gs.Player.vehicleMovement;
	
		gs.Events.OnPlayerVehicleChange.AddListener(OnPlayerVehicleChange);

		if (joystickHorizontalSlider != null) {
			joystickHorizontalSlider.onValueChanged.AddListener(XChanged);
			
			// A listener is added on every enable, and OnDisable destroys it, so repeated toggles
			// do not stack components.
			horizontalEventListener =joystickHorizontalSlider.gameObject.AddComponent<JoystickSliderEventListener>();
			horizontalEventListener.owner = this;
			horizontalEventListener.OnPointerDownEvent += OnXPointerDown;
			horizontalEventListener.OnPointerUpEvent += OnXPointerUp;
			
		}

		if (joystickVerticalSlider != null) {
			
			joystickVerticalSlider.onValueChanged.AddListener(YChanged);
			verticalEventListener =joystickVerticalSlider.gameObject.AddComponent<JoystickSliderEventListener>();
			verticalEventListener.owner = this;
			verticalEventListener.OnPointerDownEvent +=OnYPointerDown;
			verticalEventListener.OnPointerUpEvent +=OnYPointerUp;
			
		}

		}

	void OnDisable () {
		
		if (gs != null) {
			gs.Events.OnPlayerVehicleChange.RemoveListener(OnPlayerVehicleChange);
			}
		
		if (joystickHorizontalSlider != null) {
			joystickHorizontalSlider.onValueChanged.RemoveListener(XChanged);
			}
		if (joystickVerticalSlider != null) {
			joystickVerticalSlider.onValueChanged.RemoveListener(YChanged);
			}

		if (horizontalEventListener != null) {
			Destroy(horizontalEventListener);
			}

		if (verticalEventListener != null) {
			Destroy(verticalEventListener);
			}
	
		}
	
	void Start () {
	
	}

	public void OnXPointerDown () {

		}

	public void OnXPointerUp () {

		// Setting the value raises onValueChanged, so XChanged runs and pushes the recentred
		// state.
		joystickHorizontalSlider.value = 0;

		}

	public void OnYPointerDown () {

		}

	public void OnYPointerUp () {
		// Only a value strictly between -1 and 1 snaps back to zero; a slider held at ±1 keeps its
		// value on release.
		if (joystickVerticalSlider.value < 1 && joystickVerticalSlider.value > -1) {
			joystickVerticalSlider.value = 0;
			state.y = 0;
			}
		UpdateJoystick ();
		}

	public void XChanged (float value) {

		// Squaring keeps the sign but softens small inputs: 0.5 gives 0.25, and -0.5 gives -0.25.
		if (value < 0)
			state.x = -value * value;
		else state.x = value * value;


		UpdateJoystick ();
		}


	public void YChanged (float value) {

		float ratio = 1;

		// Values within ±0.02 count as centred. The ratio is positive on both sides: with minValue
		// -2, a value of -1 gives state.y = -1 and ratio 0.5.
		if (value < -0.02f) {
			state.y = -1;
			ratio = value / joystickVerticalSlider.minValue;
			}
		else  if (value > 0.02f) {
			state.y = 1;
			ratio = value / joystickVerticalSlider.maxValue;
			}
		else  {
			state.y = 0;
			ratio = 0;
			}

		if (joystickTarget != null)
			joystickTarget.SetTargetSpeedRatio(ratio);

		UpdateJoystick();
		}

	public void UpdateJoystick() {
		
		if (joystickTarget != null) {
			joystickTarget.Control(state);
			}
		}

	/// <summary>
	/// Drag begin and end are routed to the same callbacks as pointer down and up, so one release
	/// can raise the up callback twice.
	/// </summary>
	public class JoystickSliderEventListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IEndDragHandler {
		public delegate void JoystickSliderPointerEvent ();
		public JoystickSlider owner;
		public JoystickSliderPointerEvent OnPointerUpEvent;
		public JoystickSliderPointerEvent OnPointerDownEvent;

		public void OnPointerUp (PointerEventData eventData) {
			if (OnPointerUpEvent != null)
				OnPointerUpEvent();
			}


		public void OnPointerDown (PointerEventData eventData) {
			if (OnPointerDownEvent != null)
				OnPointerDownEvent();
			}

		public void OnBeginDrag (PointerEventData eventData) {
			if (OnPointerDownEvent != null)
				OnPointerDownEvent();
			}

		public void OnEndDrag (PointerEventData eventData) {
			if (OnPointerUpEvent != null)
				OnPointerUpEvent();
			}
		}
	}
