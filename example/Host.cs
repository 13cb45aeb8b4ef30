/*
 * Turns text lines into engine input. Start sets the headset state, registers the scene builders
 * and loads the menu. Run applies one command, either to EngineHost's input or straight to a UI
 * component, and then advances one or more frames. Scripts read that input during
 * EngineHost.Frame, which clears it afterwards, so a key or button lasts one frame. Click tracks
 * the selected button and fires the select and deselect actions stored in EventTriggers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the scripts: loads the menu and turns each input line into one frame
/// (or more, for wait), delivering keys, the pointer, mouse buttons, the wheel, clicks and slides.
/// </summary>
public static class Host
{
    // The scene's event triggers: what selecting and deselecting a button runs.
    public static readonly Dictionary<GameObject, (UnityAction select, UnityAction deselect)> EventTriggers = new Dictionary<GameObject, (UnityAction, UnityAction)>();
    /// <summary>
    /// The button that the last accepted click selected; it is static, so it outlives a scene load
    /// and is compared against objects of the next scene.
    /// </summary>
    static GameObject selected;

    public static void Start(bool vr)
    {
        EngineHost.SetHeadset(vr);
        Scenes.Register();
        EngineHost.Load("VRF_Menu");
    }

    public static void Run(string line)
    {
        // Runs of spaces are dropped, so a blank line gives no words, reaches the null case and
        // still advances one frame.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = w.Length > 1 ? w[1] : "";
        int frames = 1;
        bool show = false;
        try
        {
            switch (w.FirstOrDefault())
            {
                case null:
                    break;
                case "mouse":
                    // Two numbers after the word give a screen point directly; one word instead
                    // names an object whose screen point is looked up, and a name with no object
                    // throws, which the catch reports.
                    EngineHost.MoveMouse(w.Length > 2 ? new Vector3(Number(w[1]), Number(w[2]), 0) : ScreenPointOf(arg));
                    break;
                case "down":
                case "up":
                    // A button number that isn't an integer throws FormatException, which is
                    // reported below; the frame still runs.
                    EngineHost.MouseButton(int.Parse(arg), w[0] == "down");
                    break;
                case "wheel":
                    EngineHost.TurnWheel(Number(arg));
                    break;
                case "click":
                    Click(arg);
                    break;
                case "slide":
                    Slider slider = Find(arg)?.GetComponent<Slider>();
                    if (slider == null) Console.WriteLine($"slide: no slider named {arg}");
                    else slider.value = Number(w[2]);
                    break;
                case "wait":
                    // Turns seconds into whole frames, rounding up, with 1e-3 taken off so float
                    // error doesn't add a frame: were deltaTime 0.02, wait 0.1 gives 5 frames,
                    // wait 0.11 gives 6, and wait 0 gives the minimum of 1.
                    frames = Math.Max(1, (int)Math.Ceiling(Number(arg) / Time.deltaTime - 1e-3));
                    break;
                case "show":
                    show = true;
                    break;
                default:
                    // A first word that matches a KeyCode member's name exactly, case included,
                    // queues that key for the next frame.
                    if (Enum.IsDefined(typeof(KeyCode), w[0])) EngineHost.PressKey(Enum.Parse<KeyCode>(w[0]));
                    else Console.WriteLine("unknown input: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            // A failed command still runs its frames, and a failed wait keeps frames at 1.
            EngineHost.Report(e);
        }
        for (int i = 0; i < frames && !EngineHost.quit; i++) EngineHost.Frame();
        // What is shown is the state after the line's frame.
        if (show) Show(arg);
    }

    /// <summary>A scene object by name, an active one first.</summary>
    public static GameObject Find(string name) => EngineHost.SceneObjects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Where the current camera sees the object.</summary>
    static Vector3 ScreenPointOf(string name)
    {
        GameObject target = Find(name) ?? throw new ArgumentException($"no object named {name}");
        // Without a Camera.main, the first active object carrying a Camera is used; if there is
        // none at all, First throws InvalidOperationException.
        Camera camera = Camera.main ?? EngineHost.SceneObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).First(c => c != null);
        return camera.WorldToScreenPoint(target.transform.position);
    }

    /// <summary>As the event system does, the click selects the button, deselecting the one selected before.</summary>
    static void Click(string name)
    {
        GameObject g = Find(name);
        Button button = g?.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine($"click: no button named {name}");
            return;
        }
        if (!g.activeInHierarchy || !button.interactable)
        {
            Console.WriteLine($"click: {name} can't be clicked");
            return;
        }
        // Clicking the selected button again skips the select and deselect actions and only
        // invokes onClick.
        if (selected != g)
        {
            // Deselect runs on the old button before select runs on the new one; a button without
            // an EventTriggers entry is still selected, just with no actions.
            if (selected && EventTriggers.TryGetValue(selected, out var old)) old.deselect();
            selected = g;
            if (EventTriggers.TryGetValue(g, out var now)) now.select();
        }
        button.onClick.Invoke();
    }

    static void Show(string name)
    {
        GameObject g = Find(name);
        if (g == null)
        {
            Console.WriteLine($"show: no object named {name}");
            return;
        }
        Transform t = g.transform;
        string state = g.activeInHierarchy ? "active" : g.activeSelf ? "inactive (a parent is off)" : "inactive";
        Console.WriteLine($"{g.name}: {state}, parent {(t.parent ? t.parent.name : "none")}, tag {g.tag}");
        Console.WriteLine($"  position {t.position}, euler {t.eulerAngles}, scale {t.localScale}");
        // Skips the first component, which Unity keeps as the Transform already printed above.
        foreach (Component c in g.GetComponents<Component>().Skip(1))
        {
            Console.WriteLine("  " + c switch
            {
                Text x => $"Text \"{x.text}\"",
                InputField x => $"InputField \"{x.text}\"",
                Slider x => $"Slider {x.value:F2} in {x.minValue:F2}..{x.maxValue:F2}",
                Button x => "Button " + (x.interactable ? "interactable" : "not interactable"),
                Image x => $"Image {x.color}",
                MeshFilter x => $"MeshFilter {x.sharedMesh?.name}",
                MeshRenderer x => $"MeshRenderer {(x.enabled ? "on" : "off")}, materials {string.Join(", ", x.sharedMaterials.Select(m => m.name))}",
                Collider x => $"Collider {(x.enabled ? "enabled" : "disabled")}, {(x.isTrigger ? "trigger" : "solid")}",
                Rigidbody x => $"Rigidbody {(x.useGravity ? "gravity" : "no gravity")}, {(x.isKinematic ? "kinematic" : "not kinematic")}",
                Canvas x => $"Canvas {x.renderMode} through {(x.worldCamera ? x.worldCamera.name : "no camera")}",
                CanvasScaler x => $"CanvasScaler {x.screenMatchMode}",
                Behaviour x => $"{x.GetType().Name} {(x.enabled ? "enabled" : "disabled")}",
                _ => c.GetType().Name
            });
        }
    }
}
