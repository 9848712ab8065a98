/*
 * Holds joystick settings that can be edited in the inspector (axis ranges, a circular flag and an
 * animate flag) and a plain record that pairs a JoystickSlider owner with its current x and y
 * values.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable]
public class JoystickSettings
{
	public float xRange;
	public float yRange;
	public bool isCircular = false;
	public bool animate = false;
}

public class JoystickState
{
	public JoystickSlider owner;
	public float x;
	public float y;
}
