/*
 * When activated, cuts both reloadTime and the remaining reload time of each Skill_Dodge among the
 * player's skill objects by reduceReloadTime, and swaps in specialEffect as their effect prefab
 * when one is set.
 */
using UnityEngine;

public class TalentSkillDodgeModify : Talent {
	public float reduceReloadTime;
	public GameObject specialEffect;
	public override void activate(){
		Unit unit = player.transform.GetComponent<Unit>();
		for (int i = 0 ; i < unit.skillArraryObj.Count; i ++) {
			GameObject skillObj = unit.skillArraryObj[i] as GameObject;
			Skill_Dodge skill = skillObj.transform.GetComponent<Skill_Dodge>();
			if(skill != null){
				skill.reloadTime -= reduceReloadTime;
				skill.reloadTimeRemain -= reduceReloadTime;
				if(specialEffect != null){
					skill.skillEffectPrefab = specialEffect;
				}
			}
		}
		base.activate();
	}
}
