// Plays the Unity player's part: starts a fresh world from the boot scene (as a new run of the
// app: only the save file is kept), builds each scene the game loads, runs frames and carries out
// the commands tap, send, set, back, wait, show and quit. Debug lines and toasts are printed as
// they happen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlayer
{
    const int framesAfterCommand = 3;

    static List<KeyValuePair<FieldInfo, object>> initialStatics;

    readonly TextWriter output;
    readonly StringBuilder commandOutput = new StringBuilder();
    readonly HashSet<ToastMessage> toastsSeen = new HashSet<ToastMessage>();

    public GamePlayer(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>A new run of the app: every object and static of the last run is gone; the save file stays.</summary>
    public void Boot()
    {
        // Unlike a real relaunch, the process lives on, so the first boot records every static
        // field that is neither const nor readonly, after forcing its class constructor to run,
        // and each later boot writes those recorded values back.
        if (initialStatics == null) initialStatics = TakeStatics(typeof(BCScene).Assembly);
        EngineHost.Reset();
        foreach (var pair in initialStatics) pair.Key.SetValue(null, pair.Value);
        PlayerPrefs.Reload();
        toastsSeen.Clear();
        commandOutput.Clear();
        EngineHost.LogSink = Print;
        SceneManager.sceneBuilder = new SceneBuilder().Build;
        SceneManager.LoadScene("Boot");
        RunFrames(framesAfterCommand);
    }

    static List<KeyValuePair<FieldInfo, object>> TakeStatics(Assembly assembly)
    {
        var list = new List<KeyValuePair<FieldInfo, object>>();
        foreach (Type type in assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) list.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
        }
        return list;
    }

    void Print(string line)
    {
        output?.WriteLine(line);
        commandOutput.AppendLine(line);
    }

    /// <summary>Carries out one command line and answers what was printed since the last command.</summary>
    public string Run(string line)
    {
        Execute(line);
        string printed = commandOutput.ToString();
        commandOutput.Clear();
        return printed;
    }

    /// <summary>Carries out one command line; false once the player quits.</summary>
    public bool Execute(string line)
    {
        List<string> words = Split(line);
        if (words.Count == 0) return true;
        try
        {
            switch (words[0])
            {
                case "tap": Call(words, true); break;
                case "send": Call(words, false); break;
                case "set": Set(words); break;
                case "back":
                    EngineHost.PressBackKey();
                    RunFrames(framesAfterCommand);
                    break;
                case "wait": RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "show": Show(); break;
                case "quit": return false;
                default: Print("Unknown command: " + words[0]); break;
            }
        }
        catch (PlayerException e)
        {
            Print("! " + e.Message);
        }
        return true;
    }

    public void RunFrames(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineHost.Step();
            ReportToasts();
        }
    }

    public void RunSeconds(float seconds)
    {
        // Time here moves in whole frames of EngineHost.FrameTime, not by the clock: the span is
        // rounded up to frames, at least one, and the 1e-4 keeps float error from adding a frame,
        // so 1 second at a frame time of 0.02 gives 50 frames.
        RunFrames(Math.Max(1, (int)Math.Ceiling(seconds / EngineHost.FrameTime - 1e-4)));
    }

    void ReportToasts()
    {
        foreach (GameObject root in EngineHost.Roots())
            foreach (ToastMessage toast in root.GetComponentsInChildren<ToastMessage>(false))
                if (toastsSeen.Add(toast)) Print("Toast: " + toast.labelMessage.text);
    }

    // ---------- finding what a command names ----------

    public class PlayerException : Exception
    {
        public PlayerException(string message) : base(message) { }
    }

    /// <summary>Active components: the open popups first (newest first), then the current scene, then the rest.</summary>
    public List<Component> ActiveComponents()
    {
        var ordered = new List<Component>();
        var seen = new HashSet<Component>();
        void AddTree(GameObject go)
        {
            foreach (Component c in go.GetComponentsInChildren<Component>(false))
                if (seen.Add(c)) ordered.Add(c);
        }
        BCSceneInfo current = BCSceneManager.Instance.CurrentScene();
        if (current != null)
        {
            List<BCLayer> layers = current.scene.GetComponent<BCScene>()._activeLayers;
            for (int i = layers.Count - 1; i >= 0; i--)
                if (layers[i] != null && layers[i].gameObject.activeInHierarchy) AddTree(layers[i].gameObject);
            AddTree(current.scene);
        }
        foreach (GameObject root in EngineHost.Roots())
            if (root.activeSelf) AddTree(root);
        return ordered;
    }

    static bool IsA(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
            if (t.Name == name) return true;
        return false;
    }

    /// <summary>"Type" or "Type#n": the n-th (from 1) active component of that type.</summary>
    public Component FindComponent(string reference)
    {
        string typeName = reference;
        int n = 1;
        int hash = reference.IndexOf('#');
        if (hash >= 0)
        {
            typeName = reference.Substring(0, hash);
            n = int.Parse(reference.Substring(hash + 1), CultureInfo.InvariantCulture);
        }
        List<Component> matches = ActiveComponents().Where(c => IsA(c.GetType(), typeName)).ToList();
        if (n < 1 || n > matches.Count) throw new PlayerException(string.Format("No active {0} #{1} ({2} active)", typeName, n, matches.Count));
        return matches[n - 1];
    }

    /// <summary>
    /// A tap here calls the named method by reflection, not through a touch that NGUI routes to a
    /// collider, so the checks below take the place of what a real touch would meet: an argument
    /// whose Collider2D is disabled, or a button from SceneBuilder.clickButtons that is disabled or
    /// inactive, stops the call; a send also reaches non-public methods, which no touch could.
    /// </summary>
    void Call(List<string> words, bool isTap)
    {
        if (words.Count < 2) throw new PlayerException("Which method?");
        string spec = words[1];
        string[] args = words.Skip(2).ToArray();
        int dot = spec.LastIndexOf('.');
        string methodName = spec.Substring(dot + 1);
        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | (isTap ? 0 : BindingFlags.NonPublic);
        IEnumerable<Component> targets = dot < 0 ? ActiveComponents() : new[] { FindComponent(spec.Substring(0, dot)) };

        foreach (Component target in targets)
        {
            MethodInfo method = target.GetType().GetMethods(flags)
                .FirstOrDefault(m => m.Name == methodName && !m.IsGenericMethod && args.Length <= m.GetParameters().Length
                    && args.Length >= m.GetParameters().Count(p => !p.IsOptional));
            if (method == null) continue;
            object[] values = Convert(method.GetParameters(), args);
            foreach (object value in values)
            {
                Collider2D collider = (value as Component)?.GetComponent<Collider2D>();
                if (collider != null && !collider.enabled)
                {
                    Print(string.Format("({0} does not take taps)", ((Component)value).name));
                    return;
                }
            }
            if (isTap && TakesNoTap(target, method, values)) return;
            Print(string.Format("> {0}.{1}", target.GetType().Name, methodName));
            EngineHost.Run(target, method, values);
            if (isTap) EngineHost.PressMouse();
            RunFrames(framesAfterCommand);
            return;
        }
        throw new PlayerException(string.Format("No active component has {0}({1} arguments): {2}", methodName, args.Length, spec));
    }

    /// <summary>A disabled or hidden button takes no tap.</summary>
    bool TakesNoTap(Component target, MethodInfo method, object[] values)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            if (!SceneBuilder.clickButtons.TryGetValue(t.Name + "." + method.Name, out Func<Component, object[], UIButton> find)) continue;
            UIButton button = find(target, values);
            if (button == null || (button.isEnabled && button.gameObject.activeInHierarchy)) return false;
            Print(string.Format("({0} is disabled: no tap)", button.name));
            return true;
        }
        return false;
    }

    object[] Convert(ParameterInfo[] parameters, string[] args)
    {
        var values = new object[parameters.Length];
        for (int i = args.Length; i < parameters.Length; i++) values[i] = parameters[i].DefaultValue;
        for (int i = 0; i < args.Length; i++)
        {
            Type t = parameters[i].ParameterType;
            string a = args[i];
            if (t == typeof(string) || t == typeof(object)) values[i] = a;
            else if (t.IsEnum) values[i] = Enum.Parse(t, a);
            else if (t == typeof(bool)) values[i] = bool.Parse(a);
            else if (t == typeof(GameObject)) values[i] = FindGameObject(a);
            else if (typeof(Component).IsAssignableFrom(t)) values[i] = FindComponent(a);
            else values[i] = System.Convert.ChangeType(a, t, CultureInfo.InvariantCulture);
        }
        return values;
    }

    GameObject FindGameObject(string nameOrReference)
    {
        foreach (Component c in ActiveComponents())
            if (c is Transform && c.name == nameOrReference) return c.gameObject;
        return FindComponent(nameOrReference).gameObject;
    }

    /// <summary>set Type[#n].field value: types into a UIInput or moves a UISlider.</summary>
    void Set(List<string> words)
    {
        if (words.Count < 2) throw new PlayerException("set Type[#n].field value");
        int dot = words[1].LastIndexOf('.');
        Component owner = FindComponent(words[1].Substring(0, dot));
        string fieldName = words[1].Substring(dot + 1);
        FieldInfo field = owner.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
        string value = string.Join(" ", words.Skip(2));
        object widget = field?.GetValue(owner);
        if (widget == null && (owner is UIInput || owner is UIProgressBar)) widget = owner;
        if (widget is UIInput input) input.value = value;
        else if (widget is UIProgressBar bar) bar.value = float.Parse(value, CultureInfo.InvariantCulture);
        else throw new PlayerException(words[1] + " is not an input or a slider");
        Print(string.Format("> {0} = {1}", words[1], value));
        RunFrames(framesAfterCommand);
    }

    // ---------- show ----------

    void Show()
    {
        BCSceneManager.Instance.LogStack();
        BCSceneInfo current = BCSceneManager.Instance.CurrentScene();
        if (current != null)
        {
            var layers = current.scene.GetComponent<BCScene>()._activeLayers.Where(l => l != null).Select(l => l.GetType().Name);
            Print("Open layers: " + string.Join(", ", layers));
        }
        foreach (GameObject root in EngineHost.Roots())
        {
            if (!root.activeSelf) continue;
            foreach (UILabel label in root.GetComponentsInChildren<UILabel>(false))
                Print(string.Format("  {0}: {1}", PathOf(label.transform), label.text));
        }
        var playing = new List<string>();
        foreach (string category in new[] { "BGM", "EFFECT", "VOICE" })
            playing.AddRange(AudioController.GetPlayingAudioObjectsInCategory(category).Select(o => o.audioID));
        Print("Playing: " + string.Join(", ", playing));
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static List<string> Split(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line.Trim())
        {
            if (c == '"') { quoted = !quoted; any = true; }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (any) words.Add(word.ToString());
                word.Clear();
                any = false;
            }
            else { word.Append(c); any = true; }
        }
        if (any) words.Add(word.ToString());
        return words;
    }
}
