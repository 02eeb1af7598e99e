using UnityEngine;

/// <summary>
/// In-game notice sprites shown when an item, mode or boss becomes active.
/// </summary>
public class GUI_InGame_ItemActive : MonoBehaviour
{
    public enum ITEM_ACTIVE
    {
        VEHICLE,
        FURY_TIME,
        BOSS_SPAWN,
        KERON_SHIELD,
        ARMOR,
        MAGNETIC,
        FROZEN,
        AIR_ATTACK,
        MIND_CONTROL,
        FULLUP_WEAPON,
        SPEED_UP,
    }
}
