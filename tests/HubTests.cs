/*
 * Drives the title and hub screens through Play's helpers and checks them against the save files:
 * New Game and Continue, stage locks, the gold label and talent grid layout, and the talent shop.
 * Play's constructor has already started the host on an empty folder, so each test begins on the
 * title screen with no save. Save writes both files and restarts the host, and a later Host.Start
 * on the same folder checks what the game itself wrote.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class HubTests : Play
{
    [Fact]
    public void TitleNewGameStartsAtOnceOrConfirmsOverASave()
    {
        Host.Click("New Game");
        Assert.NotNull(GameObject.Find("Stage 0"));

        Save(1, 40, "Vitality");
        Host.Click("New Game");
        Assert.True(Active("Confirm Panel"));
        Assert.Null(GameObject.Find("Stage 0"));
        Host.Click("Yes");
        // Confirming New Game deletes both save files before the hub with stage 0 is shown.
        Assert.False(Saved("save.dat") || Saved("CharacterDataSave.dat"));
        Assert.NotNull(GameObject.Find("Stage 0"));
    }

    [Fact]
    public void TitleContinueNeedsBothFilesAndLoadsTheSavedGame()
    {
        Assert.False(Active("Continue"));
        Save(1, 40, "Vitality");
        // With save.dat deleted, the restarted title hides Continue, so Continue needs both files.
        File.Delete(Path.Combine(dir, "save.dat"));
        Host.Start(dir);
        Assert.False(Active("Continue"));

        Save(1, 40, "Vitality");
        Host.Click("Continue");
        Assert.Equal(40, loot.instance.gold);
        Assert.Equal("40", Text("Gold"));
        Assert.Equal("(Owned)", Text("Vitality", "Label"));
        Assert.False(Child("Stage 1", "lock"));

        // Exp comes back too, and a saved name that matches no talent is dropped, so saving works.
        Save(1, 40, "Vitality", "Retired Talent");
        // OpenWrite overwrites save.dat from its start with gold 40 then exp 30, the same two ints
        // that Save writes as gold and 0.
        using (var writer = new BinaryWriter(File.OpenWrite(Path.Combine(dir, "save.dat")))) { writer.Write(40); writer.Write(30); }
        Host.Click("Continue");
        Assert.Equal(30, loot.instance.exp);
        Host.Click("Stage 0");
        Assert.Single(CharacterData.instance.OwnedTalentList);
        // This is compared with != so that Object's operator counts a destroyed controller as
        // null. Assert.NotNull checks only the reference and would pass anyway.
        Assert.True(MapController.instance != null);
    }

    [Fact]
    public void ALockedStageIgnoresClicksAndStage0LoadsItsBattle()
    {
        Host.Click("New Game");
        Assert.True(Child("Stage 1", "lock"));
        Assert.False(Child("Stage 0", "lock"));
        // Clicking the locked Stage 1 leaves the hub as it was, and stage 0 then loads its
        // three-node battle.
        Host.Click("Stage 1");
        Assert.NotNull(GameObject.Find("Stage 0"));
        Host.Click("Stage 0");
        Assert.Equal(0, StageLoader.instance.chosenStageNo);
        Assert.Equal(3, MapController.instance.MapNodes.Count);
    }

    [Fact]
    public void GoldLabelShowsLootAndTheTalentGridSizesItsCells()
    {
        Save(0, 35);
        Host.Click("Continue");
        Assert.Equal("35", Text("Gold"));
        UIGrid rows = Host.Find("Talent Grid").GetComponent<UIGrid>(), row = Host.Find("Row 2").GetComponent<UIGrid>();
        // The outer grid's 390-wide cells fit three 130-wide cells of a row, and each talent icon
        // is 100 by 100 inside its 130 cell.
        Assert.Equal(new float[] { 390, 130, 130, 130 }, new float[] { rows.cellWidth, rows.cellHeight, row.cellWidth, row.cellHeight });
        UIWidget icon = Host.Find("Fury").GetComponent<UIWidget>();
        Assert.Equal(new[] { 100, 100 }, new[] { icon.width, icon.height });
    }

    [Fact]
    public void TalentShopShowsNoticesBuysAndRefuses()
    {
        Save(0, 25);
        Host.Click("Continue");
        Host.Click("Light Step");
        // Light Step with 25 gold shows both notices, each ending in CRLF, and buying it is
        // refused, so gold stays 25.
        Assert.Equal("* Gold not enough\r\n* Required Pre Talent\r\n", Text("NotifyLabel"));
        Assert.True(Child("Light Step", "selected"));
        Host.Click("ButtonBuyTalent");
        Assert.Equal(25, loot.instance.gold);

        Host.Click("Vitality");
        Assert.Equal("", Text("NotifyLabel"));
        Assert.Equal("Vitality\r\n     Max HP +30", Text("TalentDescribeAreaLabel"));
        Assert.Equal("$20", Text("ButtonBuyTalent", "Label"));
        Assert.False(Child("Light Step", "selected"));
        Assert.True(Child("Vitality", "selected"));
        Host.Click("ButtonBuyTalent");
        // Vitality costs 20, so 25 − 20 leaves 5, and a second Buy on an owned talent spends
        // nothing.
        Assert.Equal(5, loot.instance.gold);
        Assert.Equal("(Owned)", Text("Vitality", "Label"));
        Assert.Equal("Owned", Text("ButtonBuyTalent", "Label"));
        Host.Click("ButtonBuyTalent");
        Assert.Equal(5, loot.instance.gold);

        Host.Start(dir);
        Host.Click("Continue");
        Assert.Equal(5, loot.instance.gold);
        Assert.Equal("(Owned)", Text("Vitality", "Label"));
    }

    [Fact]
    public void HubNewGameOverASaveConfirmsThenClearsEverything()
    {
        Save(1, 40, "Vitality");
        Host.Click("Continue");
        Host.Click("New Game");
        Assert.True(Active("Confirm Panel"));
        Host.Click("Yes");
        Assert.Equal(0, loot.instance.gold);
        Assert.Empty(CharacterData.instance.OwnedTalentList);
        Assert.True(Child("Stage 1", "lock"));
        // New Game from the hub resets gold, owned talents and the stage lock, and removes both
        // save files as the title's New Game does.
        Assert.False(Saved("save.dat") || Saved("CharacterDataSave.dat"));
    }
}
