using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Class representing draggable part of joystick - thumb. Tp use this class you will need to add Eventtrigger component to thumb object.
/// The important thing is that the joystick thumb MUST be a child of the joystick. This means that the thumb is a inside the joystick's
/// rect transform.
/// </summary>
public class JoystickThumb : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IDragHandler
{
    [HideInInspector]
    public JoystickSettings settings;

    public Animator joystickAnimator;

    private JoystickState state;

    /// <summary>
    /// Rect transform of draggable part of joystick. You will need to attach it manually in iniector.
    /// </summary>
    [HideInInspector]
    public RectTransform joystickThumb;

    /// <summary>
    /// Link to joystick controllable object. It will be set dynamically when user clicks on joystick.
    /// </summary>
    [HideInInspector]
    public MonoBehaviour joystickTarget;

    /// <summary>
    /// Event fires on every update of joystick. Could be used to await events on each joystick's movement.  
    /// </summary>
    public JoystickEvent OnJoystickEvent;

    /// <summary>
    /// Event type, will works with events, with parameter type Joystickstate
    /// </summary>
    [Serializable]
    public class JoystickEvent : UnityEvent<JoystickState>
    {
    }

    /// <summary>
    /// The state is created in Awake so it exists before Start and before any pointer event.
    /// </summary>
    void Awake()
    {
        state = new JoystickState();
    }

    /// <summary>
    /// Actions on Start
    /// </summary>
    void Start()
    {
        if (joystickThumb == null)
        {
            Debug.LogError("[JoystickThumb]: No RectTransform of the thumb has been set up!");
            gameObject.SetActive(false);
            return;
        }

        // xRange and yRange are divisors in CalculatePosition, so a zero range disables the
        // joystick instead of producing infinite or NaN output.
        if (settings.xRange == 0.0f)
        {
            Debug.LogError("[JoystickThumb]: xRange can't be equal 0!");
            gameObject.SetActive(false);
            return;
        }

        if (settings.yRange == 0.0f)
        {
            Debug.LogError("[JoystickThumb]: yRange can't be equal 0!");
            gameObject.SetActive(false);
            return;
        }

        // Circular mode keeps the thumb on the rim and never snaps back, so it starts at the
        // bottom of the ellipse.
        if (settings.isCircular)
        {
            Vector2 position = new Vector2(0, -settings.yRange);
            joystickThumb.anchoredPosition = position;
        }
    }

    /// <summary>
    /// Send information about joystick state to the attached object
    /// </summary>
    void UpdateJoystick()
    {
        // The target must implement IJoystickControllable, or the cast throws.
        if (joystickTarget != null)
        {
            ((IJoystickControllable)joystickTarget).Control(state);
        }
    }

    /// <summary>
    /// Return thumb to default position
    /// </summary>
    private void ReturnToCenter()
    {
        state.x = 0.0f;
        state.y = 0.0f;

        Vector2 position = new Vector2(
                0,
                0
            );

        joystickThumb.anchoredPosition = position;
        UpdateJoystick();
    }

    /// <summary>
    /// Calculates position of thumb and moves it acordignly.
    /// </summary>
    /// <param name="eventData">Mouse or touch information (position)</param>
    private void CalculatePosition(ref PointerEventData eventData)
    {
        float mousex = eventData.position.x;
        float mousey = eventData.position.y;

        Vector2 position = joystickThumb.anchoredPosition;
        // The world position minus the anchored offset gives the thumb's rest point, which all
        // pointer deltas are measured from.
        Vector2 joystickThumbPosition = joystickThumb.position;
        joystickThumbPosition -= position;

        float deltax = mousex - joystickThumbPosition.x;
        float deltay = mousey - joystickThumbPosition.y;

        // Clamp deltax to range
        deltax = Mathf.Min(settings.xRange, deltax);
        deltax = Mathf.Max(-settings.xRange, deltax);

        // Clamp deltay to range
        deltay = Mathf.Min(settings.yRange, deltay);
        deltay = Mathf.Max(-settings.yRange, deltay);

        position.x = deltax;
        position.y = deltay;

        if (settings.isCircular)
        {
            // Places the thumb on an ellipse with radii xRange and yRange, in the pointer's
            // direction. A pointer straight below (dx 0, dy -5) gives angle -π, so the position is
            // (0, -yRange).
            float angle = -Mathf.Atan2(deltax, deltay);

            position.x = -settings.xRange * Mathf.Sin(angle);
            position.y = settings.yRange * Mathf.Cos(angle);
        }
        else
        {
            // The thumb is limited to a circle whose radius is the mean of the two ranges. For
            // example, xRange 40 and yRange 60 give a radius of 50.
            float currentDistance = Mathf.Sqrt(deltax * deltax + deltay * deltay);
            float allowedDistance = (settings.xRange + settings.yRange) * 0.5f;
            
            if (currentDistance > allowedDistance)
            {
                float angle = Mathf.Atan2(deltax, deltay);
                position.x = allowedDistance * Mathf.Sin(angle);
                position.y = allowedDistance * Mathf.Cos(angle);
            }
        }

        joystickThumb.anchoredPosition = position;
        // State comes from the clamped deltas, not the displayed position, so each axis is in [-1,
        // 1] even when the thumb is drawn elsewhere.
        state.x = deltax / settings.xRange; // - when left, + when right
        state.y = deltay / settings.yRange; // - when down, + when up

        // x is squared with its sign kept, which softens the response near the centre: 0.5 becomes
        // 0.25 and -0.5 becomes -0.25. y stays linear.
        if (state.x < 0.0f)
        {
            state.x = state.x * state.x * -1f;
        }
        else
        {
            state.x = state.x * state.x;
        }

        UpdateJoystick();
    }

    public void OnDrag(PointerEventData eventData)
    {
        CalculatePosition(ref eventData);
        OnJoystickEvent.SafeInvoke(state);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (joystickTarget != null)
        {
            ((IJoystickControllable)joystickTarget).OnJoystickUp();
        }

        // Only non-circular joysticks return to centre on release.
        if (!settings.isCircular)ReturnToCenter();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (joystickTarget != null)
        {
            ((IJoystickControllable)joystickTarget).OnJoystickDown();
        }

        // The position is computed on press so a tap registers without any drag.
        CalculatePosition(ref eventData);
        OnJoystickEvent.SafeInvoke(state);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!settings.isCircular)ReturnToCenter();
    }
}
