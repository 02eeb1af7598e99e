/// <summary>
/// Game-wide constants.
/// </summary>
public class GlobalVars
{
    /// <summary>
    /// Skill table indices of passives read outside SkillManager (SkillManager.SKILL ITEM_POPUP and
    /// ITEM_PULL).
    /// </summary>
    public enum SkillIndex
    {
        LuckyDay = 23,      // field items pop more often
        MagnetField = 26,   // field items are pulled toward the player
    }
}
