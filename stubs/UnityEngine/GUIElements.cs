// Stands in for Unity's GUIText and GUITexture (legacy screen-space text and images): they only hold
// what the code sets.
namespace UnityEngine
{
    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Color color = Color.grey;
        public Rect pixelInset;
    }
}
