/*
 * Player unit that resolves each incoming hit with two rolls out of 100, one for hitting and one
 * for a critical, subtracts the damage from attri.hp, shows a floating number and refreshes the HP
 * bar. When hp falls to 30% of hpLimit or less, a dying flag is set and the alpha tween on
 * dyingEffectObj is switched on. Heal clears both once hp climbs back above that line. Start runs
 * base setup, draws the bar, then binds every owned talent to this object and activates it. Dead
 * runs the base handling and then ends the game through MapController.
 */
using cityFighter;
using UnityEngine;

public class Unit_Player_OldMan : Unit {

    /// <summary>
    /// Holds the TweenAlpha used as the dying overlay; when null, dying and recovery change no
    /// visuals.
    /// </summary>
    public GameObject dyingEffectObj;
	/// <summary>
	/// Optional; when null, updateHPBar does nothing. It needs a child named "Label" with a
	/// UILabel.
	/// </summary>
	public UIProgressBar UI_HPBar;

    // Use this for initialization
    protected override void Start () {
        base.Start();
        updateHPBar();

        // init Talent for this character
        loadTalent();
	}

    /// <summary>
    /// When hp is already 0 or below, no roll is made and the default result (0 damage, not hit,
    /// not crit) is returned.
    /// </summary>
    public override AttackResultClass Damaged(cityFighter.DamageClass damage)
    {
        Animator anim = transform.GetComponent<Animator>();
        AttackResultClass attackResult = new AttackResultClass();

        if (this.attri.hp > 0)
        {
            // On-damage skills may replace the damage object, so this runs before any roll reads
            // its rate points.
            damage = CheckActivateOnDamageSkillList(damage);
            //========== check hit-rate and calculat damage
            int randomIndex = UnityEngine.Random.Range(0, 100);
            int critRandomIndex = UnityEngine.Random.Range(0, 100);
            // With HitRatePoint 90 and AntiHitRatePoint 20, rolls 0..70 hit, a 71 in 100 chance; a
            // difference of 99 or more always hits.
            if (randomIndex <= (damage.HitRatePoint - attri.AntiHitRatePoint))  //-- means attack hit
            {
                // Damage draws a new random value on each read, so it is read once and reused.
                float recvDamage = damage.Damage;
                Debug.Log(damage.Source.ToString() + " attack " + damage.Target.ToString() + "hit (" + randomIndex + "/" + damage.HitRatePoint +")");
                // Starts the hit animation only while no skill animation is playing, so a skill
                // animation is not cut off.
                if (IsPlayingSkillAnimation() == false)
                {
                    anim.SetTrigger("getDamage");
                }
                
                //-- check is critical or not
                if (critRandomIndex <= (damage.CritRatePoint - attri.AntiCritRatePoint))  //-- determin is critical or not
                {
                    // The points act as a percent bonus: CritMultiplePoint 150 and
                    // AntiCritDamagePoint 50 give 1 + 100/100 = 2, so 10 damage becomes 20.
                    recvDamage = recvDamage * (1 + ((damage.CritMultiplePoint - attri.AntiCritDamagePoint)/100) );
                    
                    attri.hp -= recvDamage;
                    Debug.Log("Critical damage :" + recvDamage);
                    attackResult = new AttackResultClass(recvDamage, true, true);
                    if (hudText != null)
                    {
                        hudText.Add(attackResult.damage, Color.yellow, 1f);
                    }
                    
                }
                else //--- normal attack
                {
                    
                    attri.hp -= recvDamage;
                    Debug.Log("Normal damage :" + recvDamage);
                    attackResult = new AttackResultClass(recvDamage, true, false);

                    if (hudText != null)
                    {
                        hudText.Add(attackResult.damage, Color.white, 1f);
                    }
                }

				updateHPBar();

                // With hpLimit 200 this fires at 60 or below, and again on every later hit while
                // below.
                if (attri.hp <= attri.hpLimit * 0.3)
                {
                    dying();
                }

				DeathCheck ();                
            }// if (randomIndex <= damage.HitRatePoint - attri.AntiHitRatePoint)
            else
            {
                Debug.Log(damage.Source.ToString() + " attack " + damage.Target.ToString() + "miss (" + randomIndex + "/" + damage.HitRatePoint + ")");
                attackResult = new AttackResultClass(0, false, false);
                if (hudText != null)
                {
                    hudText.Add("miss", Color.red, 1f);
                }
            }

        }// if (this.attri.hp > 0)
        return attackResult;
    }

    void dying()
    {
        isDying = true;
        dyingVisualEffect(true);
    }

    void dyingVisualEffect(bool on)
    {
        if (dyingEffectObj != null)
        {
            if (on)
            {
                TweenAlpha ta = dyingEffectObj.transform.GetComponent<TweenAlpha>();
                ta.enabled = true;
            }
            else
            {
                TweenAlpha ta = dyingEffectObj.transform.GetComponent<TweenAlpha>();
                // Alpha goes back to 0 before the tween stops, so the overlay is left hidden.
                ta.value = 0;
                ta.enabled = false;
            }
        }
    }

    public override void Heal(float healPoint)
    {
        base.Heal(healPoint);

        // Recovery needs hp strictly above 30%, so hp exactly at the line keeps the dying state.
        if (isDying == true && attri.hp > attri.hpLimit * 0.3)
        {
            Debug.Log("recover from dying");
            isDying = false;
            dyingVisualEffect(false);
        }

        updateHPBar();
    }
    
	public void updateHPBar(){
		if (UI_HPBar != null) {
			UI_HPBar.value = attri.hp / attri.hpLimit;
			UILabel HPtext = UI_HPBar.transform.FindChild ("Label").GetComponent<UILabel> ();
			// N0 shows whole numbers with group separators, e.g. 1234.6 prints as 1,235.
			HPtext.text = "HP :" + attri.hp.ToString ("N0") + "/" + attri.hpLimit.ToString ("N0");
		}
	}

    void loadTalent()
    {
        Debug.Log(gameObject + "Talent loaded Qty = " + CharacterData.instance.OwnedTalentList.Count);
        for (int count = 0; count < CharacterData.instance.OwnedTalentList.Count; count++)
        {
            GameObject obj = CharacterData.instance.OwnedTalentList[count] as GameObject;
            // Each entry must be a GameObject carrying a Talent component.
            Talent talent = obj.transform.GetComponent<Talent>();
            // The player is assigned before activate, so the talent can refer to this unit when it
            // activates.
            talent.player = this.gameObject;
            Debug.Log(talent);
            talent.activate();
        }
    }

    public override void DeathCheck()
    {
        base.DeathCheck(); 
    }

    public override void Dead()
    {
        base.Dead();
        // Runs only after the base death handling.
        MapController.instance.GameOver();
    }


}
