/*
 * Runs a field pickup. Each frame it removes itself once the round has a result. While the
 * MagnetField skill is in use it drifts toward the player. Once it is close to the player it
 * applies the effect picked by index through the ItemManager, shows the matching GUI sprite, plays
 * sound and effect, and destroys itself. Player, round state and manager scripts are read from
 * CharacterManager, GamePlay and SceneManager on every frame rather than cached in Start. A RANDOM
 * shield or keroball setting is rolled here with Random.Range; a fixed ItemManager setting
 * replaces the roll.
 */
using UnityEngine;

public class Item : GameEntity {

	/// <summary>
	/// Selects the pickup effect: 0 shield or armor, 1 magnet, 2 keroball, 3 weapon full-up, 4
	/// speed. Any other value starts no mode but still plays the generic eat sound and buff effect.
	/// </summary>
	public int index = 0;
    GameObject Player;
    /// <summary>
    /// Pull step in world units per frame. It grows while the item is being pulled and is never
    /// reset, so a long pull keeps speeding up.
    /// </summary>
    private float Speed = 0.0001f;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Fetched every frame, so a player that appears after this item spawned is still found.
        // While it is null the item stays where it is.
        Player = CharacterManager.Player;
        if (GamePlay.Instance().eResultType != GamePlay.RESULT_TYPE.NULL)
        {
            // Once the round has a result, leftover pickups are removed and can no longer be
            // collected.
            Destroy(this.transform.gameObject);
            return;
        }

        if (Player != null)
        {
            // A dying or dead player neither pulls nor collects the item; it waits until the state
            // changes or the round ends.
            if (Player.GetComponent<Player>().IsDying || Player.GetComponent<Player>().IsDead)
                return;

            int SkillIdx = (int)GlobalVars.SkillIndex.MagnetField;
            if (GamePlay.Instance().IsUseSkill(SkillIdx) == true)
            { 
                GameObject goPlayer = CharacterManager.Player;
                Vector3 v = goPlayer.transform.position;

                float dist = Vector3.Distance(transform.position, v);

                float Range = SkillData.Instance().Skill[SkillIdx].Range;
                // item_pullPower scales the extra reach around a neutral value of 2. For example,
                // Range 3 with pullPower 7 gives 3 * 5 * 0.2 = 3, for a total reach of 6.
                // pullPower 2 adds nothing, and values below 2 shrink the reach.
                float NewRange = Range * (SceneManager.item_pullPower - 2) * 0.2f;

                if (dist <= (Range + NewRange))
                {
	                // Set the position.
	                Vector3 vDir = v - transform.position;
	                // Normalizing makes each step exactly Speed long, however far away the player
	                // is. Speed gains 0.2 per second of pulling, so after about one second each
	                // frame moves roughly 0.2 units.
	                vDir.Normalize();
	                Speed += Time.deltaTime * 0.2f;
	                transform.position += Speed * vDir;
			    }
            }

            // Collection happens within 1.0 unit of the player, whether or not the magnet brought
            // the item there.
            if (IsFarDistFromTarget(Player.transform.position, 1.0f) == false)
            {
                SceneManager.GetSoundManagerScript().OnFieldItemVoice(GamePlay.Instance().MainCharType, this.transform);

                if (index == 0)
                {
                    // 아머 or 방패
                    int type = Random.Range(0, 2);
                    // A fixed ShieldItem is cast straight to the case number below; only RANDOM
                    // keeps the 0-or-1 roll (Random.Range with ints excludes the upper bound 2).
                    if (SceneManager.GetItemManagerScript().ShieldItem != ItemManager.SHIELD.RANDOM)
                    {
                        type = (int)SceneManager.GetItemManagerScript().ShieldItem;
                    }

                    switch (type)
                    {
                    case 0:
                        SceneManager.GetItemManagerScript().StartShieldItem(false);
                        SceneManager.GetGUIManagerScript().ShowSprite(GUI_InGame_ItemActive.ITEM_ACTIVE.KERON_SHIELD);
                        break;
                    case 1:
                        SceneManager.GetItemManagerScript().StartArmor();
                        SceneManager.GetGUIManagerScript().ShowSprite(GUI_InGame_ItemActive.ITEM_ACTIVE.ARMOR);
                        break;
                    }
                }
                else if (index == 1)
                {
                    // 자석
                    SceneManager.GetItemManagerScript().StartMagneticTime();
                    SceneManager.GetGUIManagerScript().ShowSprite(GUI_InGame_ItemActive.ITEM_ACTIVE.MAGNETIC);
                }
                else if (index == 2)
                {
                    // 케로볼
                    int keroball = Random.Range(0, (int)ItemManager.KEROBALL.MAX);
                    // The roll covers 0 to MAX-1 (four values), and both AIR_ATTACK and
                    // AIR_ATTACK2 lead to the air attack. So a random keroball gives an air attack
                    // twice as often as it gives FROZEN or MIND_CONTROL.
                    if (SceneManager.GetItemManagerScript().KeroballItem != ItemManager.KEROBALL.RANDOM)
                    {
                        keroball = (int)SceneManager.GetItemManagerScript().KeroballItem;
                    }

                    // 케로볼
                    switch (keroball)
                    {
                    case (int)ItemManager.KEROBALL.FROZEN:
                        SceneManager.GetItemManagerScript().StartKeroballRapidCool(5f);
                        SceneManager.GetGUIManagerScript().ShowSprite(GUI_InGame_ItemActive.ITEM_ACTIVE.FROZEN);
                        break;
                    case (int)ItemManager.KEROBALL.AIR_ATTACK:
                    case (int)ItemManager.KEROBALL.AIR_ATTACK2:
                        SceneManager.GetItemManagerScript().StartAirAttack(1.0f);
                        SceneManager.GetGUIManagerScript().ShowSprite(GUI_InGame_ItemActive.ITEM_ACTIVE.AIR_ATTACK);
                        break;
                    case (int)ItemManager.KEROBALL.MIND_CONTROL:
                        SceneManager.GetItemManagerScript().StartMindControl();
                        SceneManager.GetGUIManagerScript().ShowSprite(GUI_InGame_ItemActive.ITEM_ACTIVE.MIND_CONTROL);
                        break;
                    default:
                        break;
                    }

				    // The effect and sound receive the rolled keroball number, including values
				    // that matched no case above.
				    SceneManager.GetEffectManagerScript().OnKeroballEffect(keroball, this.transform);
				    SceneManager.GetSoundManagerScript().OnKeroballSound(keroball, this.transform);
                }
                else if (index == 3)
                {
                    // 무기 풀업
                    SceneManager.GetItemManagerScript().StartFullUpWeapon();
                    SceneManager.GetGUIManagerScript().ShowSprite(GUI_InGame_ItemActive.ITEM_ACTIVE.FULLUP_WEAPON);
                }
                else if (index == 4)
                {
                    // 스피드 업
                    SceneManager.GetItemManagerScript().StartFullSpeed();
                    SceneManager.GetGUIManagerScript().ShowSprite(GUI_InGame_ItemActive.ITEM_ACTIVE.SPEED_UP);
                }

                SceneManager.GetSoundManagerScript().OnItem_Eat(index, this.transform);
				SceneManager.GetEffectManagerScript().OnEff_PlayerBuff(this.transform, index);
                // Destroy only takes effect after this frame's updates, so index is first set to
                // -1, a value that none of the branches above match.
                index = -1;
                Destroy(this.transform.gameObject);
            }
        }
	}
}
