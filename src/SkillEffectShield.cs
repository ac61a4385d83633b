using UnityEngine;
using cityFighter;

public class SkillEffectShield : SkillEffectCondition {

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        AutoRemoveFunction();
	}

    /// <summary>
    /// Every hit routed through this effect gets a HitRatePoint of 0; the other damage fields stay
    /// unchanged.
    /// </summary>
    public override DamageClass ActivateOnDamage(DamageClass damage){
        damage.HitRatePoint = 0;
        return damage;
    }
}
