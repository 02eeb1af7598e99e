// Stand-in for the Unity player: a console program that loads a scene by name, runs frames, takes
// typed commands in place of the touch screen and keyboard, and prints the screen as text.
//
// Commands, one per line ('#' starts a comment):
//   tap PATH [#N]       NGUI's OnPress(true), OnClick, OnPress(false) on the object (the N-th one of that
//                       path, as screen lists them), as UICamera sends them
//   type PATH TEXT      types TEXT into the UIInput on the object
//   key KEY             presses a key for one frame (KeyCode name); hold KEY / release KEY keep it down
//   touch X Y [SECONDS] a finger on the screen at pixel X, Y for one frame (or held there, moving, SECONDS long)
//   button CAPTION [#N] clicks the OnGUI button with that caption (the N-th one drawn with it)
//   toggle CAPTION on|off, slider N VALUE   set an OnGUI toggle or the N-th OnGUI slider
//   wait SECONDS        lets game time pass
//   screen              prints the screen
//   quit
// PATH is an object's path from its scene root ("UI Root (2D)/Panel/Button") or its end ("Button").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

static class Program
{
    const float Frame = 1f / 30f;

    static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Engine.SceneLoader = Scenes.Load;
        PushTokenServer.Start();
        Engine.LoadScene(args.Length > 0 ? args[0] : "LogoTitleScene");
        Engine.RunFrame(Frame);

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            string[] parts = line.Split(new[] { ' ' }, 2);
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            try
            {
                if (!Run(parts[0], rest))
                    return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + e.Message);
            }
        }
        return 0;
    }

    static bool Run(string command, string rest)
    {
        switch (command)
        {
            case "quit":
                return false;
            case "screen":
                PrintScreen();
                return true;
            case "wait":
                for (float t = float.Parse(rest, CultureInfo.InvariantCulture); t > 0f; t -= Frame)
                    Engine.RunFrame(Frame);
                return true;
            case "tap":
                Tap(rest);
                break;
            case "type":
            {
                int split = rest.LastIndexOf(' ');
                Find(rest.Substring(0, split)).GetComponent<UIInput>().text = rest.Substring(split + 1);
                break;
            }
            case "key":
                Engine.TapKey(Key(rest));
                break;
            case "hold":
                Engine.PressKey(Key(rest));
                break;
            case "release":
                Engine.ReleaseKey(Key(rest));
                break;
            case "touch":
            {
                string[] p = rest.Split(' ');
                float x = float.Parse(p[0], CultureInfo.InvariantCulture), y = float.Parse(p[1], CultureInfo.InvariantCulture);
                Engine.AddTouch(TouchPhase.Began, x, y);
                // With SECONDS the finger stays down there, moving, that long (the touch pad's drag).
                for (float t = p.Length > 2 ? float.Parse(p[2], CultureInfo.InvariantCulture) : 0f; t > 0f; t -= Frame)
                {
                    Engine.RunFrame(Frame);
                    Engine.AddTouch(TouchPhase.Moved, x, y);
                }
                break;
            }
            case "button":
            {
                int split = rest.LastIndexOf(" #");
                int nth;
                if (split > 0 && int.TryParse(rest.Substring(split + 2), out nth))
                    Engine.ClickGuiButton(rest.Substring(0, split), nth);
                else
                    Engine.ClickGuiButton(rest);
                break;
            }
            case "toggle":
            {
                int split = rest.LastIndexOf(' ');
                Engine.SetGuiToggle(rest.Substring(0, split), rest.Substring(split + 1) == "on");
                break;
            }
            case "slider":
            {
                string[] p = rest.Split(' ');
                Engine.SetGuiSlider(int.Parse(p[0]), float.Parse(p[1], CultureInfo.InvariantCulture));
                break;
            }
            default:
                Console.WriteLine("! unknown command: " + command);
                return true;
        }
        Engine.RunFrame(Frame);
        return true;
    }

    static KeyCode Key(string name)
    {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    // A tap reaches an object only while it is active and its collider, if it has one, is enabled.
    static void Tap(string path)
    {
        GameObject go = Find(path);
        Collider collider = go.GetComponent<Collider>();
        if (collider != null && !collider.enabled)
        {
            Console.WriteLine("! " + path + " does not take taps now");
            return;
        }
        // A full-screen collider in front (an open popup, the input blocker) takes the tap instead.
        foreach (GameObject cover in Active())
        {
            BoxCollider box = cover.GetComponent<BoxCollider>();
            if (box != null && box.enabled && box.size.x >= Screen.width / 2f && cover.transform.position.z < go.transform.position.z
                && !Path(go).StartsWith(Path(cover) + "/") && go != cover)
            {
                Console.WriteLine("! " + Path(cover) + " covers " + path);
                return;
            }
        }
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
    }

    static GameObject Find(string path)
    {
        int split = path.LastIndexOf(" #"), nth = 0;
        if (split > 0 && int.TryParse(path.Substring(split + 2), out nth))
            path = path.Substring(0, split);
        List<GameObject> found = Active().Where(go => Path(go) == path || Path(go).EndsWith("/" + path)).ToList();
        if (nth > 0 && nth <= found.Count)
            return found[nth - 1];
        if (found.Count == 1)
            return found[0];
        throw new Exception(found.Count == 0 ? "no active object " + path
            : path + " names " + found.Count + " objects: " + string.Join(", ", found.Select(Path)));
    }

    static IEnumerable<GameObject> Active()
    {
        foreach (GameObject root in Engine.SceneRoots())
            foreach (GameObject go in Walk(root))
                yield return go;
    }

    // NGUI draws nothing at scale zero, and its raycast misses it.
    static IEnumerable<GameObject> Walk(GameObject go)
    {
        if (!go.activeSelf || go.transform.localScale == Vector3.zero)
            yield break;
        yield return go;
        for (int i = 0; i < go.transform.childCount; i++)
            foreach (GameObject child in Walk(go.transform.GetChild(i).gameObject))
                yield return child;
    }

    static string Path(GameObject go)
    {
        Transform parent = go.transform.parent;
        return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
    }

    // The active labels with their paths, checkboxes, pictures, buttons (a collider and a script taking
    // NGUI's OnClick), panels and popups, and what OnGUI drew.
    static void PrintScreen()
    {
        Console.WriteLine("=== " + Application.loadedLevelName + " (" + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + " s)");
        foreach (GameObject go in Active())
        {
            UILabel label = go.GetComponent<UILabel>();
            UICheckbox box = go.GetComponent<UICheckbox>();
            UITexture picture = go.GetComponent<UITexture>();
            Collider collider = go.GetComponent<Collider>();
            bool top = go.transform.parent != null && go.transform.parent.parent == null && go.transform.parent.GetComponent<UIRoot>() != null;
            if (label != null && label.text.Length > 0)
                Console.WriteLine("  " + Path(go) + ": " + label.text.Replace("\n", " / "));
            else if (box != null)
                Console.WriteLine("  " + Path(go) + (box.isChecked ? " [x]" : " [ ]"));
            else if (picture != null && picture.material != null && picture.material.mainTexture != null)
                Console.WriteLine("  " + Path(go) + " [image " + picture.material.mainTexture.name + "]");
            else if (collider != null && go.GetComponents<MonoBehaviour>().Any(m => m is UIButtonMessage || m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(f => f.Name == "OnClick")))
                Console.WriteLine("  " + Path(go) + (collider.enabled ? " (button)" : " (button, disabled)"));
            else if (top || go.name.IndexOf("panel", StringComparison.OrdinalIgnoreCase) >= 0 || go.name.IndexOf("popup", StringComparison.OrdinalIgnoreCase) >= 0)
                Console.WriteLine("  [" + Path(go) + "]");
        }
        foreach (GuiItem item in Engine.GuiItems)
            Console.WriteLine("  gui " + item);
    }
}
