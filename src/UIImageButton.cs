/*
 * Sets a button's sprite from its active state and from pointer events. OnActive picks the normal
 * or disable sprite and turns the collider on or off. OnHover and OnPress swap in the hover or
 * pressed sprite only while the button is active. With UnuseDisableSprite set, an inactive button
 * keeps its normal sprite and shows disableLayer instead.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Image Button")]
public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disableSprite;
    /// <summary>
    /// When true, the collider stays enabled while the button is inactive, so clicks still arrive.
    /// </summary>
    private bool canClickUnactive = false;

    private bool isActive = true;
    public bool IsActive
    {
        get
        {
            return isActive;
        }
    }

    public bool CanClickUnactive
    {
        get
        {
            return canClickUnactive;
        }
    }

    public bool UnuseDisableSprite
    {
        get
        {
            return unuseDisableSprite;
        }
        set
        {
            unuseDisableSprite = value;
        }
    }
    private bool unuseDisableSprite = false;

    public UISprite disableLayer;

    void OnEnable()
    {
        if (target != null)
        {
            // Hover comes first, so a highlighted inactive button also shows the hover sprite.
            target.spriteName = UICamera.IsHighlighted(gameObject) ? hoverSprite : (isActive || unuseDisableSprite ? normalSprite : disableSprite);
        }

        if (unuseDisableSprite && disableLayer != null)
        {
            disableLayer.gameObject.SetActive(!isActive);
        }
    }

    void OnActive(bool bActive)
    {
        if (enabled && target)
        {
            // Disables the collider on an inactive button so input no longer reaches it, unless
            // canClickUnactive is set.
            OnSwitchCollider(canClickUnactive || bActive);

            target.spriteName = bActive || unuseDisableSprite ? normalSprite : disableSprite;
            target.MakePixelPerfect();
            isActive = bActive;

            if (unuseDisableSprite && disableLayer != null)
            {
                disableLayer.gameObject.SetActive(!isActive);
            }
        }
    }

    void OnUnactiveClick(bool canClick)
    {
        // Uses the current isActive, so an active button keeps its collider whatever canClick is.
        OnSwitchCollider(isActive || canClick);
        canClickUnactive = canClick;
    }

    void OnUnuseDisableSpriteClick(bool unuse)
    {
        // Only stored here, and the sprite and disableLayer reflect it at the next OnEnable or
        // OnActive.
        unuseDisableSprite = unuse;
    }

    void OnSwitchCollider(bool enable)
    {
        Collider c = GetComponent<Collider>();
        if (c)
        {
            c.enabled = enable;
        }
    }

    void Start()
    {
        if (target == null)
        {
            target = GetComponentInChildren<UISprite>();
        }
    }

    void OnHover(bool isOver)
    {
        if (enabled)
        {
            // Inactive buttons ignore hover, so their disable sprite stays in place. Inside this
            // branch the fallback is always the normal sprite.
            if (isActive && target != null)
            {
                target.spriteName = isOver ? hoverSprite : (isActive || unuseDisableSprite ? normalSprite : disableSprite);
                target.MakePixelPerfect();
            }
        }
    }

    void OnPress(bool pressed)
    {
        if (enabled)
        {
            if (isActive && target != null)
            {
                target.spriteName = pressed ? pressedSprite : (isActive || unuseDisableSprite ? normalSprite : disableSprite);
                target.MakePixelPerfect();
            }
        }
    }
}
