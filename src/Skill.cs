/*
 * Base behaviour for a skill that lives on a child of its unit. cast starts the skill's animation
 * only when the owner's castingSkillNo is 100 or more, and sets that field to skillNo. ApplyEffect
 * spawns skillEffectPrefab on the owner's target. AddIntoActivateOnDamageSkillList instead adds a
 * lasting effect to a unit's on-damage list.
 */
using UnityEngine;

public class Skill : MonoBehaviour {

    public float AutoCastTimeLoop = 5;
    private float AutoCastTimer;

    public bool isAvaliable = true;//not_in_use
    public string animationName;
    public string skillIconName;
    public GameObject skillEffectPrefab;
    public bool isPlayingAnimation;
    public int skillNo;

    public bool isConditionSkill;

    public bool IsSelf;

    public bool AutoCastOn;

    public AudioClip[] sounds;

    Unit owner;

	// Use this for initialization
	protected virtual void Start () {
        // The owning Unit is the parent object, and Update reads it, so the skill must sit under a
        // Unit.
        owner = transform.parent.GetComponent<Unit> ();
	}
	
	// Update is called once per frame
	protected virtual void Update () {
        // The timer runs only while castingSkillNo is 100 or more, and it resets only after a
        // cast: with AutoCastTimeLoop 5, the skill fires after just over 5 seconds of such frames.
        if (AutoCastOn && owner.castingSkillNo>=100) {
            AutoCastTimer+= Time.deltaTime;
            if(AutoCastTimer > AutoCastTimeLoop){
                cast();
                AutoCastTimer = 0;
            }
        }
	}
    public virtual void cast(){
        Unit owner = transform.parent.transform.GetComponent<Unit>();
        Animator anim = transform.parent.transform.GetComponent<Animator> ();
        if (owner.castingSkillNo>=100) {
            owner.castingSkillNo = skillNo;
            isPlayingAnimation = true;
            anim.SetTrigger (animationName);
        }
    }

    public virtual void ApplyEffect(){
        GameObject target = transform.parent.transform.GetComponent<Unit> ().target;
        if (target != null) {
            Vector3 targetPos = target.transform.position;
            // The effect's Start runs after this call returns, so the target and Source set here
            // are in place when it acts.
            GameObject thisSkillEffect = Instantiate (skillEffectPrefab, targetPos, Quaternion.identity) as GameObject;
            thisSkillEffect.transform.GetComponent<SkillEffect> ().target = target;
            thisSkillEffect.transform.GetComponent<SkillEffect> ().dmgAttri.Source =  transform.parent.gameObject;
        }

        AudioSource audio = GetComponent<AudioSource> ();

        if (audio != null) {
            // sounds needs at least one entry whenever an AudioSource is present.
            audio.clip = sounds [0];
            audio.Play ();
        }
    }

    /// <summary>
    /// This overload takes the target directly, does no null check and plays no sound.
    /// </summary>
    public void ApplyEffect(GameObject target){
        Vector3 targetPos = target.transform.position;
        GameObject thisSkillEffect = Instantiate (skillEffectPrefab, targetPos, Quaternion.identity) as GameObject;
        thisSkillEffect.transform.GetComponent<SkillEffect> ().target = target;
        thisSkillEffect.transform.GetComponent<SkillEffect> ().dmgAttri.Source =  transform.parent.gameObject;
    }

    public void AddIntoActivateOnDamageSkillList(){
        GameObject target;
        if (!IsSelf) {

            target = transform.parent.transform.GetComponent<Unit>().target;
        } else {
            target = transform.parent.gameObject;
        }
        if (target == null) return;

        Vector3 targetPos = target.transform.position;
        Unit targetUnit = target.transform.GetComponent<Unit> ();

        GameObject thisSkillEffect = Instantiate (skillEffectPrefab, targetPos, Quaternion.identity) as GameObject;
        Debug.Log(gameObject.ToString() + "instantiate");
        SkillEffect thisSkillEffectCondition = thisSkillEffect.transform.GetComponent<SkillEffect> ();
        thisSkillEffect.transform.parent = transform.parent;
        thisSkillEffectCondition.target = target;
        // Count before Add is the index the effect will take: with two effects already listed, it
        // gets 2.
        thisSkillEffectCondition.indexInAODSkillList = targetUnit.ActivateOnDamageSkillList.Count;

        targetUnit.ActivateOnDamageSkillList.Add (thisSkillEffect);

        AudioSource audio = GetComponent<AudioSource> ();
        if (audio != null) {
            audio.clip = sounds [0];
            audio.Play ();
        }

    }

    protected string buttonNoToButtonName(int no){
        // Only 0 and 1 are valid; any other number throws.
        string[] ButtonName = 	  {"Control - Button_R" , "Control - Button_L"};
        return ButtonName [no];
    }
}
