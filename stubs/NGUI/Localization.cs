// Stand-in for NGUI 2.x's Localization and UILocalize, written for this project from the game's calls; not NGUI's code.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// Holds the texts of one language, read from Localization/<language>.txt beside the program: lines "key = value";
// blank lines and lines starting with // are skipped.
public class Localization : MonoBehaviour
{
    // The live Localization, for UILocalize (NGUI 2 keeps a similar static instance). Set in Awake, cleared in OnDestroy.
    public static Localization instance { get; private set; }

    string mLanguage;
    Dictionary<string, string> mDictionary = new Dictionary<string, string>();

    public string currentLanguage
    {
        get { return mLanguage; }
        set
        {
            mLanguage = value;
            mDictionary = Load(value);
            if ((Object)instance == null) instance = this;
            if (ReferenceEquals(instance, this)) UILocalize.LocalizeAll();
        }
    }

    // The text for key, or the key itself when it is missing or no language is loaded.
    public string Get(string key)
    {
        string value;
        if (key != null && mDictionary.TryGetValue(key, out value)) return value;
        return key;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (ReferenceEquals(instance, this)) instance = null;
    }

    static Dictionary<string, string> Load(string language)
    {
        var dict = new Dictionary<string, string>();
        string path = Path.Combine(System.AppContext.BaseDirectory, "Localization", (language ?? "") + ".txt");
        if (!File.Exists(path))
        {
            Debug.LogWarning("Localization: no file for language '" + language + "' (" + path + ")");
            return dict;
        }
        foreach (string raw in File.ReadAllLines(path))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("//")) continue;
            int eq = line.IndexOf('=');
            if (eq < 0) continue;
            string key = line.Substring(0, eq).Trim();
            if (key.Length > 0) dict[key] = line.Substring(eq + 1).Trim();
        }
        return dict;
    }
}

// Sets the UILabel on its object to the text of `key` in the live Localization: on Start, when the key changes and
// when the language changes. With no live Localization the label is left as it is.
public class UILocalize : MonoBehaviour
{
    static readonly List<UILocalize> live = new List<UILocalize>();

    string mKey;

    public string key
    {
        get { return mKey; }
        set { mKey = value; Localize(); }
    }

    void Awake()
    {
        Register();
    }

    void Start()
    {
        Register();
        Localize();
    }

    void OnDestroy()
    {
        live.RemoveAll(l => ReferenceEquals(l, this));
    }

    void Register()
    {
        if (!live.Exists(l => ReferenceEquals(l, this))) live.Add(this);
    }

    void Localize()
    {
        if ((Object)this == null) return;
        Localization loc = Localization.instance;
        if ((Object)loc == null || string.IsNullOrEmpty(mKey)) return;
        UILabel label = GetComponent<UILabel>();
        if ((Object)label != null) label.text = loc.Get(mKey);
    }

    // Applies every live UILocalize again (the language changed).
    internal static void LocalizeAll()
    {
        foreach (UILocalize l in live.ToArray())
        {
            if ((Object)l != null) l.Localize();
            else live.RemoveAll(x => ReferenceEquals(x, l));
        }
    }
}
