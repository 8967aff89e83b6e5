using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene files and inspector do: objects, components and the fields they wire.
/// </summary>
static class Kit
{
    public static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = null, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(0, 0, z);
        if (tag != null) go.tag = tag;
        if (!active) go.SetActive(false);
        return go;
    }

    public static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

    /// <summary>A Text, with a StaticText for its key where it has one.</summary>
    public static Text Label(string name, GameObject parent, StaticTextKey? key = null, string text = "", bool active = true)
    {
        var go = Go(name, parent, active);
        var label = go.Add<Text>();
        label.text = text;
        if (key.HasValue) go.Add<StaticText>().staticTextKey = key.Value;
        return label;
    }

    public static Button Btn(string name, GameObject parent, UnityAction onClick, StaticTextKey? key = null, bool active = true)
    {
        var go = Go(name, parent, active);
        var button = go.Add<Button>();
        button.onClick.AddListener(onClick);
        if (key.HasValue) Label(name + "Label", go, key);
        return button;
    }

    /// <summary>A trigger collider, as the physics engine sees it.</summary>
    public static BoxCollider Trigger(string name, GameObject parent, string tag, float z = 0)
    {
        var collider = Go(name, parent, tag: tag, z: z).Add<BoxCollider>();
        collider.isTrigger = true;
        return collider;
    }

    /// <summary>Sets a private [SerializeField], as Unity's serializer does.</summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    public static object Get(object target, string field) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
}
