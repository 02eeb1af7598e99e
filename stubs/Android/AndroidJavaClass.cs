// Stand-in for Unity's AndroidJavaClass: a handle on a Java class, for its static fields.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
