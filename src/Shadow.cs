/// <summary>
/// Shadow kinds; the value indexes EffectManager.Eff_Shadow. Mobs pass sizes 1 and 2 as plain
/// numbers for their larger shadows.
/// </summary>
public class Shadow
{
    public enum TYPE
    {
        NORMAL = 0,
        HOVER1 = 3,     // under a hovering vehicle
    }
}
