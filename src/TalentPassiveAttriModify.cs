/*
 * Adds modifyAttri to the player Unit's attributes, then Heal(0) clamps hp into the possibly
 * changed 0..hpLimit range.
 */
using UnityEngine;

public class TalentPassiveAttriModify : Talent {
	public cityFighter.CharacterAttribute modifyAttri;

	public override void activate(){
		Unit unit = player.transform.GetComponent<Unit>();
		unit.attri.add(modifyAttri);
		unit.Heal(0);
		Debug.Log(unit);
		base.activate();
	}
}
