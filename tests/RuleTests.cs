/*
 * Tests combat, healing, levelling and talent rules on GameObjects that each test builds itself.
 * The helpers make units at 100 of 100 hp and fire a fixed 10-point attack at the unit itself. The
 * hit and crit points are picked so that each outcome is forced, and the tests check the result
 * flags, the damage and the hp that follows.
 */
using cityFighter;
using UnityEngine;
using Xunit;

/// <summary>The rules under the jobs, on objects that the test builds in a fresh engine.</summary>
public class RuleTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so the engine is reset before every test.
    /// </summary>
    public RuleTests() { Engine.Reset(); }

    static T MakeUnit<T>() where T : Unit, new()
    {
        var go = new GameObject("Unit");
        go.AddComponent<Animator>();
        T unit = go.AddComponent<T>();
        unit.attri = new CharacterAttribute { hp = 100, hpLimit = 100, UnitDamageBonus = new DamageClass() };
        return unit;
    }

    static AttackResultClass Hit(Unit unit, float hitRate, float critRate)
    {
        // Min and max damage are equal, so a plain hit always deals 10, and a crit with
        // CritMultiplePoint 50 deals 15. The unit is both source and target.
        return unit.Damaged(new DamageClass { MinDamage = 10, MaxDamage = 10, HitRatePoint = hitRate, CritRatePoint = critRate,
            CritMultiplePoint = 50, Source = unit.gameObject, Target = unit.gameObject });
    }

    [Fact]
    public void EnemiesAndThePlayerRollHitsCritsAndMissesAndTakeNothingAt0Hp()
    {
        foreach (Unit unit in new Unit[] { MakeUnit<UnitEnemy>(), MakeUnit<Unit_Player_OldMan>() })
        {
            // A rate of 100 forces an outcome and -1 rules it out, so the three calls give a plain
            // hit, a crit and a miss.
            AttackResultClass normal = Hit(unit, 100, -1), crit = Hit(unit, 100, 100), miss = Hit(unit, -1, 100);
            Assert.Equal(new[] { true, false, true, true, false }, new[] { normal.isHit, normal.isCrit, crit.isHit, crit.isCrit, miss.isHit });
            Assert.Equal(new float[] { 10, 15, 0 }, new[] { normal.damage, crit.damage, miss.damage });
            // 100 - 10 - 15 - 0 = 75.
            Assert.Equal(75, unit.attri.hp);
            unit.attri.hp = 0;
            // At 0 hp even a forced hit and crit reports no hit, and hp does not go below 0.
            Assert.False(Hit(unit, 100, 100).isHit);
            Assert.Equal(0, unit.attri.hp);
        }
    }

    [Fact]
    public void AShieldOnTheDamageListTurnsHitsIntoMisses()
    {
        Unit_Player_OldMan player = MakeUnit<Unit_Player_OldMan>();
        player.attri.AntiHitRatePoint = 1;
        var passOn = new GameObject("Pass On");
        passOn.AddComponent<SkillEffect>();
        var shield = new GameObject("Shield");
        shield.AddComponent<SkillEffectShield>();
        // A plain SkillEffect comes first in the list, so the shield still takes effect when it is
        // not the first entry.
        player.ActivateOnDamageSkillList.Add(passOn);
        player.ActivateOnDamageSkillList.Add(shield);
        Assert.False(Hit(player, 100, -1).isHit);
        Assert.Equal(100, player.attri.hp);
    }

    [Fact]
    public void HealClampsAndThePlayersLowHealthLineComesAndGoes()
    {
        Unit_Player_OldMan player = MakeUnit<Unit_Player_OldMan>();
        TweenAlpha overlay = new GameObject("Overlay").AddComponent<TweenAlpha>();
        overlay.enabled = false;
        player.dyingEffectObj = overlay.gameObject;
        // Healing at full hp clamps: 100 + 50 stays at 100.
        player.Heal(50);
        Assert.Equal(100, player.attri.hp);
        player.attri.hp = 40;
        // This leaves 40 - 10 = 30 hp, which the next assertion treats as dying.
        Hit(player, 100, -1);
        Assert.True(player.isDying && overlay.enabled);
        player.Heal(0);
        Assert.True(overlay.enabled);
        // At 31 hp the dying state and the overlay both turn off.
        player.Heal(1);
        Assert.False(player.isDying || overlay.enabled);
        // A negative heal lowers hp but clamps at 0.
        player.Heal(-500);
        Assert.Equal(0, player.attri.hp);
    }

    [Fact]
    public void LevelUpNeedsTheExpOfTheNextLevelsRow()
    {
        new GameObject("loot").AddComponent<loot>();
        LevelUPinCombat levels = new GameObject("Level Up").AddComponent<LevelUPinCombat>();
        levels.upgradeTable = new LevelUPinCombat.upgradeTableClass[4];
        // The rows require 0, 40, 80 and 120 exp.
        for (int i = 0; i < 4; i++) levels.upgradeTable[i] = new LevelUPinCombat.upgradeTableClass { requiredExp = i * 40 };
        loot.instance.exp = 79;
        // At the starting level the threshold is the 80 row, so 79 falls short and 80 is enough.
        Assert.False(levels.isLevelUP);
        loot.instance.exp = 80;
        Assert.True(levels.isLevelUP);
        levels.Level = 2;
        // At level 2 the next row needs 120, so 80 no longer qualifies.
        Assert.False(levels.isLevelUP);

        // On the last row there is no next level, and the bar measures against that row.
        levels.Level = 3;
        loot.instance.exp = 200;
        Assert.False(levels.isLevelUP);
        levels.EXPBar = new GameObject("EXPBAR");
        levels.EXPBar.AddComponent<UIProgressBar>();
        // The child must be called "Label", because the assertion looks it up by that name.
        new GameObject("Label").AddComponent<UILabel>().transform.parent = levels.EXPBar.transform;
        levels.updateEXPBar();
        Assert.Equal("EXP : 200 / 120", levels.EXPBar.transform.FindChild("Label").GetComponent<UILabel>().text);
    }

    static GameObject Talent(params GameObject[] preTalents)
    {
        var go = new GameObject("Talent");
        go.AddComponent<Talent>().preTalentObj = preTalents;
        return go;
    }

    [Fact]
    public void APreTalentCheckNeedsEveryPrerequisite()
    {
        CharacterData data = new GameObject("CharacterData").AddComponent<CharacterData>();
        GameObject first = Talent(), second = Talent(), both = Talent(first, second);
        // A talent with no prerequisites passes even when nothing is owned.
        Assert.True(data.isOwnedPreTalent(first));
        data.addIntoOwnedTalentList(second);
        Assert.False(data.isOwnedPreTalent(both));
        data.OwnedTalentList.Clear();
        data.addIntoOwnedTalentList(first);
        // Owning only some of the prerequisites fails, whichever one is missing.
        Assert.False(data.isOwnedPreTalent(both));
        data.addIntoOwnedTalentList(second);
        Assert.True(data.isOwnedPreTalent(both));
    }
}
