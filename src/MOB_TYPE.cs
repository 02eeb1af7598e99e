/// <summary>
/// Mob indices (MobData.MobArray) of the mobs with their own melee effect. Dangl is mob 29
/// (BossScript); the other two indices are not known from the code.
/// </summary>
public enum MOB_TYPE
{
    MOB_ANDROHUSKY,
    MOB_CERBERUS,
    MOB_DANGLER = 29,
}
