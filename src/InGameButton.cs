/*
 * Drives one in-game button's visuals from game state polled every frame. ButtonType selects a
 * branch of Update that reads the skill manager, GamePlay, game options, the network player record
 * and the current player's GameEntity. That branch then shows or hides goIcon, swaps the
 * NormalButton/PressButton pair, fills the trLabel text or, for the two character buttons, turns
 * the BoxCollider on or off. No state is carried from one frame to the next, so any change in the
 * game shows up on the next Update.
 */
using UnityEngine;
using System.Collections;

public class InGameButton : MonoBehaviour
{
    /// <summary>
    /// Selects the branch of Update; NONE2 has no branch, so a button of that type does nothing in
    /// Update.
    /// </summary>
    public enum BUTTON_TYPE
    {
        SKILL3,     // 스킬3
        RAPIDCOOL,  // 신속한 쿨타임
        MOA,        // 모아
        CHANGE_CHARACTER, // 캐릭터 변경
        RENTAL_CHARACTER, // 캐릭터 대여
        FIRE,             // 발사
        NONE2,
        ROLLING,          // 구르기 
        HPDRINK,          // 체력물약 사용
        CHANGE_WEAPON,    // 무기 변경
        AUTO_FIRE,
    }


    /// <summary>
    /// Toggled by most branches each frame; Start hides it, so a type whose show condition never
    /// holds keeps it hidden.
    /// </summary>
    public GameObject goIcon;
    /// <summary>
    /// NormalButton and PressButton act as a pair: FIRE and AUTO_FIRE show exactly one of them, and
    /// FIRE touches them only when both are assigned.
    /// </summary>
    public GameObject NormalButton;
    public GameObject PressButton;
    public Transform trLabel;
    /// <summary>
    /// Used only by CHANGE_WEAPON, and shown while no sub weapon is equipped.
    /// </summary>
    public GameObject defaultImage;

    /// <summary>
    /// Looked up again from trLabel on every frame a label branch runs, so swapping the label
    /// object needs no reset.
    /// </summary>
    private UILabel _label;
    public BUTTON_TYPE ButtonType = BUTTON_TYPE.SKILL3;

    void Start()
    {
        if ( goIcon )
            goIcon.SetActive(false);
    }

    System.Collections.IEnumerator UpdateGameButton()
    {
        yield return new WaitForSeconds(0.02f);
        StartCoroutine("UpdateGameButton");
    }

    void Update()
    {
        // Read before the branch; every branch that reads IsRiding or IsDying calls GetComponent
        // on it, so those types need a player object to exist.
        GameObject Player = CharacterManager.Player;
        if ( ButtonType == BUTTON_TYPE.SKILL3 )
        {
            // The skill icon appears only when the accumulated skill time has run down to zero or
            // below and the player is not riding.
            if ( Singleton<SkillManager>.Instance.SkillAccumTime <= 0 )
            {
                if ( Player.GetComponent<GameEntity>().IsRiding )
                    goIcon.SetActive(false);
                else
                    goIcon.SetActive(true);
            }
            else
            {
                goIcon.SetActive(false);
            }

            if ( trLabel )
            {
                _label = trLabel.gameObject.GetComponent<UILabel>();
                // The cast truncates: 2.7 seconds shows "2", and 0.4 truncates to 0, which blanks
                // the label like the zero case.
                int nSkillTime = (int)Singleton<SkillManager>.Instance.SkillAccumTime;
                if ( nSkillTime <= 0 )
                    _label.text = string.Empty;
                else
                    _label.text = nSkillTime.ToString();
            }
        }
        else if ( ButtonType == BUTTON_TYPE.RAPIDCOOL )
        {
            // This branch can only show the icon; with UnlimitItem on, the icon keeps the state it
            // had, which is hidden from Start.
            if ( GameOption.UnlimitItem == false )
                goIcon.SetActive(true);
        }
        else if ( ButtonType == BUTTON_TYPE.MOA )
        {
            int nItemCount = GamePlay.Instance().CurrentEquipMoaCnt;
            if ( GameOption.UnlimitItem == false )
            {
                if ( nItemCount <= 0 )
                    goIcon.SetActive(true);
                else
                    goIcon.SetActive(true);
            }

            if ( trLabel )
            {
                _label = trLabel.gameObject.GetComponent<UILabel>();
                // The count is shown as it is, so an empty stock reads "0" rather than blank.
                _label.text = nItemCount.ToString();
            }
        }
        else if ( ButtonType == BUTTON_TYPE.CHANGE_CHARACTER )
        {
            // The button becomes usable only while the game is still in progress, the player is
            // dying and more than one character is owned. RENTAL_CHARACTER uses the opposite count
            // test, so with one owned character the rental button is the clickable one. The
            // collider is set only inside the dying branch and otherwise keeps its last value.
            if ( GamePlay.Instance().eResultType == GamePlay.RESULT_TYPE.GOTO_PROGRESS )
            {
                if ( Player.GetComponent<GameEntity>().IsDying )
                {
                    if ( SingletonCShap<GameCharacter>.Instance.GetHaveCharCount() > 1 )
                    {
                        goIcon.SetActive(true);
                        GetComponent<BoxCollider>().enabled = true;
                    }
                    else
                    {
                        goIcon.SetActive(false);
                        GetComponent<BoxCollider>().enabled = false;
                    }
                }
                else
                {
                    goIcon.SetActive(false);
                }
            }
            else
            {

                goIcon.SetActive(false);
            }
        }
        else if ( ButtonType == BUTTON_TYPE.RENTAL_CHARACTER )
        {
            if ( GamePlay.Instance().eResultType == GamePlay.RESULT_TYPE.GOTO_PROGRESS )
            {
                if ( Player.GetComponent<GameEntity>().IsDying )
                {
                    if ( SingletonCShap<GameCharacter>.Instance.GetHaveCharCount() <= 1 )
                    {
                        goIcon.SetActive(true);
                        GetComponent<BoxCollider>().enabled = true;
                    }
                    else
                    {
                        goIcon.SetActive(false);
                        GetComponent<BoxCollider>().enabled = false;
                    }
                }
                else
                {
                    goIcon.SetActive(false);
                }
            }
            else
            {

                goIcon.SetActive(false);
            }
        }
        else if ( ButtonType == BUTTON_TYPE.FIRE )
        {
            // While paused nothing here runs, so the pressed or normal sprite stays as it was when
            // the pause began.
            if ( !GamePlay.Instance().bPause )
            {
                if ( GamePlay.IsAttackMode )
                {
                    goIcon.SetActive(false);
                    if ( NormalButton && PressButton )
                    {
                        NormalButton.SetActive(false);
                        PressButton.SetActive(true);
                    }
                }
                else
                {
                    goIcon.SetActive(false);
                    if ( NormalButton && PressButton )
                    {
                        NormalButton.SetActive(true);
                        PressButton.SetActive(false);
                    }
                }
            }
        }
        else if ( ButtonType == BUTTON_TYPE.ROLLING )
        {
            if ( GamePlay.Instance().EnableRolling )
            {
                if ( Player.GetComponent<GameEntity>().IsRiding )
                    goIcon.SetActive(false);
                else
                    goIcon.SetActive(true);
            }
            else
            {
                goIcon.SetActive(false);
            }

            if ( trLabel )
            {
                _label = trLabel.gameObject.GetComponent<UILabel>();
                // Values up to 1.0 blank the label; above that the truncated seconds show, so 1.5
                // reads "1" and 3.9 reads "3".
                if ( GamePlay.Instance().AccumRollingTime <= 1.0f )
                    _label.text = string.Empty;
                else
                {
                    int nRollingTime = (int)GamePlay.Instance().AccumRollingTime;
                    _label.text = nRollingTime.ToString();
                }
            }
        }
        else if ( ButtonType == BUTTON_TYPE.HPDRINK )
        {
            // Fetched before the availability check, so the count is shown even while the drink is
            // disabled.
            int nItemCount = GamePlay.Instance().CurrentEquipHPDrinkCnt;
            if ( GamePlay.Instance().EnableHPDrink )
            {
                if ( Player.GetComponent<GameEntity>().IsRiding )
                    goIcon.SetActive(false);
                else
                    goIcon.SetActive(true);
            }
            else
            {
                goIcon.SetActive(false);
            }

            if ( trLabel )
            {
                _label = trLabel.gameObject.GetComponent<UILabel>();
                _label.text = nItemCount.ToString();
            }
        }
        else if ( ButtonType == BUTTON_TYPE.CHANGE_WEAPON )
        {
            if ( defaultImage )
            {
                // An index of -1 means no sub weapon is equipped.
                if ( GameNetwork.Instance().Player.EquipSubWeaponIndex == -1 )
                    defaultImage.SetActive(true);
                else
                    defaultImage.SetActive(false);
            }

            // No availability flag is checked for this type; only riding hides the icon.
            if ( Player.GetComponent<GameEntity>().IsRiding )
                goIcon.SetActive(false);
            else
                goIcon.SetActive(true);
        }

        else if ( ButtonType == BUTTON_TYPE.AUTO_FIRE )
        {
            // Follows the option directly each frame, showing PressButton while auto fire is on.
            if ( GameOption.AutoFire == true )
            {
                NormalButton.SetActive(false);
                PressButton.SetActive(true);
            }
            else
            {
                NormalButton.SetActive(true);
                PressButton.SetActive(false);
            }
        }
    }
}
