/*
 * Base for every test class: the constructor starts the host on a fresh temporary save folder and
 * Dispose deletes it, and parallel runs are off because the engine's state is static. Save writes
 * the two save files in the game's binary layout before restarting the host. The remaining helpers
 * wrap Host.Click, Host.Wait and Host.Find into game steps (shoot, kill, clear a node, move on),
 * or read the player, its gun and dodge, the map nodes and UI text from the scripts' static
 * instances.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's scenes in its own save folder on a fresh engine, with
/// the host's click and wait commands, then reads what the scripts left.</summary>
public abstract class Play : IDisposable
{
    /// <summary>
    /// xunit builds one instance per test, so each test gets its own folder and no save carries
    /// over.
    /// </summary>
    protected readonly string dir = Directory.CreateTempSubdirectory("game-test").FullName;

    protected Play() { Host.Start(dir); }
    public void Dispose() { Directory.Delete(dir, true); }

    /// <summary>Both save files in the game's layout, then the game started anew on them.</summary>
    protected void Save(int progress, int gold, params string[] talents)
    {
        // The layout is progress, then the talent count, then each name as a BinaryWriter
        // length-prefixed string. save.dat holds gold, then an int that HubTests reads back as
        // exp.
        using (var writer = new BinaryWriter(File.Create(Path.Combine(dir, "CharacterDataSave.dat"))))
        {
            writer.Write(progress);
            writer.Write(talents.Length);
            foreach (string talent in talents) writer.Write(talent);
        }
        using (var writer = new BinaryWriter(File.Create(Path.Combine(dir, "save.dat"))))
        {
            writer.Write(gold);
            writer.Write(0);
        }
        Host.Start(dir);
    }

    protected bool Saved(string file) { return File.Exists(Path.Combine(dir, file)); }

    protected static void NewGameStage0()
    {
        Host.Click("New Game");
        Host.Click("Stage 0");
    }

    protected static bool Active(string name) { return Host.Find(name).activeSelf; }
    protected static bool Child(string name, string child) { return Host.Find(name).transform.FindChild(child).gameObject.activeSelf; }

    protected static string Text(string name, string child = null)
    {
        Transform t = Host.Find(name).transform;
        return (child == null ? t : t.FindChild(child)).GetComponent<UILabel>().text;
    }

    protected static Unit_Player_OldMan Player { get { return MapController.instance.player.GetComponent<Unit_Player_OldMan>(); } }
    protected static UnitEnemy Enemy { get { return Player.target.GetComponent<UnitEnemy>(); } }
    /// <summary>
    /// Slot 0 of skillArraryObj is taken as the gun and slot 1 as the dodge, and the elements are
    /// cast to GameObject.
    /// </summary>
    protected static Skill_Guns Gun { get { return ((GameObject)Player.skillArraryObj[0]).GetComponent<Skill_Guns>(); } }
    protected static Skill_Dodge Dodge { get { return ((GameObject)Player.skillArraryObj[1]).GetComponent<Skill_Dodge>(); } }
    protected static MapNode Node(int i) { return ((GameObject)MapController.instance.MapNodes[i]).GetComponent<MapNode>(); }
    protected static string Music { get { return Host.Find("Music Player").GetComponent<AudioSource>().clip.name; } }

    protected static void Shoot()
    {
        Host.Click("Control - Button_R");
        Host.Wait(0.3f);
    }

    protected static void WaitUntil(Func<bool> done, float seconds)
    {
        // This steps one frame at a time so it stops at the first frame the condition holds, and
        // the assert fails if the time limit passes first.
        for (float t = 0; !done() && t < seconds; t += Host.FrameTime) Host.Wait(Host.FrameTime);
        Assert.True(done());
    }

    /// <summary>Shoots until the current enemy is gone.</summary>
    protected static void KillEnemy()
    {
        GameObject enemy = Player.target;
        // enemy != null uses Object's operator, which turns false once the enemy is destroyed, and
        // 60 shots is the cap before the assert fails.
        for (int shots = 0; shots < 60 && enemy != null; shots++) Shoot();
        Assert.True(enemy == null);
    }

    /// <summary>
    /// This kills enemies until MapController reports the battle over, however many the node holds.
    /// </summary>
    protected static void ClearNode()
    {
        while (MapController.instance.isInBattle) KillEnemy();
    }

    protected static void MoveOn()
    {
        Host.Click("Move");
        // One second is the time the walk needs to reach the next node.
        Host.Wait(1);
    }

    /// <summary>Stage 0 up to its end node: node 0 with a level-up, then node 1.</summary>
    protected static void ToEndNode()
    {
        ClearNode();
        // Upgrade 1 is picked to close the level-up row before moving on.
        Host.Click("Upgrade 1");
        MoveOn();
        ClearNode();
        MoveOn();
    }
}
