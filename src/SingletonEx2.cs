/// <summary>
/// Same persistent singleton as SingletonEx; the native bridges (Kakao, billing, pictures) derive from this one.
/// </summary>
public class SingletonEx2<T> : SingletonEx<T> where T : UnityEngine.MonoBehaviour
{
}
