/*
 * Draws a bar from GUITextures. Start finds the Inner, Outer and optional Barup children and sizes
 * them to 64x8 pixels. Update then sets Inner's width to CurrentPoint/MaxPoint inside a one-pixel
 * border every frame. Because Target starts as null and Update destroys the bar while it is null,
 * SetTargetObject has to be called before the first frame.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
    GameObject Target = null;

    Transform transInner;
    Transform transOuter;
    Transform transBarup;
    GUITexture guiInner;
    GUITexture guiOuter;
    GUITexture guiBarup;

    float MaxPoint = 100f;
    float CurrentPoint = 50f;

    float width = 64f;
    float height = 8f;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

        transInner = transform.FindChild("Inner");
        guiInner = transInner.gameObject.GetComponent<GUITexture>();
        transOuter = transform.FindChild("Outer");
        guiOuter = transOuter.gameObject.GetComponent<GUITexture>();
        transBarup = transform.FindChild("Barup");
        if (transBarup)
        {
            guiBarup = transBarup.gameObject.GetComponent<GUITexture>();
        }
        // With a zero scale, the GUITexture's size comes only from its pixelInset, in pixels.
        guiInner.transform.localScale = Vector3.zero;
        guiInner.guiTexture.pixelInset = new Rect(0, 0, width, height);
        guiOuter.transform.localScale = Vector3.zero;
        guiOuter.guiTexture.pixelInset = new Rect(0, 0, width, height);
        if (guiBarup)
        {
            guiBarup.transform.localScale = Vector3.zero;
            guiBarup.guiTexture.pixelInset = new Rect(0, 0, width, height);
        }

    }

    void Update()
    {
        if (Target == null)
        {
            Destroy(transform.gameObject);
            return;
        }

        float currentPer = CurrentPoint / MaxPoint;
        // For example, with Max 100 and Current 50, the inner width is (64 - 2) * 0.5 = 31 pixels.
        float displayPerWidth = (width - 2) * currentPer;

        // The inner bar is offset by 1 and is 2 pixels shorter, so it stays inside the outer
        // frame.
        guiInner.guiTexture.pixelInset = new Rect(1, 1, displayPerWidth, height - 2);
    }

    public void SetMaxCurrentPoint(float Max, float Current)
    {
        MaxPoint = Max;
        CurrentPoint = Current;
    }

    public void SetTargetObject(GameObject TargetCharacter)
    {
        Target = TargetCharacter;
    }

    public void SetTargetPosition(Vector3 vec)
    {
        transform.position = vec;
    }
}
