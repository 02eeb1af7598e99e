/*
 * Runs one reward box: Reward calls Initialize and PlayAnimations to load an item and play the
 * push-in clips, later enables its collider for clicking, and on the server reply calls
 * ResponseReward, which fills in the granted item and plays the opening clips. PlayBoxAnimation
 * drives three legacy Animation components through NGUI's ActiveAnimation, with the finish
 * callback set on the closed-box one. Once ResponseReward marks the box selected,
 * EnableBoxCollider stops changing its collider.
 */
using UnityEngine;

public class Box : MonoBehaviour
{
    public Animation openBox;
    public Animation closeBox;
    public Animation item;
    public GetItems getItems;
    public ParticleSystem particle;

    public bool IsSet = false;
    private Attribute<bool> attrSelected = new Attribute<bool>("IsSelected", true);
#region Accessor
    public bool IsSelected
    {
        get
        {
            return this.attrSelected.CurValue;
        }
        private set
        {
            this.attrSelected.SetValue(value);
        }
    }
#endregion
    internal void Initialize(uint itemID, uint itemGrade, uint itemCnt)
    {
        // Clearing the flag first lets the next call turn the collider off, so the box cannot be
        // clicked until Reward enables it after the push-in animation.
        this.IsSelected = false;
        EnableBoxCollider(IsSelected);
        getItems.SetItem(itemID, itemGrade, itemCnt);
    }

    internal void PlayAnimations()
    {
        if (animation != null)
        {
            ActiveAnimation.Play(animation, AnimationOrTween.Direction.Forward);
        }
        PlayPushItem();
    }

    internal void AddActiveAnimation(GameObject obj, GameObject receiver, string funcName)
    {
        ActiveAnimation aniItem = obj.AddComponent<ActiveAnimation>();
        if (aniItem != null)
        {
            aniItem.eventReceiver = receiver;
            aniItem.callWhenFinished = funcName;
        }
    }

    void PlayPushItem()
    {
        PlayBoxAnimation("BoxAni_Item_In", "BoxAni_OpenBox", "BoxAni_closedBox_hide", "OnFinishedPushItemAnimation");
    }

    void PlayOpenBox()
    {
        PlayBoxAnimation("BoxAni_Item_out", "BoxAni_OpenBox_show", "BoxAni_closedBox_hideAlpha", string.Empty);
        if (particle != null)
        {
            particle.gameObject.SetActive(true);
        }
        getItems.gameObject.transform.localScale = Vector3.one;
    }

    void PlayPopItem()
    {

    }

    void PlayBoxAnimation(string itemAniName, string boxOpenAniName, string boxCloseAniName, string callWhenFinishedAnim)
    {
        // Nothing plays unless the closed-box object already carries an ActiveAnimation; the
        // callback name is set on it before its clip starts.
        ActiveAnimation aniBox = closeBox.GetComponent<ActiveAnimation>();
        if (aniBox != null)
        {
            ActiveAnimation.Play(item, itemAniName, AnimationOrTween.Direction.Forward);
            ActiveAnimation.Play(openBox, boxOpenAniName, AnimationOrTween.Direction.Forward);
            aniBox.callWhenFinished = callWhenFinishedAnim;
            ActiveAnimation.Play(closeBox, boxCloseAniName, AnimationOrTween.Direction.Forward);
        }
    }

    /// <summary>
    /// Turns this box's collider off whichever box was picked, so no box takes a second click while
    /// the reward request is pending.
    /// </summary>
    internal void OnSelectedBox(bool isSelected)
    {
        EnableBoxCollider(false);
    }

    internal void ResponseReward(uint itemID, uint itemCnt, uint itemInfo, ref System.Collections.Generic.List<NetworkManager.Item> list)
    {
        IsSelected = true;
        getItems.SetItems(itemID, itemCnt, itemInfo, ref list);
        PlayOpenBox();
    }

    void EnableBoxCollider(bool isEnabled)
    {
        // After ResponseReward sets IsSelected, calls do nothing, so an opened box keeps its
        // collider off when Reward re-enables the others.
        if (!IsSelected)
        {
            gameObject.collider.enabled = isEnabled;
        }
    }
}
