// Stand-in for the Control Freak touch-screen controller (a device): two sticks and two zones
// with no screen behind them; the host holds a stick at a vector or lets it go.
using System;
using UnityEngine;

public class TouchController : MonoBehaviour
{
    public TouchStick[] sticks = { new TouchStick(), new TouchStick() };
    public TouchZone[] touchZones = { new TouchZone(), new TouchZone() };
    public TouchStick GetStick(int id) => sticks[id];
    public TouchZone GetZone(int id) => touchZones[id];
}

public class TouchZone { }

public class TouchStick
{
    // Clockwise from up, as the stick's angle.
    public enum StickDir { Neutral, U, UR, R, DR, D, DL, L, UL }

    Vector2 vec;
    bool pressed;

    // Held at a vector no longer than 1.
    public void Hold(Vector2 v)
    {
        float len = Mathf.Sqrt(v.x * v.x + v.y * v.y);
        vec = len > 1 ? new Vector2(v.x / len, v.y / len) : v;
        pressed = true;
    }

    public void Release()
    {
        vec = Vector2.zero;
        pressed = false;
    }

    public bool Pressed() => pressed;
    public Vector2 GetVec() => vec;
    public float GetTilt() => Mathf.Sqrt(vec.x * vec.x + vec.y * vec.y);
    // Degrees clockwise from up.
    public float GetAngle() => (float)((Math.Atan2(vec.x, vec.y) * 180 / Math.PI + 360) % 360);

    // The nearest of eight directions (of four, up, right, down, left, when eightWay is false).
    public StickDir GetDigitalDir(bool eightWay)
    {
        if (GetTilt() < 0.2f) return StickDir.Neutral;
        int step = eightWay ? 45 : 90;
        int n = (int)Math.Round(GetAngle() / step) % (360 / step);
        return (StickDir)(1 + n * step / 45);
    }

    // The stick vector in the XY plane (XZ when xz is true), turned clockwise by angle degrees.
    public Vector3 GetVec3d(bool xz, float angle)
    {
        double a = -angle * Math.PI / 180, cos = Math.Cos(a), sin = Math.Sin(a);
        float x = (float)(vec.x * cos - vec.y * sin), y = (float)(vec.x * sin + vec.y * cos);
        return xz ? new Vector3(x, 0, y) : new Vector3(x, y, 0);
    }
}
