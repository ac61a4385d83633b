/*
 * A talent that, when activated, sets the named bool parameter on the player's Animator to true.
 */
using UnityEngine;

public class TalentActivateSkill : Talent {
	public string animatorParemeterName;

	public override void activate(){
		Animator animator = player.transform.GetComponent<Animator>();
		animator.SetBool(animatorParemeterName, true);
		base.activate();
	}
}
