/*
 * Serializable combat data. DamageClass gives an attack's damage range and its hit and critical
 * rate points; CharacterAttribute holds a unit's hp, energy, defence points and a DamageClass
 * bonus. Both have add and remove, which apply or undo a modifier field by field, so removing what
 * was added restores the prior values. AttackResultClass reports one hit's outcome, UIButtonGroup
 * names integer ids, and StageInformationClass describes a stage.
 */
using UnityEngine;

namespace cityFighter
{
    [System.Serializable]
    public class DamageClass
    {
        public float MinDamage;
        public float MaxDamage;
        /// <summary>
        /// Rate points are compared with rolls of 0..99 after the target's matching Anti point is
        /// subtracted.
        /// </summary>
        public float CritRatePoint;
        /// <summary>
        /// Percent of extra damage on a critical, e.g. 50 means 1.5 times damage before the
        /// defender's AntiCritDamagePoint is taken off.
        /// </summary>
        public float CritMultiplePoint;
        public float HitRatePoint;
        public GameObject Source = null;    //-- Caster
        public GameObject Target = null;    //-- Damage taker

        //-- constructor
        public DamageClass()
        {
        }

        /// <summary>
        /// Float Random.Range includes both ends, so MinDamage 10 and MaxDamage 20 can yield any
        /// value from 10 to 20, a new one on each read.
        /// </summary>
        public float Damage
        {
            get
            {
                return Random.Range(MinDamage, MaxDamage);
            }
        }

        /// <summary>
        /// Source and Target are left untouched; remove subtracts exactly the fields this adds.
        /// </summary>
        public void add( DamageClass modifyDmg )
        {
            MinDamage += modifyDmg.MinDamage;
            MaxDamage += modifyDmg.MaxDamage;
            CritRatePoint += modifyDmg.CritRatePoint;
            CritMultiplePoint += modifyDmg.CritMultiplePoint;
            HitRatePoint += modifyDmg.HitRatePoint;
        }

        public void remove(DamageClass modifyDmg)
        {
            MinDamage -= modifyDmg.MinDamage;
            MaxDamage -= modifyDmg.MaxDamage;
            CritRatePoint -= modifyDmg.CritRatePoint;
            CritMultiplePoint -= modifyDmg.CritMultiplePoint;
            HitRatePoint -= modifyDmg.HitRatePoint;
        }

    }

    [System.Serializable]
    public class CharacterAttribute
    {
        public float hp;
        public float hpLimit;
        public float energy;
        public float energyLimit;
        /// <summary>
        /// Defence points each cancel the attacker's matching point one for one.
        /// </summary>
        public float AntiCritRatePoint = 0;
        public float AntiCritDamagePoint = 0;
        public float AntiHitRatePoint = 0;
        public DamageClass UnitDamageBonus;

        //-- constructor
        public CharacterAttribute()
        {

        }

        /// <summary>
        /// UnitDamageBonus must be non-null on both objects, or add and remove throw.
        /// </summary>
        public void add(CharacterAttribute modifyAttri)
        {
            // Current hp shifts along with hpLimit, so raising the limit by 50 also heals 50.
            hp += modifyAttri.hp;
            hpLimit += modifyAttri.hpLimit;
            energy += modifyAttri.energy;
            energyLimit += modifyAttri.energyLimit;
            AntiCritRatePoint += modifyAttri.AntiCritRatePoint;
            AntiCritDamagePoint += modifyAttri.AntiCritDamagePoint;
            AntiHitRatePoint += modifyAttri.AntiHitRatePoint;
            UnitDamageBonus.add(modifyAttri.UnitDamageBonus);
        }

        public void remove(CharacterAttribute modifyAttri)
        {
            hp -= modifyAttri.hp;
            hpLimit -= modifyAttri.hpLimit;
            energy -= modifyAttri.energy;
            energyLimit -= modifyAttri.energyLimit;
            AntiCritRatePoint -= modifyAttri.AntiCritRatePoint;
            AntiCritDamagePoint -= modifyAttri.AntiCritDamagePoint;
            AntiHitRatePoint -= modifyAttri.AntiHitRatePoint;
            UnitDamageBonus.remove(modifyAttri.UnitDamageBonus);
        }


    }

    public class AttackResultClass
    {
        public float damage = 0;
        public bool isHit = false;
        public bool isCrit = false;

        /// <summary>
        /// This default stands for a missed hit or a target that was already dead.
        /// </summary>
        public AttackResultClass()
        {
            damage = 0;
            isHit = false;
            isCrit = false;
        }

        public AttackResultClass(float d, bool hit, bool crit)
        {
            damage = d;
            isHit = hit;
            isCrit = crit;
        }

        public class Talent
        {

        }
    }

    /// <summary>
    /// Fixed ids 0 to 4 exposed as read-only properties.
    /// </summary>
    public static class UIButtonGroup
    {
        public static int None { get { return 0; } }
        public static int Battle { get { return 1; } }
        public static int Map { get { return 2; } }
        public static int LevelUP { get { return 3; } }
        public static int GameOver { get { return 4; } }
    }

    [System.Serializable]
    public class StageInformationClass
    {
        public int nodeQty;
        public GameObject mapNodePrefab;
        public GameObject BossEnemy;
    }
}
