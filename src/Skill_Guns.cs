/*
 * A gun skill whose shots (ammun) are shown as sprites in a bar under the UI root. ApplyEffect
 * spends one shot and removes the last sprite. While in battle and below ammunLimit, Update counts
 * down reloadTime, then adds a shot, plays sounds[1] and tops up the sprites. Update also enables
 * the linked button only while ammo remains, and fills its CDMASK by reload progress. Start must
 * build the bar before updateAmmunitionSpriteQty, which looks up the bar's Grid child.
 */
using UnityEngine;
using System.Collections;

public class Skill_Guns : Skill {
	public GameObject ammunitionBarPrefab;
	public GameObject ammunitionSpritePrefab;

	/// <summary>
	/// Holds one sprite object per shot shown; updateAmmunitionSpriteQty adds to it and
	/// deductAmmunitionSprite removes from its end.
	/// </summary>
	ArrayList ammunitionSpriteObjList = new ArrayList();
	GameObject ammunitionBarObj;
	GameObject LinkedButton;
	UIButton LinkedButtonUIButton;
	public int ammun = 3;
	public int ammunLimit = 3;
	public float reloadTime = 1.5f;
	public float reloadTimeRemain = 1.5f;


	protected override void Start () {
		instantiateAmmunitionBar ();
		updateAmmunitionSpriteQty ();
		LinkedButton = GameObject.Find(buttonNoToButtonName(skillNo));
		LinkedButtonUIButton = LinkedButton.transform.GetComponent<UIButton>();
	}
	// Update is called once per frame
	protected override void Update () {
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
		CDMaskSprite.fillAmount = (reloadTime - reloadTimeRemain) / reloadTime;
	}
	protected bool checkIfAvaliable() {
		if (ammun <= 0){
			return false;
		}
		return true;
	}
	protected void reloadAmmun(){
		reloadTimeRemain -= Time.deltaTime;
		if (reloadTimeRemain <= 0 && ammun < ammunLimit){
			ammun ++;
			AudioSource audio = GetComponent<AudioSource>();
			if(audio != null){
				audio.clip = sounds[1];
				audio.Play();
			}
			ammun = Mathf.Clamp(ammun, 0 ,ammunLimit);
			// The countdown restarts at the full reloadTime, so any time left over past zero in
			// this frame is dropped.
			reloadTimeRemain = reloadTime;
			updateAmmunitionSpriteQty();
		}
	}
	public override void cast(){
		base.cast();

	}
	/// <summary>
	/// Ammo is spent here rather than in cast, so the button stays enabled between cast and
	/// ApplyEffect while at least one shot remains.
	/// </summary>
	public override void ApplyEffect(){
		base.ApplyEffect();
		ammun --;
		deductAmmunitionSprite(1);
	}
	protected void instantiateAmmunitionBar(){
		// The bar is parented under UI Root and placed at the UIEnergyBarLocation object's world
		// position, at unit scale.
		Transform EnergyBarLocation = GameObject.Find("UIEnergyBarLocation").transform;
		ammunitionBarObj = (GameObject)Instantiate(ammunitionBarPrefab);
		ammunitionBarObj.transform.parent = GameObject.Find("UI Root").transform;
		ammunitionBarObj.transform.position = EnergyBarLocation.position;
		ammunitionBarObj.transform.localScale = new Vector3 (1f, 1f, 1f);
	}
	protected void updateAmmunitionSpriteQty(){
		// Only adds the difference between ammun and the sprites already shown; for example, ammun
		// 4 with 3 sprites adds one. A zero or negative difference adds nothing and removes
		// nothing.
		int amount = ammun - ammunitionSpriteObjList.Count;
		Transform EnergyBarGrid = ammunitionBarObj.transform.FindChild("Grid");
		for (int i = 0; i < amount; i++) {
			GameObject ammunitionSpriteObj = (GameObject)Instantiate(ammunitionSpritePrefab);
			UISprite ammunitionSprite = ammunitionSpriteObj.transform.GetComponent<UISprite>();
			ammunitionSpriteObj.transform.parent = EnergyBarGrid;
			ammunitionSpriteObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			EnergyBarGrid.GetComponent<UIGrid>().enabled = true;
			ammunitionSprite.enabled = true;
			ammunitionSpriteObjList.Add(ammunitionSpriteObj);
		}
	}
	protected void deductAmmunitionSprite(int no){
		//remove from array
		for (int i = 0; i < no; i++) {
			// Takes from the end of the list, the most recently added sprite, so the list must
			// hold at least no entries.
			GameObject ammunitionSpriteObj = ammunitionSpriteObjList[ammunitionSpriteObjList.Count-1] as GameObject;
			Destroy(ammunitionSpriteObj);
			ammunitionSpriteObjList.RemoveAt(ammunitionSpriteObjList.Count-1);

		}
		Transform EnergyBarGrid = ammunitionBarObj.transform.FindChild("Grid");
		EnergyBarGrid.GetComponent<UIGrid>().enabled = true;
	}
}
