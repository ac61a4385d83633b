/*
 * A buy button that starts disabled. When pressed, it charges the talent's price from loot gold,
 * records the talent as owned, refreshes the selected button's label and detail area, and saves.
 */
using UnityEngine;

public class TalentButtonBuy : TalentButton {
	public TalentButtonSelect onSelectButton;

	// Use this for initialization
	protected override void Start () {
		GetComponent<UIButton>().isEnabled = false;
	}
	public void buyTalent(){
		talent = talentPrefab.transform.GetComponent<Talent>();
		// The same three conditions that checkRequireCondition uses to enable this button: enough
		// gold, not owned yet, and pre-talents owned.
		if (loot.instance.gold >= talent.price && !CharacterData.instance.isInOwnedTalentList(talentPrefab) && CharacterData.instance.isOwnedPreTalent(talentPrefab)) {
			loot.instance.gold -= talent.price;
			CharacterData.instance.addIntoOwnedTalentList(talentPrefab);
			onSelectButton.labelUpdate();
			onSelectButton.descAreaUpdate();
			CharacterData.instance.save();
		}
	}
}
