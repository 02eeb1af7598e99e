// Stands in for Unity's enums that the code names: KeyCode, TouchPhase, Space, SendMessageOptions,
// WrapMode, LogType, DeviceType, TextureFormat, EventType and RuntimePlatform.
namespace UnityEngine
{
    public enum KeyCode
    {
        None, C, E, I, W, X, Z, Escape, LeftShift, LeftControl, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum Space { World, Self }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public enum TextureFormat { RGB24 = 3 }

    public enum EventType { Repaint = 7, ScrollWheel = 6 }

    public enum RuntimePlatform { LinuxPlayer = 13 }
}
