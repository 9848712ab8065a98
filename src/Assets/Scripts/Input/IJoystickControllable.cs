/// <summary>
/// Interface for objects that receive joystick state and press and release callbacks.
/// </summary>
public interface IJoystickControllable
{
    void Control(JoystickState state);
    void OnJoystickUp();
    void OnJoystickDown();
}
