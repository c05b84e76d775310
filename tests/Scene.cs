using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds each test's scene in code: New() clears the engine and saved progress and lays the
/// parts every screen needs (Canvas, GameManager with GameStats, SoundManager with a clip per
/// field, MenuManager); the rest each test adds.
/// </summary>
static class Scene
{
    public static StringWriter Log;
    public static MenuManager Menus;

    public static void New()
    {
        PlayerLoop.Clear();
        PlayerPrefs.DeleteAll();
        UnityPurchasing.Pays = false;
        Console.SetOut(Log = new StringWriter());
        var canvas = Add<Canvas>("Canvas");
        canvas.gameObject.tag = "Canvas";
        Add<GameManager>("GameManager").gameObject.AddComponent<GameStats>();
        var sound = Add<SoundManager>("SoundManager");
        sound.gameObject.tag = "SoundManager";
        sound.BGM = sound.gameObject.AddComponent<AudioSource>();
        sound.oneshot = sound.gameObject.AddComponent<AudioSource>();
        foreach (var f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(sound, new AudioClip(f.Name, 1));
        sound.conversation = Enumerable.Range(0, 5).Select(i => new AudioClip("conversation" + i, 1)).ToArray();
        Menus = Add<MenuManager>("Menus", canvas.gameObject);
    }

    public static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    /// <summary>Makes a screen's tree a prefab that MenuManager opens for the state.</summary>
    public static T Screen<T>(T menu, GameManager.GameState state) where T : BaseMenu
    {
        menu.state = state;
        PlayerLoop.Prefab(menu.gameObject);
        Menus.menus = Menus.menus.Append(menu).ToArray();
        return menu;
    }

    /// <summary>Places a level screen in its state, each of its GameObject fields an inactive object with an Image.</summary>
    public static T Level<T>(GameManager.GameState state) where T : BaseMenu
    {
        New();
        GameManager.Instance.currentState = state;
        var level = Add<T>(typeof(T).Name);
        foreach (var f in typeof(T).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(level, Add<Image>(f.Name, level.gameObject, false).gameObject);
        return level;
    }

    public static T Top<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public static void Run(float seconds) { PlayerLoop.Run(seconds); }

    public static AudioClip LastClip { get { return SoundManager.Instance.oneshot.played.LastOrDefault(); } }

    /// <summary>Drags as the event system does: begin, move the pointer to the point, drag, and end unless told to hold.</summary>
    public static void Drag(GameObject item, Vector3 to, bool hold = false)
    {
        ExecuteEvents.Execute<IBeginDragHandler>(item, (h, e) => h.OnBeginDrag(e));
        Input.mousePosition = to;
        ExecuteEvents.Execute<IDragHandler>(item, (h, e) => h.OnDrag(e));
        if (!hold) ExecuteEvents.Execute<IEndDragHandler>(item, (h, e) => h.OnEndDrag(e));
    }

    /// <summary>What the physics sends when the item's collider meets the other's.</summary>
    public static void Touch(GameObject item, GameObject other, string message = "OnTriggerEnter2D")
    {
        item.SendMessage(message, other.GetComponent<Collider2D>() ?? other.AddComponent<BoxCollider2D>());
    }
}
