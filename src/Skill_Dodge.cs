/*
 * A dodge skill limited by charges. Each cast spends one charge, and while in battle and below the
 * limit a charge refills every reloadTime seconds. Each frame the linked UI button is enabled only
 * while a charge remains, and its CDMASK sprite shows reload progress.
 */
using UnityEngine;

public class Skill_Dodge : Skill {
	GameObject LinkedButton;
	UIButton LinkedButtonUIButton;
	public int ammun = 1;
	public int ammunLimit = 1;
	public float reloadTime = 1.5f;
	public float reloadTimeRemain = 1.5f;


	protected override void Start () {
		LinkedButton = GameObject.Find(buttonNoToButtonName(skillNo));
		LinkedButtonUIButton = LinkedButton.transform.GetComponent<UIButton>();
	}
	// Update is called once per frame
	void Update () {
		if (ammun < ammunLimit && MapController.instance.isInBattle) {
			reloadAmmun();
		}
		isAvaliable = checkIfAvaliable();
		LinkedButtonUIButton.isEnabled = isAvaliable;
		CDMaskFunction();
	}
	protected void CDMaskFunction(){
		GameObject CDMask = LinkedButton.transform.FindChild("CDMASK").gameObject;
		UISprite CDMaskSprite = CDMask.transform.GetComponent<UISprite>();
		// The fill grows from 0 at a fresh reload to 1 as reloadTimeRemain reaches zero; with 1.5
		// s total and 0.5 s left it is 0.667. When charges are full, reloadTimeRemain sits at
		// reloadTime, so the fill shows 0.
		CDMaskSprite.fillAmount = (reloadTime - reloadTimeRemain) / reloadTime;
	}
	protected void reloadAmmun(){
		reloadTimeRemain -= Time.deltaTime;
		if (reloadTimeRemain <= 0 && ammun < ammunLimit){
			ammun ++;
			ammun = Mathf.Clamp(ammun, 0 ,ammunLimit);
			reloadTimeRemain = reloadTime;
		}
	}
	protected bool checkIfAvaliable() {
		if (ammun <= 0){
			return false;
		}
		return true;
	}
	public override void cast(){
		base.cast();
		ammun --;
	}
}
