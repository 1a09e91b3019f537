// The host's part: the objects Unity's scene would hold for the game, built in code. Only what the
// game's code looks up is here: the scene's one StatsManager, GridManager, MenuManager, dialog and
// screens with their components, the references Unity's inspector would set (wired by reflection,
// see Wire), the children the code finds by path (Scene.<Group>.cs) and the values it reads.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scene
{
    public static StatsManager stats;
    public static GridManager grid;
    public static MenuManager menu;

    // The components the code treats as the scene's one instance: a field of such a type gets it.
    static readonly Dictionary<Type, Component> mains = new Dictionary<Type, Component>();

    // The components an object made for a field gets besides the field's own type ("Owner.field" or
    // "field"), and those a script needs on its own object (by its type's name).
    static readonly Dictionary<string, Type[]> extras = new Dictionary<string, Type[]>();

    // The lengths of the arrays that the code indexes ("Owner.field" or "field"); others are empty.
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int>();

    // Objects the code instantiates ("Owner.field"): they wait, inactive, under "Prefabs".
    static readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

    // Fields the code sets itself, that the inspector leaves empty ("Owner.field").
    static readonly HashSet<string> unset = new HashSet<string> { "TransformXMove.button", "TransformXMove.child1", "TransformXMove.child2" };

    // The objects that fields of this name ("Owner.field" or "field") point at, wherever they are; for
    // an array, the object its elements (named after the field and their index) are under.
    static readonly Dictionary<string, Transform> named = new Dictionary<string, Transform>();

    static Transform prefabRoot;

    // Builds the scene with every root inactive, then wakes the roots in the order the game needs:
    // StatsManager first (its Awake loads the saved data), the rest after it. Start runs in the order
    // the scripts were added: MenuManager's comes last, so that GridManager.Start (stats.init()) and
    // the Start of every object it uses have run when it chooses the first screen.
    public static void Build()
    {
        mains.Clear();
        extras.Clear();
        lengths.Clear();
        prefabs.Clear();
        named.Clear();

        prefabRoot = Root("Prefabs");
        Transform hud = Root("hud", typeof(tk2dCameraAnchor), typeof(moveControl));
        stats = (StatsManager)Main(Child(hud, "stats"), typeof(StatsManager), typeof(AudioSource));
        Transform camera = Root("Camera", typeof(tk2dCamera), typeof(Camera));
        tk2dCamera cam = (tk2dCamera)Main(camera, typeof(tk2dCamera));
        cam.TargetResolution = new Vector2(640, 1136);
        cam.ScaledResolution = new Vector2(640, 1136);
        cam.currentResolutionOverride = new tk2dCameraResolutionOverride();
        camera.localPosition = new Vector3(0, -880, -10);
        Transform gridRoot = Root("GridManager");
        grid = (GridManager)Main(gridRoot, typeof(GridManager));
        Transform menuRoot = Root("menuManager");
        Transform audio = Root("audio");
        Main(audio, typeof(AudioPlayer), typeof(AudioSource));

        Screens(camera, menuRoot);
        Missions(camera);
        Dialogs(camera);
        Grid(gridRoot);
        Stats(hud, camera);
        Shops(camera);
        ShopItems(camera, menuRoot);
        Options(camera, menuRoot);
        Billing(camera, menuRoot);
        Social(camera, menuRoot);
        Run(gridRoot, camera, menuRoot);
        PauseRevive(gridRoot, camera);
        PixelBook(camera, menuRoot);

        WireAll();
        menu = (MenuManager)Main(menuRoot, typeof(MenuManager));
        WireAll();
        Defaults();
        ScreensValues();
        GridValues();
        RunValues();
        ShopsValues();
        ShopItemsValues();

        hud.gameObject.SetActive(true);
        camera.gameObject.SetActive(true);
        gridRoot.gameObject.SetActive(true);
        menuRoot.gameObject.SetActive(true);
        audio.gameObject.SetActive(true);
    }

    // The times and speeds an inspector gives the scene's animations where the code does not set them
    // (a slide's sign is the code's): a slide of 1500 a second, a text shown 3 seconds before the next.
    static void Defaults()
    {
        foreach (GameObject root in EngineHost.Roots)
        {
            foreach (TransformXMove mover in root.transform.GetComponentsInChildren<TransformXMove>(true))
            {
                if (mover.speedIn == 0) mover.speedIn = 1500;
                if (mover.speedOut == 0) mover.speedOut = 1500;
            }
            foreach (TextUpdater texts in root.transform.GetComponentsInChildren<TextUpdater>(true))
            {
                if (texts.updateTime == 0) texts.updateTime = 3;
            }
        }
    }

    // Wires every game script of the scene (a field of a type with no instance yet stays null).
    static void WireAll()
    {
        foreach (GameObject root in new List<GameObject>(EngineHost.Roots))
        {
            foreach (MonoBehaviour c in root.transform.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (c.GetType().Assembly == typeof(GridManager).Assembly) Wire(c);
            }
        }
    }

    // A root object, inactive until Build wakes it.
    static Transform Root(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (Type t in components)
        {
            go.AddComponent(t);
        }
        return go.transform;
    }

    static Transform Child(Transform parent, string name)
    {
        Transform t = parent.FindChild(name);
        if (t != null) return t;
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.transform;
    }

    // The first object of that name below t, nearest first.
    static Transform Below(Transform t, string name)
    {
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(t);
        while (queue.Count > 0)
        {
            Transform next = queue.Dequeue();
            for (int i = 0; i < next.childCount; i++)
            {
                Transform child = next.GetChild(i);
                if (child.name == name) return child;
                queue.Enqueue(child);
            }
        }
        return null;
    }

    // The object at "a/b/c" under root (made where missing) with these components.
    static Transform Path(Transform root, string path, params Type[] components)
    {
        Transform t = root;
        foreach (string part in path.Split('/'))
        {
            t = Child(t, part);
        }
        foreach (Type c in components)
        {
            if (t.GetComponent(c) == null) t.gameObject.AddComponent(c);
        }
        return t;
    }

    // Adds the components and makes the first one the scene's one instance of its type.
    static Component Main(Transform t, params Type[] components)
    {
        Component first = null;
        foreach (Type c in components)
        {
            Component added = t.GetComponent(c) ?? t.gameObject.AddComponent(c);
            if (first == null)
            {
                first = added;
                mains[c] = added;
            }
        }
        return first;
    }

    // Sets each public field as Unity's loading of a scene would: a null array, list or string is
    // empty (an array of the length the code needs, from lengths); a null field of an object type
    // gets the scene's one instance of that type, the game script of that type on the object itself
    // or on its parents, or the object of its name below, made where missing; so does each null element.
    static void Wire(Component c)
    {
        Type[] required;
        if (extras.TryGetValue(c.GetType().Name, out required))
        {
            foreach (Type r in required)
            {
                if (c.GetComponent(r) == null) c.gameObject.AddComponent(r);
            }
        }
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                Type ft = f.FieldType;
                object value = f.GetValue(c);
                if (unset.Contains(t.Name + "." + f.Name)) continue;
                int n;
                bool sized = Lookup(lengths, c, f.Name, out n);
                if (ft.IsArray && (value == null || sized && ((Array)value).Length != n))
                {
                    value = Array.CreateInstance(ft.GetElementType(), n);
                    f.SetValue(c, value);
                }
                if (ft.IsArray && IsObject(ft.GetElementType()))
                {
                    Array a = (Array)value;
                    for (int i = 0; i < a.Length; i++)
                    {
                        if ((Object)a.GetValue(i) == null) a.SetValue(Make(c, f.Name, f.Name + i, ft.GetElementType()), i);
                    }
                }
                else if (ft == typeof(string[]))
                {
                    string[] a = (string[])value;
                    for (int i = 0; i < a.Length; i++)
                    {
                        a[i] = a[i] ?? string.Empty;
                    }
                }
                else if (IsObject(ft) && (Object)value == null)
                {
                    f.SetValue(c, Make(c, f.Name, f.Name, ft));
                }
                else if (value == null && (ft == typeof(string) || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    f.SetValue(c, ft == typeof(string) ? string.Empty : Activator.CreateInstance(ft));
                }
            }
        }
    }

    // A table's entry for "Owner.field", else for "field".
    static bool Lookup<T>(Dictionary<string, T> table, Component owner, string field, out T value)
    {
        return table.TryGetValue(owner.GetType().Name + "." + field, out value) || table.TryGetValue(field, out value);
    }

    static bool IsObject(Type t)
    {
        return typeof(Object).IsAssignableFrom(t);
    }

    static Object Make(Component owner, string field, string name, Type type)
    {
        Component found;
        if (mains.TryGetValue(type, out found)) return found;
        if (type == typeof(MenuManager)) return null;
        if (type == typeof(AudioClip)) return new AudioClip { name = name };
        Transform t;
        if (!Lookup(named, owner, name, out t) && !prefabs.TryGetValue(owner.GetType().Name + "." + field, out t))
        {
            for (Transform p = owner.transform; p != null && type.Assembly == typeof(GridManager).Assembly; p = p.parent)
            {
                Component own = p.GetComponent(type);
                if (own != null) return own;
            }
            Transform under;
            if (!Lookup(named, owner, field, out under)) under = owner.transform;
            t = Below(under, name) ?? Child(under, name);
        }
        List<Component> made = new List<Component>();
        if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform)) made.Add(t.GetComponent(type) ?? t.gameObject.AddComponent(type));
        Type[] more;
        if (Lookup(extras, owner, field, out more))
        {
            foreach (Type m in more)
            {
                made.Add(t.GetComponent(m) ?? t.gameObject.AddComponent(m));
            }
        }
        foreach (Component m in made)
        {
            if (m.GetType().Assembly == typeof(GridManager).Assembly) Wire(m);
        }
        if (type == typeof(GameObject)) return t.gameObject;
        if (type == typeof(Transform)) return t;
        return t.GetComponent(type);
    }

    // An object the code instantiates, for the field "Owner.field": named as the game names it, inactive under "Prefabs".
    static Transform Prefab(string key, string name, params Type[] components)
    {
        Transform t = Path(prefabRoot, name, components);
        prefabs[key] = t;
        return t;
    }
}
