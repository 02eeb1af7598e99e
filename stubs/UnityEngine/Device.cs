// Stands in for Unity's SystemInfo and Handheld: the device kind (a handheld) and vibration.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static DeviceType deviceType { get; } = DeviceType.Handheld;
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("[Handheld.Vibrate]");
        }
    }
}
