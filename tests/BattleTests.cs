/*
 * Plays the battle scenes of stage 0 or 1 through Play's helpers and checks what the game scripts
 * leave behind: the node chain, stats from owned talents and level-up items, HUD labels and bars,
 * loot and banking, death, pause and the boss buff. Each test starts from Play's fresh engine and
 * empty save folder, either with NewGameStage0 or with Save followed by clicks on Continue and a
 * stage button. Time moves only through Host.Wait and the helpers built on it, so the waits set
 * how far the battle has run before each assertion.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
    [Fact]
    public void BattleStartBuildsTheChainAppliesOwnedTalentsAndDrawsTheBars()
    {
        // This save has progress 0, gold 0 and five owned talents. The asserts below expect them
        // to raise max HP to 130 (the other tests expect 100) and to give four rounds, a 0.7 s
        // reload, the Leech Shot effect, a 2 s dodge reload and the fury animator flag.
        Save(0, 0, "Vitality", "Light Step", "Buckshot", "Marksman", "Fury");
        Host.Click("Continue");
        Host.Click("Stage 0");
        Assert.Equal(3, MapController.instance.MapNodes.Count);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i == 2, Node(i).isEndNode);
            for (int j = 0; j < i; j++)
                Assert.True(Vector3.Distance(Node(i).transform.position, Node(j).transform.position) >= 30);
        }
        // Instantiate names copies with a (Clone) suffix, so this finds the active terrain spawned
        // from node 0's prefab.
        Assert.NotNull(GameObject.Find(Node(0).TerrainPrefab.name + "(Clone)"));
        Assert.Equal("Field Theme", Music);
        Assert.Same(Player.gameObject, Enemy.target);
        // One frame after the player is moved to z = 5 is enough for the facing checked below to
        // reflect the new position.
        Player.transform.position = new Vector3(0, 0, 5);
        Host.Wait(Host.FrameTime);
        Assert.True(Player.transform.forward.z < 0 && Enemy.transform.forward.x < 0 && Enemy.transform.forward.z > 0);
        Assert.True(Active("Battle Buttons"));
        Assert.False(Active("Move Buttons"));

        Assert.Equal(130, Player.attri.hpLimit);
        Assert.Equal(new[] { 4, 4 }, new[] { Gun.ammunLimit, Gun.ammun });
        Assert.Equal(0.7, Gun.reloadTime, 3);
        Assert.Equal("Leech Shot", Gun.skillEffectPrefab.name);
        Assert.Equal(2, Dodge.reloadTime);
        Assert.True(Player.GetComponent<Animator>().GetBool("fury"));
        Assert.Equal("HP :130/130", Text("HP Bar", "Label"));
        // The bar value is a fraction of max HP, so 130/130 gives 1.
        Assert.Equal(1, Host.Find("HP Bar").GetComponent<UIProgressBar>().value);
        Assert.Equal("EXP : 0 / 40", Text("EXPBAR", "Label"));
        Assert.Equal("0", Text("MoneyLabel", "Label"));
        Assert.Equal(4, Rounds());
    }

    /// <summary>
    /// This counts the direct children of Grid under the Ammo Bar clone. The tests read it as the
    /// number of loaded rounds shown, which starts at 4 here, equal to Gun.ammun.
    /// </summary>
    static int Rounds() { return Host.Find("Ammo Bar(Clone)").transform.FindChild("Grid").childCount; }

    [Fact]
    public void ShootingHurtsTheEnemySpendsRoundsAndReloadsInBattle()
    {
        NewGameStage0();
        UnitEnemy enemy = Enemy;
        Shoot();
        Assert.True(enemy.attri.hp < 16);
        // One shot takes the bar to two rounds. Two more leave the R button disabled, yet a click
        // still reaches the player, and after 0.5 s the button is enabled again with one round
        // shown.
        Assert.Equal(2, Rounds());
        Shoot();
        Shoot();
        Assert.False(Host.Find("Control - Button_R").GetComponent<UIButton>().isEnabled);
        Host.Click("Control - Button_R");
        Assert.Equal(100, Player.castingSkillNo);
        Host.Wait(0.5f);
        Assert.True(Host.Find("Control - Button_R").GetComponent<UIButton>().isEnabled);
        Assert.Equal(1, Rounds());
    }

    [Fact]
    public void TheLeechShotHealsItsShooter()
    {
        Save(0, 0, "Buckshot");
        Host.Click("Continue");
        Host.Click("Stage 0");
        // Waiting until the player has been hit first leaves room below the 100 HP cap, so a heal
        // can show.
        WaitUntil(() => Player.attri.hp < 100, 10);
        float hp = Player.attri.hp, enemyHp = Enemy.attri.hp;
        UnitEnemy enemy = Enemy;
        // This shoots up to ten times and stops at the first shot that lowers the enemy's HP,
        // since a shot may leave it unchanged.
        for (int shots = 0; shots < 10 && enemy.attri.hp == enemyHp; shots++) Shoot();
        Assert.True(Player.attri.hp > hp);
        // The heal is half the damage dealt, capped at 100. For example, with hp 90 and a 6 HP
        // hit, Math.Min(100, 90 + 6 / 2) gives 93.
        Assert.Equal(Math.Min(100, hp + (enemyHp - enemy.attri.hp) / 2), Player.attri.hp, 3);
    }

    [Fact]
    public void TheDodgeShieldMakesEnemyHitsMissUntilItExpires()
    {
        NewGameStage0();
        Host.Click("Control - Button_L");
        // 0.2 s after the L button, the shield effect is the first entry of the player's on-damage
        // list, and the button stays disabled while it lasts.
        Host.Wait(0.2f);
        Assert.IsType<SkillEffectShield>(((GameObject)Player.ActivateOnDamageSkillList[0]).GetComponent<SkillEffect>());
        Assert.False(Host.Find("Control - Button_L").GetComponent<UIButton>().isEnabled);
        // 2.5 s later the enemy is mid-attack yet HP is still 100, so its hit did no damage under
        // the shield. 0.6 s more empties the list and re-enables the button.
        Host.Wait(2.5f);
        Assert.True(Enemy.IsPlayingSkillAnimation());
        Assert.Equal(100, Player.attri.hp);
        Host.Wait(0.6f);
        Assert.Empty(Player.ActivateOnDamageSkillList);
        Assert.True(Host.Find("Control - Button_L").GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void EnemyHitsLowerTheHpBarAndThe30PercentOverlayComesAndGoes()
    {
        NewGameStage0();
        TweenAlpha overlay = Host.Find("Dying Overlay").GetComponent<TweenAlpha>();
        WaitUntil(() => Player.attri.hp < 100, 10);
        // The bar is hp over the 100 cap, so 85 HP reads 0.85, and the label formats hp with N0,
        // without decimals.
        Assert.Equal(Player.attri.hp / 100, Host.Find("HP Bar").GetComponent<UIProgressBar>().value, 3);
        Assert.Equal("HP :" + Player.attri.hp.ToString("N0") + "/100", Text("HP Bar", "Label"));
        Assert.False(overlay.enabled);
        // Up to 60 s of enemy hits may pass before HP reaches 30 or less, and at that point the
        // overlay's tween must be enabled.
        WaitUntil(() => Player.attri.hp <= 30, 60);
        Assert.True(overlay.enabled);
        // Clearing the node brings the level-up row, and Upgrade 2 ("Restore all HP" in the
        // level-up test) refills HP to 100, which must switch the overlay off again.
        ClearNode();
        Host.Click("Upgrade 2");
        Assert.Equal(100, Player.attri.hp);
        Assert.False(overlay.enabled);
    }

    [Fact]
    public void AnEnemyDeathPaysThenBringsTheNextEnemyTheLevelUpOrTheMoveButtons()
    {
        NewGameStage0();
        UnitEnemy first = Enemy;
        KillEnemy();
        Assert.Equal(20, loot.instance.exp);
        // The stage tally holds exactly the first enemy's gold, and the money label shows that
        // same number.
        Assert.Equal(first.gold, MapController.instance.goldGainInStage);
        Assert.Equal("EXP : 20 / 40", Text("EXPBAR", "Label"));
        Assert.Equal(first.gold.ToString(), Text("MoneyLabel", "Label"));
        Assert.True(Active("Battle Buttons"));
        // A new target right after the kill means the node's next enemy was brought in while the
        // battle buttons stayed up.
        Assert.NotNull(Player.target);

        KillEnemy();
        // After the second kill the level-up row replaces the battle. An item has to be picked
        // before Move leads on to node 1, whose clearing brings exp to 80.
        Assert.True(Active("Upgrade Buttons"));
        Host.Click("Upgrade 2");
        MoveOn();
        ClearNode();
        Assert.Equal(80, loot.instance.exp);
        Assert.True(Active("Move Buttons"));
        Assert.False(Active("Upgrade Buttons"));
    }

    [Fact]
    public void LevelUpListsTheRowHidesSpareSlotsAndEachItemDoesItsWork()
    {
        // Stage 1 is open with nothing owned and gold 0, and clearing its first node offers the
        // three items read below.
        Save(1, 0);
        Host.Click("Continue");
        Host.Click("Stage 1");
        ClearNode();
        Assert.Equal(new[] { "Max HP +20, heal 30", "Restore all HP", "+1 shell, reload 0.2 s faster, leech shot" },
            new[] { "Upgrade 1", "Upgrade 2", "Upgrade 3" }.Select(slot => Text(slot, "Label")));
        int rounds = Gun.ammun;
        Host.Click("Upgrade 3");
        // The labels imply a base of 3 shells and a 1 s reload: +1 gives the limit 4, 1 − 0.2
        // gives 0.8, and one loaded round is added too.
        Assert.Equal(new[] { 4, rounds + 1 }, new[] { Gun.ammunLimit, Gun.ammun });
        Assert.Equal(0.8, Gun.reloadTime, 3);
        Assert.Equal("Leech Shot", Gun.skillEffectPrefab.name);
        Assert.Equal(2, LevelUPinCombat.instance.Level);
        Assert.True(Active("Move Buttons"));

        MoveOn();
        ClearNode();
        MoveOn();
        ClearNode();
        Assert.Equal("Restore all HP", Text("Upgrade 2", "Label"));
        // Two nodes later the row has only two items, so the third slot's sprite is hidden, and
        // clicking it changes nothing: Level stays 2.
        Assert.False(Host.Find("Upgrade 3").GetComponent<UISprite>().enabled);
        Host.Click("Upgrade 3");
        Assert.Equal(2, LevelUPinCombat.instance.Level);
        float hp = Player.attri.hp;
        Host.Click("Upgrade 1");
        Assert.Equal(120, Player.attri.hpLimit);
        // Max HP goes from 100 to 120 and the heal of 30 is capped at the new limit. At 95 HP the
        // player ends at 120, and at 70 HP at 100.
        Assert.Equal(Math.Min(hp + 30, 120), Player.attri.hp);
        Assert.Equal(3, LevelUPinCombat.instance.Level);
    }

    [Fact]
    public void MovingWalksToTheNextNodeWithItsTerrainMusicAndEnemy()
    {
        NewGameStage0();
        ClearNode();
        Host.Click("Upgrade 1");
        Host.Click("Move");
        // 0.1 s into the walk the player is at positive x. After one more second it has arrived at
        // node 1 with x at 0 again.
        Host.Wait(0.1f);
        Assert.True(Player.transform.position.x > 0);
        Host.Wait(1);
        Assert.Equal(1, MapController.instance.PlayerLocation);
        Assert.Equal(0, Player.transform.position.x);
        // Only one terrain clone may be alive, the one of node 1, so node 0's terrain was gone by
        // then.
        Assert.Equal(new[] { Node(1).TerrainPrefab.name + "(Clone)" },
            Engine.Objects.Select(o => o.name).Where(n => n == "Grassland(Clone)" || n == "Ruins(Clone)"));
        Assert.NotNull(Player.target);

        ClearNode();
        MoveOn();
        // Node 2 is the end node, and it plays the boss theme with an Ogre clone as the enemy.
        Assert.Equal("Boss Theme", Music);
        Assert.Equal("Ogre(Clone)", Enemy.name);
    }

    [Fact]
    public void TheBossFallsTheStagePassesTheGoldIsBankedAndStage1Opens()
    {
        NewGameStage0();
        ToEndNode();
        ClearNode();
        Assert.True(Active("Stage Pass"));
        Assert.Equal(1, CharacterData.instance.stageProgress);
        int gold = MapController.instance.goldGainInStage;
        // Beating the boss banks the whole stage tally into loot gold and raises stageProgress
        // from 0 to 1.
        Assert.Equal(gold, loot.instance.gold);
        Host.Wait(3);
        Assert.False(Child("Stage 1", "lock"));

        // Restarting the host on the same folder reloads the save files, so the gold and the open
        // stage 1 must already be on disk.
        Host.Start(dir);
        Host.Click("Continue");
        Assert.Equal(gold, loot.instance.gold);
        Assert.False(Child("Stage 1", "lock"));
    }

    [Fact]
    public void DeathBanksHalfTheStageGoldStopsTimeAndBackReturnsToMain()
    {
        NewGameStage0();
        KillEnemy();
        int tally = MapController.instance.goldGainInStage;
        // An odd tally makes the halving visible: with 15 gold, 15 / 2 is 7 in integer division,
        // so the banked amount rounds down.
        Assert.Equal(1, tally % 2);
        // The enemies get up to 120 s to kill the player, and once Failed is shown timeScale is 0.
        WaitUntil(() => Active("Failed"), 120);
        Assert.Equal(tally / 2, loot.instance.gold);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("Game Over Buttons"));
        UISprite countdown = Host.Find("Countdown").GetComponent<UISprite>();
        // With timeScale 0 the engine's deltaTime is 0, so the countdown must run on real time.
        // After 1 s its fill is between 0.5 and 0.95, and after 10 more its tween has stopped.
        Host.Wait(1);
        Assert.InRange(countdown.fillAmount, 0.5f, 0.95f);
        Host.Wait(10);
        Assert.False(countdown.GetComponent<TweenFillAmount>().isPlaying);
        Host.Click("Back");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("Stage 0"));

        Host.Start(dir);
        Host.Click("Continue");
        Assert.Equal(tally / 2, loot.instance.gold);
    }

    [Fact]
    public void PauseStopsTheBattleUntilResume()
    {
        NewGameStage0();
        Host.Click("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("Resume Panel"));
        // With timeScale 0 the engine's scaled time stands still, so 4 s pass without the enemy
        // attacking, while 3 s after Resume bring its next attack.
        Host.Wait(4);
        Assert.False(Enemy.IsPlayingSkillAnimation());
        Host.Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("Resume Panel"));
        Host.Wait(3);
        Assert.True(Enemy.IsPlayingSkillAnimation());
    }

    [Fact]
    public void TheBossBuffsDamageBonusIsTakenBackWhenItExpires()
    {
        NewGameStage0();
        ToEndNode();
        UnitEnemy boss = Enemy;
        // The buff raises MinDamage from 2 to 6. Once its entry leaves the on-damage list within 3
        // s, MinDamage must be exactly 2 again, neither still raised nor lowered below.
        WaitUntil(() => boss.attri.UnitDamageBonus.MinDamage == 6, 10);
        WaitUntil(() => boss.ActivateOnDamageSkillList.Count == 0, 3);
        Assert.Equal(2, boss.attri.UnitDamageBonus.MinDamage);
    }

    [Fact]
    public void TheGunDoesNotReloadOutOfBattle()
    {
        NewGameStage0();
        ClearNode();
        int rounds = Gun.ammun;
        float remain = Gun.reloadTimeRemain;
        // The fight leaves some rounds spent. Three seconds out of battle change neither the count
        // nor the reload timer, and only after the next Move are there more rounds.
        Assert.True(rounds < Gun.ammunLimit);
        Host.Wait(3);
        Assert.Equal(rounds, Gun.ammun);
        Assert.Equal(remain, Gun.reloadTimeRemain);
        Host.Click("Upgrade 2");
        MoveOn();
        Assert.True(Gun.ammun > rounds);
    }
}
