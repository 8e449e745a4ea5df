// The typed commands of the command loop: each acts as the player would, then runs the frames it needs.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Commands
{
    public const string Help = "commands: scene NAME | click NAME | press NAME | key NAME | drag NAME | wait SECONDS | show | quit";

    /// <summary>
    /// Splits the line into a command word and an argument. Commands that act on the scene (scene,
    /// click, press, key, drag) break out of the switch and reach Step, so their effect plays out
    /// in a frame. Empty, wait, show, quit and unknown lines return without stepping.
    /// </summary>
    public static void Run(string line)
    {
        // A count of 2 keeps the spaces inside the argument, so "click UI Root" gives the command
        // "click" and the argument "UI Root".
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string command = parts[0], argument = parts.Length > 1 ? parts[1].Trim() : "";
        switch (command)
        {
            case "":
                return;
            case "scene":
                // A name that Engine.IndexOf does not find loads nothing and prints nothing,
                // though Step still runs one frame.
                if (Engine.IndexOf(argument) >= 0) Application.LoadLevel(argument);
                break;
            case "click":
                Touch(argument, Engine.Click);
                break;
            case "press":
                Touch(argument, Engine.Press);
                break;
            case "key":
                KeyCode key;
                // Parsing ignores case, so "space" and "Space" give the same KeyCode.
                if (Enum.TryParse(argument, true, out key)) Engine.PressKey(key);
                else Console.WriteLine("unknown key " + argument);
                break;
            case "drag":
                GameObject target = Find(argument);
                // Only an object whose direct parent carries a UICenterOnChild can be centred.
                // When Find failed it has already printed its message, so nothing more is printed
                // here.
                UICenterOnChild center = target != null && target.transform.parent != null ? target.transform.parent.GetComponent<UICenterOnChild>() : null;
                if (center != null) center.CenterOn(target.transform);
                else if (target != null) Console.WriteLine(argument + " is not in a scroll view");
                break;
            case "wait":
                float seconds;
                // InvariantCulture makes "0.5" read with a dot whatever the machine's culture. The
                // case returns, so no extra Step follows Engine.Run.
                if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Engine.Run(seconds);
                else Console.WriteLine("wait takes seconds");
                return;
            case "show":
                Console.Write(Show());
                return;
            case "quit":
                // Ends the input loop once this line is done; Step also stops chaining frames on
                // it.
                Engine.quitRequested = true;
                return;
            default:
                Console.WriteLine("unknown command: " + line.Trim() + "\n" + Help);
                return;
        }
        Step();
    }

    /// <summary>One frame, and more while a frame loads a scene, so that a new scene has started.</summary>
    static void Step()
    {
        int loads;
        do
        {
            loads = Engine.loads;
            // If the frame raised Engine.loads, another frame runs so the new scene gets its first
            // frame. This goes on until a frame loads nothing or quit is asked.
            Engine.Step();
        } while (loads != Engine.loads && !Engine.quitRequested);
    }

    static GameObject Find(string name)
    {
        // GameObject.Find only returns active objects, so anything under a deactivated Templates
        // object cannot be named here.
        GameObject go = GameObject.Find(name);
        if (go == null) Console.WriteLine("no active object " + name);
        return go;
    }

    static void Touch(string name, Func<GameObject, bool> touch)
    {
        GameObject go = Find(name);
        // The touch function returns false when the object has nothing that takes the click or
        // press.
        if (go != null && !touch(go)) Console.WriteLine(name + " does not react");
    }

    /// <summary>The active hierarchy, an object a line with its state.</summary>
    public static string Show()
    {
        var text = new StringBuilder();
        // Starts from the objects with no parent and walks down from each one.
        foreach (GameObject go in Engine.All.Where(g => g.transform.parent == null)) Show(go, 0, text);
        return text.ToString();
    }

    static void Show(GameObject go, int depth, StringBuilder text)
    {
        // Returning here also skips every child, because children are only reached by the
        // recursion at the end.
        if (!go.activeInHierarchy || (go.hideFlags & HideFlags.HideInHierarchy) != 0) return;
        text.Append(new string(' ', depth * 2)).Append(go.name);
        UILabel label = go.GetComponent<UILabel>();
        // A label prints its text in quotes, plus "(hidden)" when the component is disabled.
        if (label != null) text.Append(" \"").Append(label.text).Append('"').Append(label.enabled ? "" : " (hidden)");
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null) text.Append(" sprite=").Append(sprite.spriteName);
        UIWidget widget = go.GetComponent<UIWidget>();
        // Colour is printed only when it is not white, which keeps plain widgets short.
        if (widget != null && widget.color != Color.white) text.Append(" color=").Append(widget.color);
        // Fill is shown only below 1, with at most two decimals: 0.333 prints as 0.33.
        if (sprite != null && sprite.fillAmount < 1) text.Append(" fill=").Append(sprite.fillAmount.ToString("0.##"));
        UIToggle toggle = go.GetComponent<UIToggle>();
        if (toggle != null) text.Append(" toggle=").Append(toggle.value);
        UIPopupList list = go.GetComponent<UIPopupList>();
        if (list != null) text.Append(" value=").Append(list.value);
        UIProgressBar bar = go.GetComponent<UIProgressBar>();
        if (bar != null) text.Append(" value=").Append(bar.value.ToString("0.##"));
        MeshFilter mesh = go.GetComponent<MeshFilter>();
        if (mesh != null && mesh.sharedMesh != null) text.Append(" mesh=").Append(mesh.sharedMesh.vertexCount).Append(" vertices");
        BoxCollider collider = go.GetComponent<BoxCollider>();
        if (collider != null && !collider.enabled) text.Append(" (collider off)");
        text.Append(" at ").Append(go.transform.localPosition);
        Quaternion r = go.transform.localRotation;
        // The identity rotation has |w| = 1. A 2° turn gives w = cos 1° ≈ 0.99985 and is not
        // printed, while a 5° turn gives w ≈ 0.99905 and is.
        if (Math.Abs(r.w) < 0.9999f) text.Append(" turned ").Append(r);
        text.Append('\n');
        // Each level down indents two more spaces.
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1, text);
    }
}
