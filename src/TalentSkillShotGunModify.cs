/*
 * When activated, each Skill_Guns among the player's skills gains addAmmunQty on both its limit
 * and its current ammo, and loses reduceReloadTime from both reload times. It also takes
 * specialEffect as its effect prefab when one is set.
 */
using UnityEngine;

public class TalentSkillShotGunModify : Talent {
	public float reduceReloadTime;
	public GameObject specialEffect;
	public int addAmmunQty = 1;
	public override void activate(){
		Unit unit = player.transform.GetComponent<Unit>();
		for (int i = 0 ; i < unit.skillArraryObj.Count; i ++) {
			GameObject skillObj = unit.skillArraryObj[i] as GameObject;
			Skill_Guns skill = skillObj.transform.GetComponent<Skill_Guns>();
			if(skill != null){
				skill.ammunLimit += addAmmunQty;
				skill.ammun += addAmmunQty;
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
