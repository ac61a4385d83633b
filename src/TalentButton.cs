/*
 * A button for one talent prefab. On Start it marks the label when the talent is owned, and copies
 * the talent's iconName into the sprite and into all three button states.
 */
using UnityEngine;

public class TalentButton : MonoBehaviour {
	public GameObject talentPrefab;
	[HideInInspector]public Talent talent;
	public UILabel nameLabel;
	// Use this for initialization
	protected virtual void Start () {
		labelUpdate ();
		loadIcon();
	}
	
	// Update is called once per frame
	protected virtual void Update () {
	
	}
	public void labelUpdate(){
		// Re-reads talent from the prefab on every call; the label is changed only when the talent
		// is owned and is never set back.
		talent = talentPrefab.transform.GetComponent<Talent>();
		if (talent != null){

			if(nameLabel == null)
				nameLabel = transform.FindChild("Label").transform.GetComponent<UILabel>();
			if(CharacterData.instance.isInOwnedTalentList(talentPrefab)){
				nameLabel.text = "(Owned)";
			}
		}
	}
	public void loadIcon(){
		talent = talentPrefab.transform.GetComponent<Talent>();
		UISprite buttonSprite = GetComponent<UISprite>();
		buttonSprite.spriteName = talent.iconName;
		UIButton button = GetComponent<UIButton>();
		button.normalSprite = talent.iconName;
		button.hoverSprite = talent.iconName;
		button.pressedSprite = talent.iconName;
	}
}
