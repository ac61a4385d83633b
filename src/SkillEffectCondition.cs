/*
 * Stays in a unit's ActivateOnDamageSkillList as a lasting effect; its empty Start replaces
 * SkillEffect's, so it deals no hit when spawned.
 */
using UnityEngine;
using cityFighter;
public class SkillEffectCondition : SkillEffect {

    public bool AutoRemove;
    public float remainTime;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        AutoRemoveFunction();
	}

    public void RemoveFromActivateOnDamageSkillList(){
        Unit targetUnit = target.transform.GetComponent<Unit> ();

        targetUnit.ActivateOnDamageSkillList.Remove (gameObject);

        Debug.Log(gameObject + "remove from "+ targetUnit);

    }

    virtual public void AutoRemoveFunction(){
        if (AutoRemove) {
            remainTime-= Time.deltaTime;
            // The effect leaves the list before it is destroyed, so the list keeps no reference to
            // it.
            if(remainTime<=0 ){
                RemoveFromActivateOnDamageSkillList();
                Destroy(gameObject);
            }
        }
    }
}
