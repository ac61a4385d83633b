/*
 * The base combat unit. Start spawns one child object per skill prefab, numbers each skill by its
 * index, and sets up a floating HUD text. CastSkill, FindWhichSkillIsPlayingAnimation and
 * ResetAllSkillsIsPlayingAnimation share castingSkillNo, where 100 or more means no skill is
 * casting. Damaged rolls hit and crit against the attacker's rates minus this unit's resistances,
 * lowers hp, shows the number and checks for death. Update faces the target and walks the unit to
 * leaveSceneLocation, then tells MapController to move on.
 */
using UnityEngine;
using System.Collections;

public class Unit : MonoBehaviour {
	public cityFighter.CharacterAttribute attri;
	public GameObject[] skillArraryPrefab;
	public GameObject target;

	[HideInInspector]
	public ArrayList skillArraryObj = new ArrayList();
	public ArrayList ActivateOnDamageSkillList = new ArrayList();
	/// <summary>
	/// The index of the skill whose animation is active; any value of 100 or more means none, which
	/// is what lets CastSkill proceed.
	/// </summary>
	public int castingSkillNo = 100;
	[HideInInspector]
	public bool isDying;
	public float moveSpeed = 10f;
	
	bool isMoving = false;
	int mapButtonNo;

	public Transform defaultLocation;
	public Transform enterSceneLocation;
	public Transform leaveSceneLocation;

	public GameObject hudTextPrefab;
	public HUDText hudText;
	// Use this for initialization
	protected virtual void Start () {

		// skillNo is the index in skillArraryObj, which CastSkill and castingSkillNo rely on.
		for (int i = 0 ; i < skillArraryPrefab.Length; i ++) {
			GameObject skillObj = (GameObject)Instantiate(skillArraryPrefab[i]);
			skillObj.transform.parent = this.transform;
			skillObj.transform.GetComponent<Skill>().skillNo = i;
			skillArraryObj.Add(skillObj);
		}

		SetupHudText ();
	}
	
	// Update is called once per frame
	protected void Update () {
		if (target != null) {
			this.transform.forward = target.transform.position - this.transform.position;
		}
		if (isMoving && transform.position.x < leaveSceneLocation.position.x) {
			transform.Translate(new Vector3(0,0,moveSpeed * Time.deltaTime));
		}
		else if(transform.position.x >= leaveSceneLocation.position.x){
			isMoving = false;
			MapController.instance.PlayerMove(mapButtonNo);
			transform.position = defaultLocation.transform.position;
			Animator animator = transform.GetComponent<Animator>();
			animator.SetBool("move", false);
		}

	}

	public void CastSkill(int skillNo) {
		// Ignored while another skill is casting, or when the chosen skill is not available.
		if (castingSkillNo >= 100) {
			GameObject skillObj = skillArraryObj[skillNo] as GameObject;
			Skill skill = skillObj.transform.GetComponent<Skill>();
			if (skill.isAvaliable) {
				skill.cast ();
			}
		}
	}
	public virtual void FindWhichSkillIsPlayingAnimation() {
		if (castingSkillNo < 100) {
			GameObject skillObj = skillArraryObj[castingSkillNo] as GameObject;
			Skill skill = skillObj.transform.GetComponent<Skill>();
			// Condition skills are registered for later instead of applying their effect now.
			if(skill.isConditionSkill){
				skill.AddIntoActivateOnDamageSkillList();
			}
			else{
				skill.ApplyEffect ();
			}
		}
	}
	public virtual void ResetAllSkillsIsPlayingAnimation() {
				castingSkillNo = 100;
	}
	/// <summary>
	/// True if any skill reports isPlayingAnimation; Damaged then skips the getDamage trigger.
	/// </summary>
	public virtual bool IsPlayingSkillAnimation(){
		for (int i = 0; i < skillArraryObj.Count; i ++){
			GameObject skillObj = skillArraryObj[i] as GameObject;
			Skill skill = skillObj.transform.GetComponent<Skill>();
			if(skill.isPlayingAnimation == true){
				return true;
			}
		}
		return false;
	}
	public virtual cityFighter.AttackResultClass Damaged(cityFighter.DamageClass damage){
		Animator animator = transform.GetComponent<Animator>();

		cityFighter.AttackResultClass result = new cityFighter.AttackResultClass ();
		// A unit with no hp left takes nothing and gets back a default result.
		if(attri.hp > 0){
			// On-damage skills may rewrite the incoming damage before any roll is made.
			damage = CheckActivateOnDamageSkillList(damage);
			// Integer Random.Range gives 0..99, and the <= test makes the chance (rate minus
			// resistance + 1) percent; for example, HitRatePoint 80 against AntiHitRatePoint 10
			// hits on rolls 0..70, 71 in 100.
			int randomIndex = Random.Range(0, 100);
			int critRandomIndex = Random.Range(0, 100);
			//hit check
			if(randomIndex <= (damage.HitRatePoint - attri.AntiHitRatePoint)){

				float totalDmg = damage.Damage;
				Debug.Log(damage.Source + " attack " + damage.Target + "hit (" + randomIndex + "/" + damage.HitRatePoint + ")");
				if(IsPlayingSkillAnimation() == false){
					animator.SetTrigger("getDamage");
				}

				if(critRandomIndex <= (damage.CritRatePoint - attri.AntiCritRatePoint)){
				//damage calculate
					totalDmg *= (1f + ((damage.CritMultiplePoint - attri.AntiCritDamagePoint) / 100f));

					attri.hp -= totalDmg;
					result = new cityFighter.AttackResultClass(totalDmg, true, true);
					if(hudText != null){
						hudText.Add(result.damage, Color.yellow, 1f);
					}
					Debug.Log("Critical damage :" + totalDmg);
				}
				else{
					attri.hp -= totalDmg;
					result = new cityFighter.AttackResultClass(totalDmg, true, false);
					if(hudText != null){
						hudText.Add(result.damage, Color.white, 1f);
					}
					Debug.Log("Normal damage :" + totalDmg);
				}
				DeathCheck ();
			}
			else{
				Debug.Log(damage.Source + " attack " + damage.Target + "miss (" + randomIndex + "/" + damage.HitRatePoint + ")");
				result = new cityFighter.AttackResultClass(0, false, false);
				if(hudText != null){
					hudText.Add("miss", Color.red, 1f);
				}
			}
		}
		return result;
	}
	public virtual void Heal(float healPoint){
		// Clamps into 0..hpLimit, so overheal is dropped and a negative heal cannot push hp below
		// zero.
		attri.hp = Mathf.Clamp(attri.hp + healPoint, 0, attri.hpLimit);
	}
	public cityFighter.DamageClass CheckActivateOnDamageSkillList(cityFighter.DamageClass damage){
		// Each entry's SkillEffect receives the output of the previous one, in list order.
		for (int i = 0 ; i < ActivateOnDamageSkillList.Count ; i ++) {
			GameObject skillObj = ActivateOnDamageSkillList[i] as GameObject;
			SkillEffect effect = skillObj.transform.GetComponent<SkillEffect>();
				damage = effect.ActivateOnDamage(damage);
		}
		return damage;
	}
	public virtual void DeathCheck() {
		Animator animator = transform.GetComponent<Animator>();
		if(attri.hp <= 0){
			animator.SetTrigger("death");
		}
	}
	public void MoveToNextNode(int no){
		Animator animator = transform.GetComponent<Animator>();
		animator.SetBool("move", true);
		isMoving = true;
		mapButtonNo = no;
	}
	public virtual void Dead(){
		// The HUD text lives under UI Root rather than under this unit, so it is destroyed
		// separately.
		Destroy (hudText.gameObject);
		Destroy(this.gameObject);
	}
	public void SetupHudText(){
		if (hudTextPrefab != null) {
			GameObject hudTextObj = (GameObject)Instantiate(hudTextPrefab);
			// Parented under UI Root; UIFollowTarget is what keeps it over this unit.
			hudTextObj.transform.parent = GameObject.Find("UI Root").transform;
			hudTextObj.transform.localScale = new Vector3(1f, 1f, 1f);
			hudText = hudTextObj.transform.GetComponent<HUDText>();
			UIFollowTarget follow = hudTextObj.transform.GetComponent<UIFollowTarget>();
			follow.target = this.gameObject.transform;
		}
	}
}
