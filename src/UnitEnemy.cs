/*
 * An enemy unit that only faces its target each frame, without the walking logic. On death it adds
 * its exp to loot and its gold to the stage total, refreshes both bars, asks MapController to
 * spawn the next enemy, and then destroys itself through Unit.Dead.
 */
using UnityEngine;

public class UnitEnemy : Unit {
	public int exp;
	public int gold;

	// Update is called once per frame
	protected void Update () {
		if (target != null) {
			this.transform.forward = target.transform.position - this.transform.position;
		}		
	}	
	public override void Dead(){
		GainLoot ();
		MapController.instance.SpawnEnemy ();
		base.Dead();
	}
	public void GainLoot(){
		loot.instance.exp += exp;
		MapController.instance.goldGainInStage += gold;
		LevelUPinCombat.instance.updateMoneyBar ();
		LevelUPinCombat.instance.updateEXPBar ();
	}
	public void FindWhichSkillIsPlayingAnimationEnemy(){
		base.FindWhichSkillIsPlayingAnimation ();
	}
	public void ResetAllSkillsIsPlayingAnimationEnemy() {
		base.ResetAllSkillsIsPlayingAnimation ();
	}
	public void DeathCheckEnemy() {
		base.DeathCheck ();
	}
	
	public virtual void DeadEnemy(){
		Dead();

	}
}
