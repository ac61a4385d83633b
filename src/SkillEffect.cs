/*
 * Deals a single hit. On Start it copies target into dmgAttri, adds the source unit's damage
 * bonus, calls Damaged on the target and destroys itself in the same frame. ActivateOnDamage
 * passes damage through unchanged here, for subclasses to override.
 */
using UnityEngine;
using cityFighter;

public class SkillEffect : MonoBehaviour {

    public GameObject target;
    public DamageClass dmgAttri;
    public GameObject VisualEffectPrefab;
    private Unit owner;
    public int indexInAODSkillList = 100;

	// Use this for initialization
	void Start () {
        dmgAttri.Target = target;
        owner = dmgAttri.Source.transform.GetComponent<Unit>();
        attackTarget();
        Destroy(gameObject);
	}
	
	// Update is called once per frame
    void Update () {
	
	}

    virtual protected void attackTarget(){
        Unit unit = target.transform.GetComponent<Unit>();
        if(unit != null){
            dmgAttri.add(owner.attri.UnitDamageBonus);
            unit.Damaged(dmgAttri);
        }
    }

    public virtual DamageClass ActivateOnDamage(DamageClass damage){
        return damage;
    }

}
