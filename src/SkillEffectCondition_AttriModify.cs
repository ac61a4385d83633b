/*
 * Adds modifyAttri to the target unit's attributes on Start. When AutoRemove is set and remainTime
 * runs out, it subtracts the same values, leaves the on-damage list and destroys itself.
 */
using UnityEngine;
using cityFighter;
public class SkillEffectCondition_AttriModify : SkillEffectCondition {
    public CharacterAttribute modifyAttri;
    void Start () {
        Unit targetUnit = target.transform.GetComponent<Unit> ();
        targetUnit.attri.add (modifyAttri);
    }
    
    // Update is called once per frame
    void Update () {
        AutoRemoveFunction() ;
    }

    public override void AutoRemoveFunction(){
        if (AutoRemove) {
            remainTime-= Time.deltaTime;
            if(remainTime<=0 ){
                RemoveFromActivateOnDamageSkillList();
                Unit targetUnit = target.transform.GetComponent<Unit> ();
                targetUnit.attri.remove (modifyAttri);
                Destroy(gameObject);
            }
        }
    }
}
