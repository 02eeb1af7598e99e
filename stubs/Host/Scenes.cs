// Stand-in for the engine scenes and prefabs, which are not here: when a scene is loaded it creates the
// root objects that carry the game's scripts and gives each inspector reference that the code reads a
// blank placeholder object carrying just the components that the code looks up on it. No art, no layout.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

static partial class Scenes
{
    static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
    {
        { "LogoTitleScene", LogoTitleScene },
        { "LobbyScene", LobbyScene },
        { "DevScene", DevScene },
        { "LoadScene", LoadScene },
        { "GameScene", GameScene },
        { "TutorialScene", TutorialScene },
        { "CharacterScene", CharacterScene },
        { "Lobby_GameTitleScene", Lobby_GameTitleScene },
        { "Lobby_CharacterSelect", Lobby_CharacterSelect },
    };

    public static void Load(string name)
    {
        Prefabs();
        Root("Main Camera", typeof(Camera)).tag = "MainCamera";
        Action build;
        if (builders.TryGetValue(name, out build))
            build();
        else
            Debug.LogError("no scene " + name);
    }

    // ---- helpers ----

    static GameObject Root(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // A button NGUI's UICamera can hit, sending function to target when tapped.
    static GameObject Button(GameObject go, GameObject target, string function)
    {
        if (go.GetComponent<Collider>() == null)
            go.AddComponent<BoxCollider>();
        UIButtonMessage message = go.AddComponent<UIButtonMessage>();
        message.target = target;
        message.functionName = function;
        return go;
    }

    static void Set(Component script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
    }

    // Gives every still empty GameObject or component field of the game's scripts under go a blank
    // placeholder child named after the field (with the component the field's type or name names), then does
    // the same for the scripts that the placeholders carry. Arrays stay as the builder made them.
    static void FillBlanks(GameObject go)
    {
        Assembly game = typeof(SceneManager).Assembly;
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>().Where(s => s.GetType().Assembly == game))
            for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    bool reference = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType);
                    if (!f.IsPublic || !reference || !(f.GetValue(script) as Object == null))
                        continue;
                    Type component = f.FieldType == typeof(Collider) ? typeof(BoxCollider) : f.FieldType;
                    GameObject blank = Child(go, f.Name);
                    // A GameObject field named after one of the game's scripts holds that script.
                    Type named = game.GetType(f.Name);
                    if (f.FieldType == typeof(GameObject) && named != null && typeof(MonoBehaviour).IsAssignableFrom(named))
                        blank.AddComponent(named);
                    f.SetValue(script, f.FieldType == typeof(GameObject) ? (object)blank
                        : f.FieldType == typeof(Transform) ? blank.transform : blank.AddComponent(component));
                }
        for (int i = 0; i < go.transform.childCount; i++)
            FillBlanks(go.transform.GetChild(i).gameObject);
    }
}
