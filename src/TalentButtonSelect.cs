/*
 * A selectable talent button that drives the shared detail area. OnSelected clears the highlight
 * on the previously selected button, then makes this one the buy button's selection and target
 * prefab, writes the name and description, and highlights itself. descAreaUpdate runs
 * checkRequireCondition to enable or disable the buy button, show the notes in NotifyLabel, and
 * label the button with Owned or the price.
 */
using UnityEngine;

public class TalentButtonSelect : TalentButton {
	public UILabel talentDescLabel;
	public GameObject buttonBuy;
	
	UISprite selectedSprite;

	public void OnSelected(){
		//talent + talentPrefab
		Talent talentTemp = talentPrefab.transform.GetComponent<Talent>();
		//detail Area
		if(buttonBuy == null)
			buttonBuy = GameObject.Find("ButtonBuyTalent");
		if(talentDescLabel == null)
			talentDescLabel = GameObject.Find("TalentDescribeAreaLabel").transform.GetComponent<UILabel>();
		// Needs buttonBuy to be resolved first, which the lookup above does when it is unset.
		descAreaUpdate();

		//talent name + desc
		TalentButtonBuy buyButton = buttonBuy.transform.GetComponent<TalentButtonBuy>();
		// When an earlier selection exists, its highlight is turned off first, so only one button
		// stays highlighted.
		if (buyButton.onSelectButton != null) {
				disableSelectVisualEffect(buyButton.onSelectButton.gameObject);
		}
		buyButton.onSelectButton = this;
		talentDescLabel.text = talentTemp.talentName + "\r\n     " + talentTemp.talentDesc;
		//visual effect
		enableSelectVisualEffect ();

		//declare related objama
		buyButton.talentPrefab = talentPrefab;
		labelUpdate ();

	}
	public void enableSelectVisualEffect(){
		GameObject selectedSpriteObj = transform.FindChild ("selected").gameObject;
		if (selectedSpriteObj != null)
			selectedSpriteObj.SetActive (true);
	}
	public void disableSelectVisualEffect(GameObject buttonObj){
		GameObject selectedSpriteObj = buttonObj.transform.FindChild ("selected").gameObject;
		Debug.Log (selectedSpriteObj);
		if (selectedSpriteObj != null)
			selectedSpriteObj.SetActive (false);
	}
	public void descAreaUpdate(){
		
		talentRequireCheck returnstruct = checkRequireCondition();
		
		//show button to buy or no
		UIButton buttonBuyButton = buttonBuy.transform.GetComponent<UIButton>();
		buttonBuyButton.enabled = returnstruct.allowToBuy;
		
		//notify label
		UILabel notifyLabel = GameObject.Find("NotifyLabel").transform.GetComponent<UILabel>();
		notifyLabel.text = returnstruct.notifyInformation;
		
		buttonBuyButton.isEnabled = returnstruct.allowToBuy;
		
		UILabel buyButtonLabel = buttonBuy.transform.FindChild("Label").transform.GetComponent<UILabel>();
		if(CharacterData.instance.isInOwnedTalentList(talentPrefab)){
			buyButtonLabel.text = "Owned";
		}
		else{
			// talent was refreshed from talentPrefab by checkRequireCondition at the top of this
			// method.
			buyButtonLabel.text = "$" + talent.price;
		}
	}
	
	/// <summary>
	/// Starts from the gold check, then ANDs in "not owned" and "pre-talents owned"; being owned
	/// blocks the purchase but adds no note. For example, enough gold, not owned and a missing
	/// pre-talent gives false, with only the pre-talent note.
	/// </summary>
	public talentRequireCheck checkRequireCondition(){
		talentRequireCheck returnValue;
		bool isAllowed = false;
		string notify= string.Empty;
		
		talent = talentPrefab.transform.GetComponent<Talent>();
		//check gold enought or not
		if(loot.instance.gold >= talent.price){
			isAllowed = true;
		}
		else{
			isAllowed = false;
			notify += "* Gold not enough\r\n";
		}
		//in owned list check
		if(CharacterData.instance.isInOwnedTalentList(talentPrefab)){
			isAllowed = false;
		}
		else{
			isAllowed = true && isAllowed;
		}
		//pre talent check
		if(CharacterData.instance.isOwnedPreTalent(talentPrefab)){
			isAllowed = true && isAllowed;
		}
		else{
			isAllowed = false;
			notify += "* Required Pre Talent\r\n";
		}
		//set struct
		returnValue.allowToBuy = isAllowed;
		returnValue.notifyInformation = notify;
		
		
		
		return returnValue;
	}
	
	
	/// <summary>
	/// The result of checkRequireCondition: whether buying is allowed, plus the notes for missing
	/// gold or pre-talent, each ending in a line break.
	/// </summary>
	public struct talentRequireCheck{
		public bool allowToBuy;
		public string notifyInformation;
	};
}
