using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The host: starts the game in Lobby_JF and passes the player's input in, one command a line:
/// click NAME, yaw DEG, wait SECONDS, press BUTTON, release BUTTON, show [NAME].
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Command(line, Console.Out);
    }

    /// <summary>A fresh engine with the scenes and prefabs registered, in the lobby after its first frame.</summary>
    public static void Start()
    {
        EngineHost.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Lobby_JF");
        EngineHost.Step();
        EngineHost.Step();
    }

    public static void Command(string line, TextWriter output)
    {
        string[] parts = line.Trim().Split(new char[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "": break;
            case "click": Click(arg, output); break;
            case "yaw": Yaw(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "wait": EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "press": EngineHost.SetButton(arg, true); break;
            case "release": EngineHost.SetButton(arg, false); break;
            case "show": Show(arg, output); break;
            default: output.WriteLine("unknown command: " + line); break;
        }
    }

    // The gaze pointer clicks an active button.
    public static void Click(string name, TextWriter output)
    {
        GameObject go = GameObject.Find(name);
        uGUICrossNodeBase button = go != null ? go.GetComponent<uGUICrossNodeBase>() : null;
        if (button == null) output.WriteLine("no active button " + name);
        else button.OnClick();
    }

    // Turns the head.
    public static void Yaw(float degrees)
    {
        GameObject.Find("OVRCameraRig/MainCamera").transform.localEulerAngles = new Vector3(0, degrees, 0);
    }

    #region show
    public static void Show(string name, TextWriter output)
    {
        if (name.Length > 0)
        {
            GameObject go = GameObject.Find(name);
            if (go == null) output.WriteLine("no active object " + name);
            else Print(go, "", output);
            return;
        }
        foreach (Transform t in (Transform[])UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
        {
            if (t.parent == null) Print(t.gameObject, "", output);
        }
    }

    static void Print(GameObject go, string indent, TextWriter output)
    {
        output.WriteLine(indent + go.name);
        foreach (Component c in go.GetComponents<Component>())
        {
            string text = Describe(c);
            if (text != null) output.WriteLine(indent + "  " + c.GetType().Name + " " + text);
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            if (child.activeSelf) Print(child, indent + "  ", output);
        }
    }

    static string Describe(Component c)
    {
        if (c is Image) return "sprite=" + Value(((Image)c).sprite) + " fill=" + Value(((Image)c).fillAmount);
        if (c is Text) return "\"" + ((Text)c).text + "\"";
        if (c is MeshRenderer) return "_Emission=" + ((MeshRenderer)c).material.GetColor("_Emission");
        if (c.GetType().Assembly != typeof(JF_GameCtrl).Assembly) return null;
        string text = "";
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.IsDefined(typeof(HideInInspector), false) || !Shown(f.FieldType)) continue;
            text += " " + f.Name + "=" + Value(f.GetValue(c));
        }
        return text.TrimStart();
    }

    // What an inspector shows: plain values, engine objects and their arrays and lists.
    static bool Shown(Type t)
    {
        if (t.IsArray) return Shown(t.GetElementType());
        if (t.IsGenericType) return Shown(t.GetGenericArguments()[0]) && typeof(IList).IsAssignableFrom(t);
        return t.IsValueType || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t);
    }

    static string Value(object v)
    {
        if (v is UnityEngine.Object) return (UnityEngine.Object)v ? ((UnityEngine.Object)v).name : "None";
        if (v == null) return "None";
        if (v is float) return ((float)v).ToString("0.##", CultureInfo.InvariantCulture);
        if (v is ICollection) return "[" + ((ICollection)v).Count + "]";
        return v.ToString();
    }
    #endregion
}
