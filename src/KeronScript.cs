/*
 * Base class for character scripts: subclasses override the virtual hooks to set their type,
 * specials and skill behavior, and store their level-scaled skill damage in LevelDamage.
 */
using UnityEngine;

// All Keron Base Function
public class KeronScript : MonoBehaviour {

    public int WeaponIndex;
    public float AttackPowerRate = 1f;
    public bool SpecialMagnetic;
    public int SpecialRevivalCnt;
    protected float LevelDamage;
	
	public virtual void InitSkill3(int WeaponIndex){}
	
    public virtual void InitType(){}
	public virtual void InitSpecial(){}
	
	public virtual void UpdateSkill(GameObject Target){}
    public virtual void DestroySkill3(){}

    public float GetSkillLevelDamage()
    {
        return LevelDamage;
    }
}
