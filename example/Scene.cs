using System.Collections.Generic;
using UnityEngine;

// Makes in code what the game's scene and prefabs hold, as Unity would load them: the scene's objects
// with their tags and components, and the prefabs (assets) that the scripts instantiate. Art is blank:
// sprites and materials are named, nothing is drawn. Each part of the game adds its own in the other
// Scene.*.cs files.
public static partial class Scene
{
    public static void Load()
    {
        LayerMask.SetLayerName(8, "Player");
        LayerMask.SetLayerName(10, "PickUpCollision");
        EngineHost.BeginLoad();

        GameObject managerObject = Tagged("SceneManager", "SceneManager");
        SceneManager manager = managerObject.AddComponent<SceneManager>();
        managerObject.AddComponent<PuzzlePieces>();

        GameObject anchor = Tagged("UICameraAnchor", "UICameraAnchor");
        anchor.AddComponent<UIRoot>();

        Menus(manager);
        Run(manager);
        Store(manager);
        Services();

        EngineHost.EndLoad();
    }

    // An object of the scene with its tag.
    internal static GameObject Tagged(string name, string tag)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        return go;
    }

    // A prefab: an asset, not in the scene, that the scripts instantiate.
    internal static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        EngineHost.MakePrefab(go);
        return go;
    }

    internal static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    internal static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject go = Child(parent, name);
        go.transform.localPosition = localPosition;
        return go;
    }

    internal static UILabel Label(GameObject parent, string name, string text)
    {
        UILabel label = Child(parent, name).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    internal static UISprite Sprite(GameObject parent, string name, string spriteName)
    {
        UISprite sprite = Child(parent, name).AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    // A button: a child with its script and the BoxCollider that takes the tap, and a label.
    internal static GameObject Button<T>(GameObject parent, string name, string text) where T : Component
    {
        GameObject go = Child(parent, name);
        go.AddComponent<BoxCollider>();
        go.AddComponent<T>();
        if (text != null) Label(go, "Label", text);
        return go;
    }

    // Sets a public field by name, where two scripts have fields of the same name and no common type.
    internal static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field).SetValue(target, value);
    }

    // A clip with its events, given as time and function name pairs.
    internal static AnimationClip Clip(string name, float length, bool loop, params object[] events)
    {
        List<AnimationEvent> list = new List<AnimationEvent>();
        for (int i = 0; i + 1 < events.Length; i += 2)
            list.Add(new AnimationEvent { time = System.Convert.ToSingle(events[i]), functionName = (string)events[i + 1] });
        return new AnimationClip(name, length, loop, list.ToArray());
    }

    internal static Animation Animated(GameObject go, params AnimationClip[] clips)
    {
        Animation animation = go.AddComponent<Animation>();
        foreach (AnimationClip clip in clips) animation.AddClip(clip, clip.name);
        return animation;
    }
}
