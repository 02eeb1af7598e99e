using UnityEngine;

public class SkillManager : Singleton<SkillManager> {

    public enum SKILL
    {
        KINGKINGKERONPA,
        FINAL_WEAPON,
        TAMAMA_FAST_FURYTIME,
        SETELLITE,
        SURIGUM,
        ES_FURY_TIME,
        REVIVAL,
        MAGNETIC,
        HARD_TRAING      ,
        TAMAMA_IMPACT    ,
        ES_SHIELD        ,
        TAUNT            ,
        PLAYER_HEAL      ,
        MIND_CONTROL     ,
        REMOVE_SHIELD    ,
        CHAIN            ,
        DOUBLE_MERCENARY ,
        SPAWN_CONTROL    ,
        ZION_BLACKHOLE   ,
        KERORO_PLATON    ,
        ATTACK_BUFF      ,
        PLAYER_ATTACK_BUFF,
        MOB_HP_DEBUFF    ,
        ITEM_POPUP       ,
        FAST_FURYTIME    ,
        CHARM            ,
        ITEM_PULL        ,
        HP_UPGRADE       ,
        MOB_ATTACK_DEBUFF,
        MOVESPEED_UP          ,
        ATTACK_SPEED_UP      ,
        MOB_BULLET_SPEED_DOWN,
        MOB_RANGE_DOWN       ,
        UPGRADE_PLAYER ,
        AIR_ATTACK = 8,
        MAX_COUNT
    }

    public SKILL GetSkillTypeByNum(int TypeNum)
    {
        if (TypeNum == 5)
            return SKILL.ES_FURY_TIME;
        if (TypeNum == 10)
            return SKILL.ES_SHIELD;
        if (TypeNum == 11)
            return SKILL.TAUNT;
        if (TypeNum == 12)
            return SKILL.PLAYER_HEAL;
        if (TypeNum == 13)
            return SKILL.MIND_CONTROL;
        if (TypeNum == 14)
            return SKILL.REMOVE_SHIELD;
        if (TypeNum == 15)
            return SKILL.CHAIN;
        if (TypeNum == 16)
            return SKILL.DOUBLE_MERCENARY;
        if (TypeNum == 17)
            return SKILL.SPAWN_CONTROL;
        if (TypeNum == 18)
            return SKILL.ZION_BLACKHOLE;
        if (TypeNum == 19)
            return SKILL.KERORO_PLATON;
        if (TypeNum == 25)
            return SKILL.CHARM;
        if (TypeNum == 34)
            return SKILL.AIR_ATTACK;

        return SKILL.TAMAMA_IMPACT;
    }

    public GameObject goCharmMob;
    public float SkillAccumTime;

    public float SkillTime = 180.0f;
    float UseSkillTime;

    // Use this for initialization
    void Start()
    {

    }

    public void InitSkillManager()
    {
        uint level = GamePlay.Instance().GetPlayerLevel();
        SkillTime = 182 - (level * 2);
        SkillAccumTime = 0;
        SkillData.Instance().ParseSkill();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnActiveSkillStart(int FriendIdx, int ActiveSkillIdx, float UseTime)
    {
        UseSkillTime = UseTime;

        if (SceneManager.SoundManager)
        {
            SceneManager.GetSoundManagerScript().OnMercenarySkillStartSound(ActiveSkillIdx);
        }

        if (SceneManager.EffectManager)
        {
            GameObject go = CharacterManager.Friend[FriendIdx];
            SceneManager.GetEffectManagerScript().OnMercenarySkillUse(go, go.transform, 0.5f);
        }

        GamePlay.Instance().UseSkillList[FriendIdx, ActiveSkillIdx] = true;
        SKILL skill = GetSkillTypeByNum(ActiveSkillIdx);
        switch (skill)
        {
            case SKILL.ES_FURY_TIME:
                StartMercenaryFuryTime(FriendIdx);
                break;
            case SKILL.ES_SHIELD:
                StartShield();
                break;
            case SKILL.MIND_CONTROL:
                StartMindControl(FriendIdx);
                break;
            case SKILL.AIR_ATTACK:
                StartAirAttack();
                break;
            case SKILL.PLAYER_HEAL:
                StartPlayerHeal();
                break;
            case SKILL.CHARM:
                StartCharm();
                break;
            case SKILL.ZION_BLACKHOLE:
                StartZionBlackhole();
                break;
            case SKILL.KERORO_PLATON:
                StartKeroroPlaton(FriendIdx);
                break;
            case SKILL.CHAIN:
                StartChain(FriendIdx);
                break;
            case SKILL.DOUBLE_MERCENARY:
                StartDoubleMercenary(FriendIdx);
                break;
            default:
                break;
        }

        SceneManager.GetGUIManagerScript().ShowSkillSprite((uint)ActiveSkillIdx);

    }


    public void OnActiveSkillEnd(int FriendIdx, int ActiveSkillIdx)
    {
        if (SceneManager.SoundManager)
        {
            SceneManager.GetSoundManagerScript().OnMercenarySkillEndSound(ActiveSkillIdx);
        }

        GamePlay.Instance().UseSkillList[FriendIdx, ActiveSkillIdx] = false;
        SKILL skill = GetSkillTypeByNum(ActiveSkillIdx);
        switch (skill)
        {
            case SKILL.ES_FURY_TIME:
                EndFuryTime(FriendIdx);
                break;
            case SKILL.MIND_CONTROL:
                EndMindControl();
                break;
            case SKILL.ZION_BLACKHOLE:
                EndZionBlackhole();
                break;
            case SKILL.KERORO_PLATON:
                EndKeroroPlaton(FriendIdx);
                break;
            case SKILL.DOUBLE_MERCENARY:
                EndDoubleMercenary(FriendIdx);
                break;
        }
    }

    public void StartMercenaryFuryTime(int Idx)
    {
        GameObject go = CharacterManager.Friend[Idx];
        if (go)
        {
            if (!go.GetComponent<Character>().SetWeapon(WeaponManager.FuryModeWeaponIndex, 0f))
            {
                print("무기 교체 실패");
            }

            if (SceneManager.EffectManager)
            {
                Transform joint = go.GetComponent<Character>().Bip01_Pelvis;
                SceneManager.GetEffectManagerScript().OnEntityFuryShield(go, joint, UseSkillTime, 0.0f);
            }

            go.GetComponent<GameEntity>().SetTempMoveSpeed(5.0f);
        }
    }

    void EndFuryTime(int Idx)
    {
        GameObject go = CharacterManager.Friend[Idx];
        if (go)
        {
            go.GetComponent<Character>().SetMainWeapon();
        }
    }

    void StartShield()
    {
        GameObject go = CharacterManager.Player;
        if (go)
        {
            Transform joint = go.GetComponent<Player>().Bip01_Pelvis;
            if (SceneManager.EffectManager)
            {
                SceneManager.GetEffectManagerScript().OnEntityMercenaryShield(go, joint, UseSkillTime, 1.0f, 0.4f);
            }
        }
    }

    void StartMindControl(int idx)
    {
        SceneManager.GetEffectManagerScript().OnMobMindControlEffect();

        GameObject go = CharacterManager.Friend[idx];
        if (go)
        {
            SceneManager.GetEffectManagerScript().OnKeroballEffect(4, go.transform);
        }
    }

    void EndMindControl()
    {
        SceneManager.GetEffectManagerScript().RemoveAllMindControlEffect();
    }

    void StartAirAttack()
    {
        if (SceneManager.ItemManager)
        {
            SceneManager.GetItemManagerScript().StartAirAttack(0.0f);
        }
    }

    void StartPlayerHeal()
    {
        GameObject go = CharacterManager.Player;
        if (go)
        {
            float percent = go.GetComponent<GameEntity>().MaxHP * 0.2f;
            go.GetComponent<Character>().IncHP((int)percent);
        }
    }

    void StartCharm()
    {
        GameObject go = CharacterManager.Friend[0];
        goCharmMob = go.GetComponent<GameEntity>().FindClosestCharmMob();
        if (goCharmMob)
        {
            goCharmMob.GetComponent<MobScript>().SetCharm(UseSkillTime);

            GamePlay.Instance().DecMobCount();
        }
        else
        {
#if UNITY_EDITOR
            print("매혹시킬 몹이 없습니다.");
#endif
        }
    }

    void StartZionBlackhole()
    {
        GamePlay.Instance().IsZionBlackhole = true;
        SceneManager.GetEffectManagerScript().OnEff_ZionBlackhole(UseSkillTime);
    }

    void EndZionBlackhole()
    {
        GamePlay.Instance().IsZionBlackhole = false;
    }

    void StartKeroroPlaton(int FriendIdx)
    {
        if (SceneManager.CharacterManager)
        {
            SceneManager.GetCharacterManagerScript().StartKeroroPlaton(FriendIdx);
        }
    }

    void EndKeroroPlaton(int FriendIdx)
    {
        if (SceneManager.CharacterManager)
        {
            SceneManager.GetCharacterManagerScript().EndKeroroPlaton(FriendIdx);
        }
    }

    void StartChain(int Idx)
    {
        if (SceneManager.EffectManager)
        {
            GameObject go = CharacterManager.Friend[Idx];
            SceneManager.GetEffectManagerScript().OnMercenaryChainEffect(go);
        }
    }

    void StartDoubleMercenary(int Idx)
    {
        if (SceneManager.CharacterManager)
        {
            GameObject go = CharacterManager.Friend[Idx];
            if (go)
            {
                Vector3 DoublePos = new Vector3(go.transform.position.x + 1, go.transform.position.y, go.transform.position.z);

                SceneManager.GetCharacterManagerScript().StartDoubleMercenary(Idx, DoublePos);
            }
        }
    }

    void EndDoubleMercenary(int Idx)
    {
        if (SceneManager.CharacterManager)
        {
            GameObject go = CharacterManager.Friend[Idx];
            if (go)
            {
                SceneManager.GetCharacterManagerScript().EndDoubleFriend(Idx);
            }

        }
    }

    public float GetAttackBuffDamage(float Damage)
    {
        float Result = 0.0f;

        float Percent = SkillData.Instance().GetPercentByIndex((int)SKILL.ATTACK_BUFF);
        float Increased = Damage * Percent;
        Result = Damage + Increased;

        return Result;
    }

    public void OnPassive_FastFuryTime(int skillIdx)
    {
        if (GamePlay.Instance().IsUseSkill(skillIdx))
        {
            float Percent = SkillData.Instance().GetPercentByIndex(skillIdx);
            float Increased = GamePlay.Instance().RageInc * Percent;
            GamePlay.Instance().RageInc += Increased;
        }
    }
}
