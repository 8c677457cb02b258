using FairyGUI;
using UnityEngine;

/// <summary>
/// The on-screen joystick. While it is dragged, onMove is called with context.data = the drag's
/// angle in degrees as a float, from straight up, clockwise positive. It shows the car's steering
/// wheel.
/// </summary>
public class JoystickModule
{
    private GComponent _joystick;
    private Vector2 _startPos;
    private bool _touching;
    private bool _gameOver;

    public EventListener onMove { get; private set; }

    public JoystickModule(GComponent joystick, int carId)
    {
        onMove = new EventListener();
        _joystick = joystick;
        _joystick.GetChild("wheel").asLoader.url = "ui://GameMainPanel/" + ConfigMgr.GetInstance().Racing_vehicle.configs[carId].steering_wheel;
        _joystick.onTouchBegin.Add(FN_OnTouchBegin);
        _joystick.onTouchMove.Add(FN_OnTouchMove);
        _joystick.onTouchEnd.Add(FN_OnTouchEnd);
    }

    private void FN_OnTouchBegin(EventContext context)
    {
        if (_gameOver)
            return;
        _touching = true;
        _startPos = context.inputEvent.position;
    }

    private void FN_OnTouchMove(EventContext context)
    {
        if (!_touching)
            return;
        // Screen y grows downward, so straight up is -y.
        Vector2 offset = context.inputEvent.position - _startPos;
        float degree = Mathf.Atan2(offset.x, -offset.y) * Mathf.Rad2Deg;
        onMove.Call(degree);
    }

    private void FN_OnTouchEnd()
    {
        _touching = false;
    }

    /// <summary>
    /// Ends any drag and stops reporting.
    /// </summary>
    public void FN_GameOver()
    {
        _gameOver = true;
        FN_OnTouchEnd();
    }
}
