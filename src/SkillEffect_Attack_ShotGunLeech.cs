/*
 * Deals the effect's damage to the target's Unit, if it has one, then heals the damage source by
 * leechRatePoint percent of the damage dealt; for example, 40 damage at 25 heals 10.
 */
using UnityEngine;

public class SkillEffect_Attack_ShotGunLeech : SkillEffect {

	public float leechRatePoint;
	protected override void attackTarget() {
		Unit unit = target.transform.GetComponent<Unit>();
		cityFighter.AttackResultClass result = new cityFighter.AttackResultClass();
		if(unit != null){
			result = unit.Damaged(dmgAttri);
		}
		Unit attacker = dmgAttri.Source.transform.GetComponent<Unit>();
		attacker.Heal(result.damage*(leechRatePoint / 100.0f));
	}
}
