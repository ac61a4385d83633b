// The prefabs of the game, built once and kept out of every scene: they hang under an inactive
// root that scene loads keep, so they get no Awake, Start or Update and GameObject.Find misses them.
// Art and sound are blank, named placeholders.
using cityFighter;
using UnityEngine;

/// <summary>
/// Builds every prefab once, under one inactive root, and publishes the ones other code needs
/// through static fields. Host.Start runs Build after Engine.Reset, before any scene is registered
/// or loaded, so the scenes always read filled fields.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Host.Find climbs each object to its top parent and skips anything whose top is this root.
    /// Hub talent buttons share their prefab's name, so "show Vitality" finds the button, not the
    /// prefab.
    /// </summary>
    public static GameObject root;
    /// <summary>
    /// Scenes.Hub lays these out three to a row in this order and names each button after its
    /// prefab.
    /// </summary>
    public static GameObject[] talents;
    /// <summary>
    /// Gun first, Dodge second; the battle's skill buttons pass 0 and 1 to CastSkill.
    /// </summary>
    public static GameObject[] playerSkills;
    public static GameObject fieldNode, ogre, toughSkin, firstAid, extendedMagazine, hudText, muzzleFlash, shellCase;

    public static void Build()
    {
        // Deactivated before any child is added, so no prefab is ever active in the hierarchy.
        // DontDestroyOnLoad keeps the whole tree through every LoadLevel.
        root = new GameObject("Prefabs");
        root.SetActive(false);
        Object.DontDestroyOnLoad(root);

        // Terrain prefabs are empty named objects, referenced only by the field node's terrain
        // list.
        GameObject grassland = Make("Grassland"), ruins = Make("Ruins");
        muzzleFlash = Make("Muzzle Flash");
        muzzleFlash.AddComponent<selfDestroy>().destroyTime = 0.2f;
        shellCase = Make("Shell Case");
        shellCase.AddComponent<selfDestroy>().destroyTime = 1f;
        hudText = Make("HUD Text");
        hudText.AddComponent<HUDText>();
        hudText.AddComponent<UIFollowTarget>();

        // Skill effects
        GameObject shot = Make("Shot");
        // By Damage's parameter order this is min 6, max 10, crit rate 25, crit multiple 50 and
        // hit rate 85.
        shot.AddComponent<SkillEffect>().dmgAttri = Damage(6, 10, 25, 50, 85);
        // Same damage as Shot plus a leech rate. It is reached only as the specialEffect of the
        // Extended Magazine item and the Buckshot talent.
        GameObject leechShot = Make("Leech Shot");
        SkillEffect_Attack_ShotGunLeech leech = leechShot.AddComponent<SkillEffect_Attack_ShotGunLeech>();
        leech.dmgAttri = Damage(6, 10, 25, 50, 85);
        leech.leechRatePoint = 50;
        GameObject shield = Make("Shield");
        SkillEffectShield shieldEffect = shield.AddComponent<SkillEffectShield>();
        shieldEffect.AutoRemove = true;
        shieldEffect.remainTime = 3;
        GameObject claw = Make("Claw");
        claw.AddComponent<SkillEffect>().dmgAttri = Damage(5, 9, 10, 50, 75);
        GameObject rage = Make("Rage");
        SkillEffectCondition_AttriModify rageEffect = rage.AddComponent<SkillEffectCondition_AttriModify>();
        rageEffect.AutoRemove = true;
        rageEffect.remainTime = 2;
        // Hp, hpLimit and antiHit are 0; only the bonus damage changes, with min and max both 4.
        rageEffect.modifyAttri = Attribute(0, 0, 0, Damage(4, 4, 0, 0, 0));

        // Skills
        GameObject ammoBar = Make("Ammo Bar");
        // The Grid child is passed as parent, so it nests under the ammo bar instead of the root.
        Make("Grid", ammoBar).AddComponent<UIGrid>();
        GameObject shell = Make("Shell");
        shell.AddComponent<UISprite>().spriteName = "shell";
        GameObject gunObj = Make("Gun");
        Skill_Guns gun = gunObj.AddComponent<Skill_Guns>();
        gun.animationName = "shoot";
        gun.skillIconName = "gun";
        gun.skillEffectPrefab = shot;
        gun.ammunitionBarPrefab = ammoBar;
        gun.ammunitionSpritePrefab = shell;
        // Chained assignment starts the remaining reload equal to the full 1 s.
        gun.reloadTime = gun.reloadTimeRemain = 1f;
        gun.sounds = new AudioClip[] { Clip("Gunshot"), Clip("Reload") };
        gunObj.AddComponent<AudioSource>();
        GameObject dodgeObj = Make("Dodge");
        Skill_Dodge dodge = dodgeObj.AddComponent<Skill_Dodge>();
        dodge.animationName = "dodge";
        dodge.skillIconName = "dodge";
        dodge.skillEffectPrefab = shield;
        // One chained assignment sets both flags true; Gun leaves them at their defaults.
        dodge.isConditionSkill = dodge.IsSelf = true;
        dodge.reloadTime = dodge.reloadTimeRemain = 3f;
        GameObject clawAttack = Make("Claw Attack");
        Skill clawSkill = clawAttack.AddComponent<Skill>();
        clawSkill.animationName = "attack";
        clawSkill.skillEffectPrefab = claw;
        clawSkill.AutoCastOn = true;
        clawSkill.AutoCastTimeLoop = 2;
        GameObject rageBuff = Make("Rage Buff");
        Skill rageSkill = rageBuff.AddComponent<Skill>();
        rageSkill.animationName = "rage";
        rageSkill.skillEffectPrefab = rage;
        // Three flags set true at once; Claw Attack sets only AutoCastOn.
        rageSkill.AutoCastOn = rageSkill.isConditionSkill = rageSkill.IsSelf = true;
        rageSkill.AutoCastTimeLoop = 3;
        playerSkills = new GameObject[] { gunObj, dodgeObj };

        // Enemies and the map node
        GameObject slime = Enemy("Slime", Attribute(16, 16, 0, Damage(0, 0, 0, 0, 0)), 20, 11, clawAttack);
        GameObject bat = Enemy("Bat", Attribute(12, 12, 20, Damage(0, 0, 0, 0, 0)), 20, 13, clawAttack);
        // The only enemy with Rage Buff. It is not in the node's enemy types; the hub's stages
        // name it as BossEnemy.
        ogre = Enemy("Ogre", Attribute(30, 30, 0, Damage(2, 2, 0, 0, 0)), 50, 30, clawAttack, rageBuff);
        fieldNode = Make("Field Node");
        MapNode node = fieldNode.AddComponent<MapNode>();
        node.TerrainPrefabList = new GameObject[] { grassland, ruins };
        node.EnemyType = new GameObject[] { slime, bat };
        node.EnemyQty = 2;
        node.BGMList = new AudioClip[] { Clip("Field Theme"), Clip("Boss Theme") };

        // Upgrade items
        UpgradeItem_AttriModify skin = (toughSkin = Make("Tough Skin")).AddComponent<UpgradeItem_AttriModify>();
        skin.desc = "Max HP +20, heal 30";
        // Hp 30 and hpLimit 20 match the description's "heal 30" and "Max HP +20".
        skin.modifyAttri = Attribute(30, 20, 0, Damage(0, 0, 0, 0, 0));
        (firstAid = Make("First Aid")).AddComponent<UpgradeItem_RestoreHP>().desc = "Restore all HP";
        UpgradeItem_SkillModify magazine = (extendedMagazine = Make("Extended Magazine")).AddComponent<UpgradeItem_SkillModify>();
        magazine.desc = "+1 shell, reload 0.2 s faster, leech shot";
        magazine.reduceReloadTime = 0.2f;
        magazine.specialEffect = leechShot;

        // Talents, each name unique: the save stores them by name
        TalentPassiveAttriModify vitality = Talent<TalentPassiveAttriModify>("Vitality", 20, "Max HP +30");
        vitality.modifyAttri = Attribute(30, 30, 0, Damage(0, 0, 0, 0, 0));
        TalentSkillDodgeModify lightStep = Talent<TalentSkillDodgeModify>("Light Step", 30, "Dodge reloads 1 s faster", vitality);
        lightStep.reduceReloadTime = 1;
        TalentSkillShotGunModify buckshot = Talent<TalentSkillShotGunModify>("Buckshot", 40, "+1 shell, reload 0.3 s faster, leech shot", lightStep);
        buckshot.reduceReloadTime = 0.3f;
        buckshot.specialEffect = leechShot;
        TalentPassiveBuff marksman = Talent<TalentPassiveBuff>("Marksman", 10, "A steady hand");
        TalentActivateSkill fury = Talent<TalentActivateSkill>("Fury", 30, "Unlocks the fury stance", marksman);
        fury.animatorParemeterName = "fury";
        talents = new GameObject[] { vitality.gameObject, lightStep.gameObject, buckshot.gameObject, marksman.gameObject, fury.gameObject };
    }

    /// <summary>
    /// With no parent given, every prefab lands under root. That is what keeps it out of the
    /// scenes.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null)
    {
        return Host.Make(name, parent == null ? root : parent);
    }

    /// <summary>
    /// The clip carries only its name, which Host.Describe prints for an AudioSource.
    /// </summary>
    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    public static DamageClass Damage(float min, float max, float critRate, float critMultiple, float hitRate)
    {
        return new DamageClass { MinDamage = min, MaxDamage = max, CritRatePoint = critRate, CritMultiplePoint = critMultiple, HitRatePoint = hitRate };
    }

    public static CharacterAttribute Attribute(float hp, float hpLimit, float antiHit, DamageClass bonus)
    {
        return new CharacterAttribute { hp = hp, hpLimit = hpLimit, AntiHitRatePoint = antiHit, UnitDamageBonus = bonus };
    }

    /// <summary>Attack sends its events mid-swing; death removes the enemy.</summary>
    static GameObject Enemy(string name, CharacterAttribute attri, int exp, int gold, params GameObject[] skills)
    {
        // Enemies share the hudText prefab and the Animator event table below, differing only in
        // attributes, rewards and skills.
        GameObject obj = Make(name);
        UnitEnemy enemy = obj.AddComponent<UnitEnemy>();
        enemy.attri = attri;
        enemy.exp = exp;
        enemy.gold = gold;
        enemy.skillArraryPrefab = skills;
        enemy.hudTextPrefab = hudText;
        // Animator.SetTrigger schedules each event at scaled time plus its offset and sends it to
        // every MonoBehaviour on this object. An attack trigger at time t calls its two methods at
        // t+0.3 and t+0.6.
        obj.AddComponent<Animator>().events = new AnimationEvent[] {
            Event("attack", 0.3f, "FindWhichSkillIsPlayingAnimationEnemy"), Event("attack", 0.6f, "ResetAllSkillsIsPlayingAnimationEnemy"),
            Event("rage", 0.2f, "FindWhichSkillIsPlayingAnimationEnemy"), Event("rage", 0.4f, "ResetAllSkillsIsPlayingAnimationEnemy"),
            Event("death", 0.5f, "DeadEnemy") };
        return obj;
    }

    public static AnimationEvent Event(string trigger, float time, string functionName)
    {
        return new AnimationEvent { trigger = trigger, time = time, functionName = functionName };
    }

    static T Talent<T>(string name, int price, string desc, params Talent[] preTalents) where T : Talent, new()
    {
        T talent = Make(name).AddComponent<T>();
        talent.talentName = name;
        // Lowercases the whole name: "Light Step" gives "light step".
        talent.iconName = name.ToLower();
        talent.price = price;
        talent.talentDesc = desc;
        // No prerequisites give an empty array, not null.
        talent.preTalentObj = System.Array.ConvertAll(preTalents, t => t.gameObject);
        return talent;
    }
}
