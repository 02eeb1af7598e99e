/*
 * Shows a hit's damage number on the first label in ulDamage_text whose damage_Label is not
 * already showing damage. If every label is busy, that hit shows nothing.
 */
using UnityEngine;

public class DamageManager : Singleton<DamageManager>
{
	public UILabel[] ulDamage_text;
	public GameObject[] targetObj;
	 
	public void DamageEvent(GameObject target, ulong damage, bool Isboss)
	{
		// The scan runs in array order, so lower indexes are reused first, and break stops it
		// after a single label.
		for( int i=0; i<ulDamage_text.Length; i++ )
		{
			if( !ulDamage_text[i].gameObject.GetComponent<damage_Label>().IsDamage )
			{
				ulDamage_text[i].gameObject.SetActive(true);
				ulDamage_text[i].alpha = 1.0f;
				ulDamage_text[i].gameObject.GetComponent<damage_Label>().IsDamage = true;
				ulDamage_text[i].gameObject.GetComponent<damage_Label>().OnDamageText(target, Isboss);
				ulDamage_text[i].text = "default colortext[FF0000]red color text";
				ulDamage_text[i].text = damage.ToString();
				break;
			}
		}
	}
}
