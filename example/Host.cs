// The host: does the engine's part for the game's scenes (frames of 1/30 s, scene loads) and
// takes a player's commands: click NAME, wait SECONDS, show NAME.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public static class Host
{
    public const float FrameTime = 1f / 30;

    /// <summary>A fresh engine saving to saveDir, with the prefabs built and "title" loaded.</summary>
    public static void Start(string saveDir)
    {
        Engine.Reset();
        Application.persistentDataPath = saveDir;
        Prefabs.Build();
        Engine.scenes["title"] = Scenes.Title;
        Engine.scenes["main"] = Scenes.Hub;
        Engine.scenes["battle"] = Scenes.Battle;
        Application.LoadLevel("title");
        Frame();
    }

    public static void Run(string line)
    {
        string[] parts = line.Trim().Split(' ', 2);
        string argument = parts.Length > 1 ? parts[1].Trim() : "";
        if (parts[0] == "click") Click(argument);
        else if (parts[0] == "wait" && float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) Wait(seconds);
        else if (parts[0] == "show") Show(argument);
        else if (parts[0] != "") Console.WriteLine("commands: click NAME, wait SECONDS, show NAME");
    }

    /// <summary>Clicks the active object of that name if its button takes clicks; then one frame.</summary>
    public static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        UIButton button = target == null ? null : target.GetComponent<UIButton>();
        if (target == null) Console.WriteLine("no active " + name);
        else if (button != null && button.enabled && button.isEnabled)
            foreach (UnityAction handler in button.onClick.ToArray())
            {
                try { handler(); }
                catch (Exception e) { Console.WriteLine(e); }
            }
        Frame();
    }

    public static void Wait(float seconds)
    {
        for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--) Frame();
    }

    /// <summary>Prints what a player sees of the object, active or not, and its children.</summary>
    public static void Show(string name)
    {
        GameObject target = Find(name);
        if (target == null) Console.WriteLine("nothing named " + name);
        else Describe(target.transform, "");
    }

    /// <summary>The first object of that name in the scene, active or not; prefabs are not in it.</summary>
    public static GameObject Find(string name)
    {
        foreach (GameObject go in Engine.Objects)
        {
            Transform top = go.transform;
            while (top.parent != null) top = top.parent;
            if (go.name == name && top.gameObject != Prefabs.root) return go;
        }
        return null;
    }

    /// <summary>A scene ends its frame by loading the next; one more frame starts the new scene.</summary>
    static void Frame()
    {
        if (Engine.Frame(FrameTime)) Engine.Frame(FrameTime);
    }

    static void Describe(Transform t, string indent)
    {
        var seen = new List<string> { indent + t.gameObject.name + (t.gameObject.activeSelf ? "" : " (inactive)") };
        UILabel label = t.GetComponent<UILabel>();
        if (label != null) seen.Add("\"" + label.text.TrimEnd().Replace("\r\n", " / ") + "\"");
        UIProgressBar bar = t.GetComponent<UIProgressBar>();
        if (bar != null) seen.Add("bar " + bar.value.ToString("0.00"));
        UISprite sprite = t.GetComponent<UISprite>();
        if (sprite != null) seen.Add(sprite.enabled ? "sprite " + sprite.spriteName + " fill " + sprite.fillAmount.ToString("0.00") : "sprite hidden");
        UIWidget widget = t.GetComponent<UIWidget>();
        if (widget != null) seen.Add("size " + widget.width + "x" + widget.height);
        UIGrid grid = t.GetComponent<UIGrid>();
        if (grid != null) seen.Add("cells " + grid.cellWidth + "x" + grid.cellHeight);
        Animator animator = t.GetComponent<Animator>();
        if (animator != null) seen.Add(string.Join(" ", new[] { "animator" }.Concat(animator.BoolsOn())));
        UIButton button = t.GetComponent<UIButton>();
        if (button != null) seen.Add(button.enabled && button.isEnabled ? "button on" : "button off");
        AudioSource audio = t.GetComponent<AudioSource>();
        if (audio != null) seen.Add("clip " + (audio.clip == null ? "none" : audio.clip.name));
        TweenAlpha overlay = t.GetComponent<TweenAlpha>();
        if (overlay != null) seen.Add(overlay.enabled ? "showing" : "off");
        Console.WriteLine(string.Join("  ", seen));
        for (int i = 0; i < t.childCount; i++) Describe(t.GetChild(i), indent + "  ");
    }

    internal static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    internal static void Button(GameObject go, UnityAction onClick)
    {
        go.AddComponent<UIButton>().onClick.Add(onClick);
    }

    internal static UILabel Label(string name, GameObject parent, string text, bool active = true)
    {
        UILabel label = Make(name, parent, active).AddComponent<UILabel>();
        label.text = text;
        return label;
    }
}
