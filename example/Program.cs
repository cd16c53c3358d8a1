using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The host: starts the game in Lobby_JF (or the scene named as its argument) and passes the
/// player's input in, one command a line: click NAME, down NAME, drop NAME, yaw DEG, wait SECONDS,
/// fps N, press BUTTON, release BUTTON, show [NAME], call NAME METHOD [ARG ...]. PlayerPrefs are
/// kept in PlayerPrefs.txt beside the program.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Lobby_JF", Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        string line;
        while ((line = Console.ReadLine()) != null) Command(line, Console.Out);
    }

    /// <summary>A fresh engine with the scenes and prefabs registered, in that scene after its first
    /// frame; the preferences are read from and kept in that file, or only in memory.</summary>
    public static void Start(string scene = "Lobby_JF", string preferencesFile = null)
    {
        EngineHost.Reset();
        if (preferencesFile != null) EngineHost.KeepPreferences(preferencesFile);
        Scenes.Register();
        SceneManager.LoadScene(scene);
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
            case "down": Pointer(arg, true, output); break;
            case "drop": Pointer(arg, false, output); break;
            case "yaw": Yaw(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "wait": EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "fps": Time.captureDeltaTime = 1f / float.Parse(arg, CultureInfo.InvariantCulture); break;
            case "press": EngineHost.SetButton(arg, true); break;
            case "release": EngineHost.SetButton(arg, false); break;
            case "show": Show(arg, output); break;
            case "call": Call(arg.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), output); break;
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

    // The gaze pointer's button goes down or is released over an active object: its handlers get the
    // gaze point (the centre of the main camera's view), as Unity's event system hands it on.
    public static void Pointer(string name, bool down, TextWriter output)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            output.WriteLine("no active object " + name);
            return;
        }
        Camera cam = Camera.main;
        PointerEventData data = new PointerEventData { position = new Vector2(cam.pixelWidth / 2f, cam.pixelHeight / 2f), enterEventCamera = cam };
        foreach (Component c in go.GetComponents<Component>())
        {
            if (down && c is IPointerDownHandler) ((IPointerDownHandler)c).OnPointerDown(data);
            if (!down && c is IDropHandler) ((IDropHandler)c).OnDrop(data);
        }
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
        Transform t = go.transform;
        // Turned: the rotation is not the identity (w of a unit quaternion below 1).
        string rotation = Math.Abs(t.rotation.w) < 0.99999f ? " rot " + t.eulerAngles : "";
        output.WriteLine(indent + go.name + " " + t.position + rotation);
        foreach (Component c in go.GetComponents<Component>())
        {
            string text = Describe(c);
            if (text != null) output.WriteLine(indent + "  " + c.GetType().Name + " " + text);
        }
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject child = t.GetChild(i).gameObject;
            if (child.activeSelf) Print(child, indent + "  ", output);
        }
    }

    static string Describe(Component c)
    {
        if (c is Image) return "sprite=" + Value(((Image)c).sprite) + " fill=" + Value(((Image)c).fillAmount);
        if (c is Text) return "\"" + ((Text)c).text + "\" color=" + ((Text)c).color;
        if (c is AudioSource)
        {
            AudioSource a = (AudioSource)c;
            return "clip=" + Value(a.clip) + " playing=" + a.isPlaying + " loop=" + a.loop + " volume=" + Value(a.volume);
        }
        if (c is MeshRenderer) return "_Emission=" + ((MeshRenderer)c).material.GetColor("_Emission");
        return c.GetType().Assembly == typeof(JF_GameCtrl).Assembly ? Fields(c) : null;
    }

    // The public fields as an inspector shows them: "name=value ...".
    static string Fields(object o)
    {
        string text = "";
        foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.IsDefined(typeof(HideInInspector), false) || !Shown(f.FieldType)) continue;
            text += " " + f.Name + "=" + Value(f.GetValue(o));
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

    #region call
    // What a caller outside src/ does (the sister game's scripts, buttons wired in the inspector):
    // calls the public method METHOD (or sets or gets the property) with the words as arguments, on
    // the first component of the active object NAME that has it, else on the game's class NAME
    // (static, or through its static instance/Instance), and prints what it returns.
    public static void Call(string[] words, TextWriter output)
    {
        if (words.Length < 2)
        {
            output.WriteLine("call NAME METHOD [ARG ...]");
            return;
        }
        string[] args = new string[words.Length - 2];
        Array.Copy(words, 2, args, 0, args.Length);
        List<object> targets = new List<object>();
        GameObject go = GameObject.Find(words[0]);
        if (go != null) targets.AddRange(go.GetComponents<Component>());
        foreach (Type type in typeof(JF_GameCtrl).Assembly.GetTypes())
        {
            if (type.Name != words[0]) continue;
            targets.Add(type);
            foreach (string member in new[] { "instance", "Instance" })
            {
                PropertyInfo p = type.GetProperty(member, BindingFlags.Public | BindingFlags.Static);
                FieldInfo f = type.GetField(member, BindingFlags.Public | BindingFlags.Static);
                object instance = p != null ? p.GetValue(null) : f != null ? f.GetValue(null) : null;
                if (instance != null) targets.Add(instance);
            }
        }
        foreach (object target in targets)
        {
            bool isStatic = target is Type;
            Type type = isStatic ? (Type)target : target.GetType();
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance)))
            {
                object[] values = Arguments(m, words[1], args);
                if (values == null) continue;
                try
                {
                    object result = m.Invoke(isStatic ? null : target, values);
                    if (m.ReturnType != typeof(void)) PrintResult(result, output);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                return;
            }
        }
        output.WriteLine("no " + words[1] + " taking " + args.Length + " arguments on " + words[0]);
    }

    // The words as that method's parameters (missing optional ones take their default), or null when
    // it is not the one named or they do not fit.
    static object[] Arguments(MethodInfo m, string name, string[] words)
    {
        if (m.Name != name && m.Name != "set_" + name && m.Name != "get_" + name) return null;
        ParameterInfo[] parameters = m.GetParameters();
        if (words.Length > parameters.Length) return null;
        object[] values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            Type type = parameters[i].ParameterType;
            if (i >= words.Length)
            {
                if (!parameters[i].IsOptional) return null;
                values[i] = parameters[i].DefaultValue;
            }
            else if (type == typeof(string)) values[i] = words[i];
            else if (type == typeof(bool) && (words[i] == "true" || words[i] == "false")) values[i] = words[i] == "true";
            else if (type.IsPrimitive && type != typeof(bool))
            {
                try { values[i] = Convert.ChangeType(words[i], type, CultureInfo.InvariantCulture); }
                catch (Exception) { return null; }
            }
            else return null;
        }
        return values;
    }

    // A table row: its public fields; a list: each item; else the value.
    static void PrintResult(object result, TextWriter output)
    {
        if (result is IList)
        {
            foreach (object item in (IList)result) PrintResult(item, output);
            return;
        }
        if (result == null || result is UnityEngine.Object || result.GetType().IsValueType || result.GetType().Assembly != typeof(JF_GameCtrl).Assembly)
        {
            output.WriteLine(Value(result));
            return;
        }
        output.WriteLine(result.GetType().Name + " " + Fields(result));
    }
    #endregion
}
