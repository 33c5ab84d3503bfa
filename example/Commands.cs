// The start's typed input: each line is one thing the player does, or one thing that game code
// the first commit does not hold would do (a level choice, a dialog's opener, a skill button, a
// wave, a shot landing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems;

/// <summary>
/// Holds no state besides the spawn counter. Each command reaches the game either through Host or
/// through the scripts' own statics and components, so a command needs the scene that owns those
/// objects to be loaded.
/// </summary>
public static class Commands
{
    /// <summary>
    /// One step is 1/60 s. Wait turns seconds into whole steps of this size, so 0.5 s is 30 steps.
    /// </summary>
    public const float Frame = 1f / 60;
    /// <summary>
    /// This counter only grows and is shared by enemies and bosses. Names stay unique across both
    /// kinds (Enemy1, Boss2, Enemy3), so hit and click can find each one by name.
    /// </summary>
    public static int spawned;

    /// <summary>Runs one command; each but wait, key and state is followed by one frame.</summary>
    public static void Run(string line)
    {
        // RemoveEmptyEntries stops repeated spaces from making empty arguments. A blank or
        // all-space line gives no parts and falls to the empty case, which returns without
        // stepping a frame.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing argument throws IndexOutOfRangeException at a[n], and a bad number throws
        // FormatException. Both leave Run before the frame step.
        switch (a.Length == 0 ? "" : a[0])
        {
            case "":
                return;
            case "click":
                Click(Find(a[1]));
                break;
            case "key":
                // This returns without the trailing frame because Key already waits at least one
                // frame while the key is held.
                Key(Enum.Parse<KeyCode>(a[1]), a.Length > 2 ? Number(a[2]) : Frame);
                return;
            case "stick":
                Stick(Number(a[1]), Number(a[2]));
                break;
            case "slider":
                Slider(a[1], Number(a[2]));
                break;
            case "wait":
                Wait(Number(a[1]));
                return;
            case "state":
                State();
                return;
            case "load":
                Application.LoadLevel(a[1]);
                break;
            case "open":
                Open(a);
                break;
            case "support":
                Object.FindObjectOfType<SupportManager>().CallSupport(int.Parse(a[1]));
                break;
            case "spawn":
                // Any word other than "boss" spawns an ordinary enemy.
                bool boss = a[1] == "boss";
                // The two numbers are x and z on the ground plane at y 0. ObjectBuffer hands back
                // a pooled copy if one is free, so the object may be one that was used before.
                var go = ObjectBuffer.InstantiateObject(boss ? Scenes.Boss : Scenes.Enemy, new Vector3(Number(a[2]), 0, Number(a[3])), Quaternion.identity);
                // The prefix increment makes the first spawn Enemy1, not Enemy0.
                go.name = (boss ? "Boss" : "Enemy") + ++spawned;
                if (!boss)
                {
                    // As a wave would: one a black hole swallowed comes back with its scripts off.
                    go.GetComponent<NPC>().enabled = true;
                    go.GetComponent<NPCAI>().enabled = true;
                }
                break;
            case "hit":
                // The damage goes by message to the named object, where NPC.ApplyPlayDamage takes
                // it.
                Find(a[1]).SendMessage("ApplyPlayDamage", int.Parse(a[2]));
                break;
            default:
                throw new ArgumentException("unknown command");
        }
        // This one frame lets the scripts react to the command before the next line is read.
        Host.Step(Frame);
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same on every machine.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>The last object of that name that is on screen, so a screen opened later wins.</summary>
    static GameObject Find(string name)
    {
        // FindLast takes the last match in Host's order, so two screens with a button of the same
        // name resolve to the later one.
        var found = Host.FindAll<Transform>().FindLast(t => t.name == name);
        return found ? found.gameObject : throw new ArgumentException("nothing called " + name + " is on screen");
    }

    /// <summary>A uGUI button is selected and its MenuManager told; an NGUI button sends ButtonMessage up.</summary>
    static void Click(GameObject button)
    {
        // The walk starts at the button itself and stops at the first MenuManager above it.
        for (var t = button.transform; t; t = t.parent)
        {
            var menu = t.GetComponent<MenuManager>();
            if (menu)
            {
                // buttonMenu takes no argument, so the selected object is the only thing that
                // tells the menu which button was pressed.
                EventSystem.current.SetSelectedGameObject(button);
                menu.buttonMenu();
                return;
            }
        }
        // With no MenuManager on the path, the button passes itself as the message argument.
        button.SendMessageUpwards("ButtonMessage", button);
    }

    static void Key(KeyCode key, float seconds)
    {
        Host.Press(key);
        // Max keeps the key down for at least one frame: "key Space 0" holds it 1 frame, and "key
        // Space 0.1" holds it 6.
        Wait(Math.Max(seconds, Frame));
        Host.Release(key);
    }

    static void Stick(float x, float y)
    {
        // Both axes are scaled by half the pad's width, as Joystick divides by it. With a pad 100
        // wide centred at (50,50), "stick 1 0" puts the mouse at (100,50), which Joystick reads as
        // (1,0).
        Rect pad = UIManager.Joystick[0].GetComponent<GUITexture>().pixelInset;
        Vector2 centre = pad.center;
        // The button is held only for a nonzero offset, so "stick 0 0" releases it and Joystick
        // drops to zero.
        Host.Mouse(new Vector3(centre.x + x * pad.width / 2, centre.y + y * pad.width / 2, 0), x != 0 || y != 0);
    }

    static void Slider(string which, float value)
    {
        var setting = Object.FindObjectOfType<GameSetting>();
        // "sound" picks slider 0; any other word picks slider 1 and the music change.
        setting.slider[which == "sound" ? 0 : 1].value = value;
        if (which == "sound")
        {
            setting.SoundChange();
        }
        else
        {
            setting.MusicChange();
        }
    }

    public static void Wait(float seconds)
    {
        // The count is rounded, so 0.01 s gives 1 frame. The loop also stops early once the game
        // quits.
        for (int i = 0; i < Math.Round(seconds / Frame) && Application.isPlaying; i++)
        {
            Host.Step(Frame);
        }
    }

    static void Open(string[] a)
    {
        // An unknown dialog name throws KeyNotFoundException from the lookup. The copy goes under
        // the UI root, next to the screens.
        var dialog = NGUITools.AddChild(UIManager.UIManagerScript.gameObject, Scenes.Dialogs[a[1]]);
        if (a[1] == "HintShop")
        {
            // The third and fourth words become the prop name and lastUI; without them, a[n]
            // throws.
            dialog.GetComponent<HintShop>().prop_name = a[2];
            dialog.GetComponent<HintShop>().lastUI = a[3];
        }
        if (a[1] == "PopUpShop")
        {
            dialog.GetComponent<PopUpShop>().shouldGoto = a[2];
            dialog.GetComponent<PopUpShop>().lastUI = a[3];
        }
    }

    /// <summary>What the screen would show.</summary>
    static void State()
    {
        var screens = new List<string>();
        foreach (var t in Host.FindAll<Transform>())
        {
            // UIManagerScript is checked first, so state also works in a scene with no UI root.
            // The UI camera and the effect layer are children but are not screens.
            if (UIManager.UIManagerScript && t.parent == UIManager.UIManagerScript.transform && t.GetComponent<Camera>() == null && t.gameObject != UIManager.SpecialEffect)
            {
                screens.Add(t.name);
            }
        }
        foreach (var menu in Host.FindAll<MenuManager>())
        {
            // Help and setting are panels inside the menu canvas, not UIManager screens, so they
            // are listed only while active.
            screens.AddRange(new[] { menu.panelHelp, menu.panelSetting }.Where(panel => panel.activeSelf).Select(panel => panel.name));
        }
        Console.WriteLine("screens: " + string.Join(", ", screens));
        foreach (var label in Host.FindAll<UILabel>())
        {
            if (label.enabled)
            {
                // Newlines become spaces so each label stays on one output line.
                Console.WriteLine("label " + label.name + ": " + label.text.Replace("\n", " "));
            }
        }
        Console.WriteLine("game: " + UIManager.gameState + ", time scale " + Time.timeScale + ", score " + PlayerManager.score);
        if (PlayerManager.playerTransform)
        {
            Console.WriteLine("tank " + PlayerManager.playerTransform.position + ", camera " + Camera.main.transform.position);
        }
        foreach (var npc in Host.FindAll<NPC>())
        {
            // An NPC whose script is off is still listed, marked captured.
            Console.WriteLine("enemy " + npc.name + " " + npc.transform.position + " blood " + npc.blood + (npc.enabled ? "" : " (captured)"));
        }
        foreach (var boss in Host.FindAll<Boss>())
        {
            Console.WriteLine("boss " + boss.name + " " + boss.transform.position);
        }
        foreach (var t in Host.FindAll<Transform>())
        {
            // Each child of the effect layer is reported by its x scale.
            if (UIManager.SpecialEffect && t.parent == UIManager.SpecialEffect.transform)
            {
                Console.WriteLine("blood bar width " + t.localScale.x);
            }
        }
        foreach (var ai in Host.FindAll<BaseAI>())
        {
            Console.WriteLine("support " + ai.name + " " + ai.transform.position + " " + ai.State);
        }
        var music = Object.FindObjectOfType<AudioManager>();
        var sound = Object.FindObjectOfType<MusicManager>();
        // Volumes print only when both managers exist; AudioManager's source counts as music and
        // MusicManager's as sound.
        if (music && sound)
        {
            Console.WriteLine("volume: music " + music.GetComponent<AudioSource>().volume + ", sound " + sound.GetComponent<AudioSource>().volume);
        }
    }
}
