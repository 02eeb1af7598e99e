// Stand-in for Unity's AndroidJavaObject: a handle on a Java object. The only Java object here is the game's Android
// activity (AndroidActivity.cs), reached as UnityPlayer.currentActivity; calls on any other object do nothing.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)AndroidActivity.Current;
            }
            return default(T);
        }

        public virtual void Call(string methodName, params object[] args)
        {
        }
    }
}
