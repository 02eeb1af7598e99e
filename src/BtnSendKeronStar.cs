/*
 * Drives a per-user send button. SetBtnSendKeronStar binds a user id. For anyone other than the
 * local player, the button shows one of three sprite and label pairs (blocked, ready or waiting),
 * chosen from the user's block flag and from the regen time compared with server time. While
 * waiting, Update re-evaluates the state about once a second so the countdown label and collider
 * follow the clock. A click disables the collider and goes through confirmation or alert dialogs;
 * confirming sends a network request whose response refreshes the button, shows a result alert,
 * may send a native message and adds to a mission counter. CancelAction is the shared exit that
 * re-enables the collider.
 */
using UnityEngine;
using ClientCommon;

public class BtnSendKeronStar : MonoBehaviour
{
    public UISprite friendEnable;
    public UISprite friendDisable;
    public UISprite friendWaiting;

    public UILabel friendEnableLabel;
    public UILabel friendDisableLabel;
    public UILabel friendWaitingLabel;

    /// <summary>
    /// Set by SetBtnSendKeronStar; every lookup in this class uses it, so calls made before binding
    /// query id 0.
    /// </summary>
    private ulong userID = 0;

    /// <summary>
    /// Real time of the last refresh made while waiting; 0 means no countdown is running and Update
    /// does nothing.
    /// </summary>
    private float elapsedTime = 0;

    /// <summary>
    /// True when the bound id is the local player; the send display and the Update polling are
    /// skipped then.
    /// </summary>
    private bool isPlayer;

    internal void SetBtnSendKeronStar(ulong id)
    {
        userID = id;
        // Resets polling so a countdown left from a previously bound user cannot trigger a refresh
        // for the new one.
        elapsedTime = 0;

        isPlayer = GameUsers.Instance().IsPlayer(userID);

        if (isPlayer)
        {
            SetPlayerOption();
        }
        else
        {
            SetSendKeronStar();
        }
    }
    
    private void SetPlayerOption()
    {
        GameUsers.GameUserInfo gameUserInfo = GameUsers.Instance().GetGameUserInfo(userID);

        SetPlayerOption(gameUserInfo);
    }

    private void SetPlayerOption(GameUsers.GameUserInfo gameUserInfo)
    {
    }

    private void SetSendKeronStar()
    {
        GameUsers.GameUserInfo gameUserInfo = GameUsers.Instance().GetGameUserInfo(userID);

        SetSendKeronStar(gameUserInfo);
    }

    /// <summary>
    /// A null info leaves every sprite, label and the collider as they were.
    /// </summary>
    private void SetSendKeronStar(GameUsers.GameUserInfo gameUserInfo)
    {
        if (gameUserInfo != null)
        {
            bool isBlocked = gameUserInfo.isBlockedKeronStar();
            // Ready once the regen time has been reached: with regen 1060, a server time of 1060
            // or later is ready, while 1000 means waiting.
            bool isReceive = gameUserInfo.KeronStarRegenTime <= SingletonEx<NetworkManager>.Instance.ServerTime;
            
            Collider btnCollider = this.gameObject.collider;
            // Clickable only when not blocked and ready, so OnClickButton is normally reached only
            // in that state.
            btnCollider.enabled = (isBlocked == false) && isReceive;

            friendDisable.gameObject.SetActive(isBlocked);
            friendDisableLabel.gameObject.SetActive(isBlocked);
            
            if (isBlocked == true)
            {
                friendEnable.gameObject.SetActive(false);
                friendWaiting.gameObject.SetActive(false);

                friendEnableLabel.gameObject.SetActive(false);
                friendWaitingLabel.gameObject.SetActive(false);
            }
            else
            {
                friendEnable.gameObject.SetActive(isReceive);
                friendWaiting.gameObject.SetActive(!isReceive);

                friendEnableLabel.gameObject.SetActive(isReceive);
                friendWaitingLabel.gameObject.SetActive(!isReceive);

                // While waiting, stores the current real time so Update schedules the next refresh
                // one second later; when ready, it stores 0, which stops polling.
                elapsedTime = (isReceive ? 0 : Time.realtimeSinceStartup);

                // Shows the span between server time and regen time, which the Update polling
                // keeps current.
                friendWaitingLabel.text = (isReceive ? string.Empty : string.Format("{0} 남음", TimeUtil.GetStringDiffTime(SingletonEx<NetworkManager>.Instance.ServerTime, gameUserInfo.KeronStarRegenTime)));
            }
        }
    }

    void Update()
    {
        if (isPlayer == false)
        {
            // Example: a refresh at 12.0 s triggers the next one at 13.0 s or later, and each
            // waiting refresh stores a new time, so this repeats until the user becomes ready.
            if (elapsedTime > 0 && (elapsedTime + 1) <= Time.realtimeSinceStartup)
            {
                SetSendKeronStar();
            }
        }
    }

    private void OnClickButton()
    {
        // Disables this button and calls NGUI_Util.EnableCollider(true) before any dialog;
        // CancelAction undoes both, so every path below must end in CancelAction or SendKeronStar.
        Collider btnCollider = this.gameObject.collider;

        btnCollider.enabled = false;
        NGUI_Util.EnableCollider(true);

        // The block flag and regen time are read again here, since they may have changed after the
        // last display refresh.
        if (GameUsers.Instance().IsBlockedKeronStar(userID) == false)
        {
            GameUsers.GameUserInfo gameUserInfo = GameUsers.Instance().GetGameUserInfo(userID);
            if (gameUserInfo != null)
            {
                if (gameUserInfo.KeronStarRegenTime <= SingletonEx<NetworkManager>.Instance.ServerTime)
                {
                    // Both branches confirm the send with the user's name and differ only in the
                    // message id, which is chosen by the user's message block flag.
                    if (GameUsers.Instance().IsBlockedMessage(userID) == true)
                    {
                        SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(string.Format(SingletonCShap<MessageData>.Instance.GetMessage(90011), GameUsers.Instance().GetUserName(userID)), SendKeronStar, CancelAction);
                    }
                    else
                    {
                        SingletonEx<NoticeManager>.Instance.ShowOkOrCancel(string.Format(SingletonCShap<MessageData>.Instance.GetMessage(60004), GameUsers.Instance().GetUserName(userID)), SendKeronStar, CancelAction);
                    }
                }
                else
                {
                    // Not ready yet: the alert shows the remaining time, and its callback restores
                    // the collider.
                    SingletonEx<NoticeManager>.Instance.ShowAlert(string.Format(SingletonCShap<MessageData>.Instance.GetMessage(60007), TimeUtil.GetStringDiffTime(SingletonEx<NetworkManager>.Instance.ServerTime, gameUserInfo.KeronStarRegenTime)), CancelAction);
                }
            }
            else
            {
                // Unknown user: nothing to send, so the button is restored straight away.
                CancelAction();
            }
        }
        else
        {
            SingletonEx<NoticeManager>.Instance.ShowAlert(string.Format(SingletonCShap<MessageData>.Instance.GetMessage(60006), GameUsers.Instance().GetUserName(userID)), CancelAction);
        }
    }

    /// <summary>
    /// Refreshes the player option view and, only when app user info exists, shows one of three
    /// alerts: star block is checked first, then message block, else the default message id.
    /// Returns its own delegate, like the other response handlers.
    /// </summary>
    internal NetCallback ResponseSetOption(params object[] args)
    {
        GameUsers.GameUserInfo gameUserInfo = GameUsers.Instance().GetGameUserInfo(userID);
        if (gameUserInfo != null)
        {
            SetPlayerOption(gameUserInfo);

            GameUsers.AppUserInfo appUserInfo = GameUsers.Instance().FindAppUserInfo(userID);
            if (appUserInfo != null)
            {
                uint messageID = (uint)(gameUserInfo.isBlockedKeronStar() == true ? 60009 : GameUsers.Instance().IsBlockedMessage(userID) ? 90016 : 60008);
                SingletonEx<NoticeManager>.Instance.ShowAlert(SingletonCShap<MessageData>.Instance.GetMessage(messageID), CancelAction);
            }
        }
        return ResponseSetOption;
    }

    private void SendKeronStar()
    {
        // CancelAction is passed as the failure callback, so a failed request also restores the
        // button.
        SingletonEx<NetworkManager>.Instance.SendKeronStar(ResponseSendKeronStar, CancelAction, userID);
    }

    /// <summary>
    /// Inverse of the first two steps of OnClickButton.
    /// </summary>
    private void CancelAction()
    {
        Collider btnCollider = this.gameObject.collider;

        btnCollider.enabled = true;
        NGUI_Util.EnableCollider(false);
    }

    /// <summary>
    /// Adapter that gives the parameterless CancelAction the NetCallback signature needed by
    /// network and dialog calls.
    /// </summary>
    private NetCallback CancelAction(params object[] arg)
    {
        CancelAction();
        return CancelAction;
    }

    /// <summary>
    /// Success response of SendKeronStar: refreshes the button from the updated user info, then
    /// alerts according to the block flags.
    /// </summary>
    private NetCallback ResponseSendKeronStar(params object[] args)
    {
        GameUsers.AppUserInfo appUserInfo = GameUsers.Instance().FindAppUserInfo(userID);
        GameUsers.GameUserInfo gameUserInfo = GameUsers.Instance().GetGameUserInfo(userID);

        if (gameUserInfo != null)
        {
            // Refreshes first so the collider and waiting state reflect the new regen time before
            // the alert appears.
            SetSendKeronStar(gameUserInfo);

            if (gameUserInfo.isBlockedKeronStar())
            {
                SingletonEx<NoticeManager>.Instance.ShowAlert(string.Format(SingletonCShap<MessageData>.Instance.GetMessage(60006), GameUsers.Instance().GetUserName(userID)), CancelAction);
                return ResponseSendKeronStar;
            }
            else
            {
                // A user with no app user info has no Kakao block of its own.
                if ((appUserInfo != null && appUserInfo.MessageBlocked) || gameUserInfo.isBlockedKakaoMessage())
                {
                    SingletonEx<NoticeManager>.Instance.ShowAlert(
                        string.Format(SingletonCShap<MessageData>.Instance.GetMessage(60017), GameUsers.Instance().GetUserName(userID)), CancelAction);
                }
                else
                {
                    // Success path: shows the alert, then asks the native extension to send a
                    // message built from the player's name to the id that FindKakaoIDFromGameID
                    // maps this user to.
                    SingletonEx<NoticeManager>.Instance.ShowAlert(string.Format(SingletonCShap<MessageData>.Instance.GetMessage(60005), GameUsers.Instance().GetUserName(userID)), CancelAction);

                    //connect kakao!!
                    KakaoNativeExtension.Instance.SendMessage(
                        string.Format(SingletonCShap<MessageData>.Instance.GetMessage(90013), GameUsers.Instance().PlayerName),
                        GameUsers.Instance().FindKakaoIDFromGameID(userID).ToString(), "",
                        onSendMessageComplete, onSendMessageError);
                }
            }
        }

        // Runs after every response, including one with null user info, adding 1 to one mission
        // condition counter.
        if (Singleton<MissionManager>.Instance)
        {
            Singleton<MissionManager>.Instance.IncCondValueCnt(100003u, 1u, true);
        }
        return ResponseSendKeronStar;
    }

    //kakao event handler
    void onSendMessageComplete()
    {
    }

    void onSendMessageError(string status, string message)
    {
    }

    void onSendImageMessageComplete()
    {
    }

    void onSendImageMessageError(string status, string message)
    {
    }
}
