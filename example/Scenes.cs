// The game's three scenes, built in code as the editor would have laid them out: "title", the hub
// "main" and "battle". Buttons are wired as the scenes wire them, reaching a singleton through its
// instance at click time.
using cityFighter;
using UnityEngine;

/// <summary>
/// Host.Start registers these three builders under "title", "main" and "battle", and a scene load
/// runs the one named. Objects made with no parent sit at the top of the scene, so the next load
/// destroys them.
/// </summary>
public static class Scenes
{
    public static void Title()
    {
        GameObject newGame = Host.Make("New Game");
        // Continue and Confirm Panel start inactive. Host.Click finds only active objects, so
        // Continue, Yes and No can't be clicked until a script activates them.
        GameObject continueObj = Host.Make("Continue", null, false);
        GameObject panel = Host.Make("Confirm Panel", null, false);
        NewGameButton newGameButton = newGame.AddComponent<NewGameButton>();
        newGameButton.continueButton = continueObj;
        newGameButton.confirmPanel = panel;
        // Method groups bind to the component made just above, not to any singleton.
        Host.Button(newGame, newGameButton.clicked);
        Host.Button(continueObj, continueObj.AddComponent<ContinueButton>().Continue);
        Host.Button(Host.Make("Yes", panel), newGameButton.StartNewGame);
        // showConfirmPanel needs an argument, so it is wrapped in a lambda.
        Host.Button(Host.Make("No", panel), () => newGameButton.showConfirmPanel(false));
    }

    public static void Hub()
    {
        Host.Make("loot").AddComponent<loot>();
        Host.Make("CharacterData").AddComponent<CharacterData>().TalentPrefabList = Prefabs.talents;
        Host.Make("MainController").AddComponent<MainController>();
        // Two stages with 3 and 4 nodes, both built from the same field node with the ogre as
        // boss.
        Host.Make("StageLoader").AddComponent<StageLoader>().stageList = new StageInformationClass[] {
            new StageInformationClass { nodeQty = 3, mapNodePrefab = Prefabs.fieldNode, BossEnemy = Prefabs.ogre },
            new StageInformationClass { nodeQty = 4, mapNodePrefab = Prefabs.fieldNode, BossEnemy = Prefabs.ogre } };
        for (int i = 0; i < 2; i++)
        {
            // All closures from a for loop share one variable, which is 2 when the loop ends.
            // Without this copy both stage buttons would call SceneLoad(2).
            int stageNo = i;
            GameObject stage = Host.Make("Stage " + i);
            stage.AddComponent<StageButtonControl>().stageNo = i;
            // StageLoader.instance is read at click time, so the singleton only has to exist by
            // the first click.
            Host.Button(stage, () => StageLoader.instance.SceneLoad(stageNo));
            Host.Make("lock", stage).AddComponent<UISprite>().spriteName = "lock";
        }
        GameObject gold = Host.Make("Gold");
        gold.AddComponent<UILabel>();
        gold.AddComponent<LinkToLootMoney>();

        // A 390x260 area with a 2-row, 3-column auto size. Describe prints both the size and the
        // grid's cells.
        GameObject grid = Host.Make("Talent Grid");
        UIWidget area = grid.AddComponent<UIWidget>();
        area.width = 390;
        area.height = 260;
        grid.AddComponent<UIGrid>();
        GridAutoSize autoSize = grid.AddComponent<GridAutoSize>();
        autoSize.rows = 2;
        autoSize.columns = 3;
        GameObject row = null;
        for (int i = 0; i < Prefabs.talents.Length; i++)
        {
            // A new row starts at every third talent: i=0 makes Row 1 and i=3 makes Row 2. The
            // five talents fill rows of 3 and 2.
            if (i % 3 == 0)
            {
                row = Host.Make("Row " + (i / 3 + 1), grid);
                row.AddComponent<UIGrid>();
            }
            // The button takes the talent's name, so clicks and shows reach it by that name.
            GameObject talentButton = Host.Make(Prefabs.talents[i].name, row);
            talentButton.AddComponent<UISprite>();
            TalentButtonSelect select = talentButton.AddComponent<TalentButtonSelect>();
            select.talentPrefab = Prefabs.talents[i];
            Host.Button(talentButton, select.OnSelected);
            Host.Label("Label", talentButton, Prefabs.talents[i].name);
            // The highlight starts inactive, so no talent shows as selected at first.
            Host.Make("selected", talentButton, false).AddComponent<UISprite>().spriteName = "highlight";
        }
        GameObject buy = Host.Make("ButtonBuyTalent");
        Host.Button(buy, buy.AddComponent<TalentButtonBuy>().buyTalent);
        Host.Label("Label", buy, "Buy");
        // Both labels sit at the top level with empty text.
        Host.Label("TalentDescribeAreaLabel", null, "");
        Host.Label("NotifyLabel", null, "");

        // The title has objects of the same names, but the two scenes are never loaded together.
        GameObject panel = Host.Make("Confirm Panel", null, false);
        GameObject newGame = Host.Make("New Game");
        StartPageButtonControl startPage = newGame.AddComponent<StartPageButtonControl>();
        startPage.confirmPanel = panel;
        Host.Button(newGame, startPage.StartNewGame);
        // Yes reaches MainController.instance at click time; No hides the panel directly.
        Host.Button(Host.Make("Yes", panel), () => MainController.instance.deleteSaveData());
        Host.Button(Host.Make("No", panel), () => panel.SetActive(false));
    }

    public static void Battle()
    {
        GameObject mapObj = Host.Make("Map Controller");
        GameObject music = Host.Make("Music Player");
        music.AddComponent<MusicPlayer>();
        music.AddComponent<AudioSource>();
        // One array shared by three table rows.
        GameObject[] items = { Prefabs.toughSkin, Prefabs.firstAid, Prefabs.extendedMagazine };
        // Rows need 0, 0, 40, 100, 160 and 300 exp. The first two offer no items, and the 100 row
        // offers only Tough Skin and First Aid.
        Host.Make("Level Up").AddComponent<LevelUPinCombat>().upgradeTable = new LevelUPinCombat.upgradeTableClass[] {
            Row(0), Row(0), Row(40, items), Row(100, Prefabs.toughSkin, Prefabs.firstAid), Row(160, items), Row(300, items) };
        GameObject playerObj = Host.Make("Player");
        Unit_Player_OldMan player = playerObj.AddComponent<Unit_Player_OldMan>();

        GameObject ui = Host.Make("UI Root");
        Host.Make("UIEnergyBarLocation", ui);
        Bar("EXPBAR", ui);
        Host.Label("Label", Host.Make("MoneyLabel", ui), "0");
        UIProgressBar hpBar = Bar("HP Bar", ui);
        GameObject overlay = Host.Make("Dying Overlay", ui);
        // Disabled with value 0, Describe prints the overlay as "off" until a script enables it.
        TweenAlpha alpha = overlay.AddComponent<TweenAlpha>();
        alpha.enabled = false;
        alpha.value = 0;
        GameObject battleGroup = Host.Make("Battle Buttons", ui);
        for (int i = 0; i < 2; i++)
        {
            // Copied for the same reason as stageNo: without it both buttons would cast skill 2.
            int skillNo = i;
            // Index 0 gets Button_R and index 1 gets Button_L.
            GameObject skillButton = Host.Make(i == 0 ? "Control - Button_R" : "Control - Button_L", battleGroup);
            Host.Button(skillButton, () => player.CastSkill(skillNo));
            Host.Make("CDMASK", skillButton).AddComponent<UISprite>().spriteName = "cooldown";
        }
        // The move, upgrade and game-over groups start inactive; MapController receives all three
        // below.
        GameObject moveGroup = Host.Make("Move Buttons", ui, false);
        Host.Button(Host.Make("Move", moveGroup), () => player.MoveToNextNode(0));
        GameObject upgradeGroup = Host.Make("Upgrade Buttons", ui, false);
        GameObject slots = Host.Make("Grid", upgradeGroup);
        for (int i = 0; i < 3; i++)
        {
            // A per-iteration copy, so the three slots load upgrades 0, 1 and 2 rather than 3.
            int slot = i;
            GameObject item = Host.Make("Upgrade " + (i + 1), slots);
            item.AddComponent<UISprite>().spriteName = "upgrade";
            Host.Button(item, () => LevelUPinCombat.instance.loadUpgradItem(slot));
            Host.Label("Label", item, "");
        }
        GameObject gameOverGroup = Host.Make("Game Over Buttons", ui, false);
        Host.Button(Host.Make("Back", gameOverGroup), () => MapController.instance.loadMainScene());
        GameObject countdownObj = Host.Make("Countdown", gameOverGroup);
        countdownObj.AddComponent<UISprite>().spriteName = "countdown";
        // The fill runs from 1 over a duration of 10.
        TweenFillAmount countdown = countdownObj.AddComponent<TweenFillAmount>();
        countdown.from = 1;
        countdown.duration = 10;
        UILabel stagePass = Host.Label("Stage Pass", ui, "Stage Clear!", false);
        UILabel failed = Host.Label("Failed", ui, "You Died", false);
        // The UIPlayTween stub runs onFinished at once inside Play. The game-over buttons appear
        // first, then the countdown starts, in the order added.
        UIPlayTween failedTween = failed.gameObject.AddComponent<UIPlayTween>();
        failedTween.onFinished.Add(() => MapController.instance.ShowGameOverButton());
        failedTween.onFinished.Add(countdown.play);
        GameObject resumePanel = Host.Make("Resume Panel", ui, false);
        // Pause and Resume share the one inactive Resume Panel through their resumePanelObj
        // fields.
        GameObject pause = Host.Make("Pause", ui);
        GameSuspend suspend = pause.AddComponent<GameSuspend>();
        suspend.resumePanelObj = resumePanel;
        Host.Button(pause, suspend.SuspendGame);
        GameObject resume = Host.Make("Resume", resumePanel);
        ResumeGame resumeGame = resume.AddComponent<ResumeGame>();
        resumeGame.resumePanelObj = resumePanel;
        Host.Button(resume, resumeGame.Resume);

        // The player faces the enemy on +x and walks past the leave point to the next node.
        player.attri = Prefabs.Attribute(100, 100, 5, Prefabs.Damage(1, 1, 0, 0, 0));
        // Order matches playerSkills: Gun, then Dodge.
        player.skillArraryPrefab = Prefabs.playerSkills;
        // The player enters at x -5, stands at 0 and leaves at 4; enemies stand at 10.
        player.defaultLocation = Place("Default Location", 0);
        player.enterSceneLocation = Place("Enter Location", -5);
        player.leaveSceneLocation = Place("Leave Location", 4);
        player.hudTextPrefab = Prefabs.hudText;
        player.UI_HPBar = hpBar;
        player.dyingEffectObj = overlay;
        // Shoot sends two events at 0.1 s. SetTrigger sorts with OrderBy, which is stable, so
        // FindWhichSkillIsPlayingAnimation goes before ShotVisualEffect.
        playerObj.AddComponent<Animator>().events = new AnimationEvent[] {
            Prefabs.Event("shoot", 0.1f, "FindWhichSkillIsPlayingAnimation"), Prefabs.Event("shoot", 0.1f, "ShotVisualEffect"),
            Prefabs.Event("shoot", 0.15f, "ShellEjectVisualEffect"), Prefabs.Event("shoot", 0.25f, "ResetAllSkillsIsPlayingAnimation"),
            Prefabs.Event("dodge", 0.1f, "FindWhichSkillIsPlayingAnimation"), Prefabs.Event("dodge", 0.2f, "ResetAllSkillsIsPlayingAnimation"),
            Prefabs.Event("death", 0.5f, "Dead") };
        ShotGunVisualEffect gunEffects = playerObj.AddComponent<ShotGunVisualEffect>();
        gunEffects.shotVisualEffectPrefab = Prefabs.muzzleFlash;
        // Muzzle and Ejector are children of the player, so they are destroyed with it.
        gunEffects.shotLocatioin = Host.Make("Muzzle", playerObj).transform;
        gunEffects.shellVisualEffectPrefab = Prefabs.shellCase;
        gunEffects.shellEjectLocatioin = Host.Make("Ejector", playerObj).transform;

        MapController map = mapObj.AddComponent<MapController>();
        map.terrainLocation = Place("Terrain Location", 0);
        map.enemyLocation = Place("Enemy Location", 10);
        map.battleButtonGroup = battleGroup;
        map.moveButtonGroup = moveGroup;
        map.upgradButtonGroup = upgradeGroup;
        map.gameOverButtonGroup = gameOverGroup;
        map.player = playerObj;
        map.stagePassTxt = stagePass.gameObject;
        map.failedTxt = failed.gameObject;
    }

    static LevelUPinCombat.upgradeTableClass Row(int requiredExp, params GameObject[] items)
    {
        // Items at this row's exp level; an empty params list gives an empty array.
        return new LevelUPinCombat.upgradeTableClass { requiredExp = requiredExp, upgradeItemObj = items };
    }

    static UIProgressBar Bar(string name, GameObject parent)
    {
        // Every bar gets a blank Label child. Its value starts at 0 until a script sets it.
        GameObject bar = Host.Make(name, parent);
        Host.Label("Label", bar, "");
        return bar.AddComponent<UIProgressBar>();
    }

    static Transform Place(string name, float x)
    {
        // A top-level marker placed at (x, 0, 0), used for the player's and the map's locations.
        Transform place = Host.Make(name).transform;
        place.position = new Vector3(x, 0, 0);
        return place;
    }
}
