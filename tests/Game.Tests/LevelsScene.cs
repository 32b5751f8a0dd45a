using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EngineStandIn;
using UnityEngine;

/// <summary>
/// The levels scene (LevelsScene) as the scene and its prefabs would hold it, built through the
/// engine stand-in: LevelsSceneInitializer with GameDirector and BundlesSceneManager, and every
/// object they reference, wired field by field. One object per scene-wide controller (Shared);
/// any other referenced component, GameObject or sprite gets its own blank child; prefabs sit in an
/// inactive holder. Load() builds it for a scene-load hook; Open() adds the global singletons and
/// joins it to ScenesDirector as after loading. Then scene.Get&lt;Gallery&gt;(), LevelsScene.RunUntil(...).
/// </summary>
public sealed class LevelsScene
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    static readonly Type[] Shared =
    {
        typeof(GameDirector), typeof(BundlesSceneManager), typeof(Gallery), typeof(LevelSelector), typeof(LevelSelectorToGalleryTransition),
        typeof(GameplayGuiController), typeof(NextLevelButton), typeof(PictureCreator), typeof(BackButton), typeof(BundleVisualItemsManager),
        typeof(BundlesHorizontalScroll), typeof(LevelsSkipExperimentLogic), typeof(GUI_LevelsSkipPopup), typeof(Camera),
        typeof(ConstantSwipeHandler), typeof(VisualFieldsTouchDetector)
    };

    // Components a prefab or object holds on its root, by the field's name.
    static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>
    {
        ["bundlePrefab"] = new[] { typeof(BundleVisualItem) },
        ["bundlesPackPrefab"] = new[] { typeof(BundlePackVisualItem), typeof(RatioScale), typeof(GUI_BundlePremiumPopup) },
        ["scrollDotPrefab"] = new[] { typeof(ScrollDot) },
        ["premiumObject"] = new[] { typeof(MenuNavigation.ContainerScope) },
    };

    readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();
    readonly GameObject prefabs;

    public GameObject Root { get; }
    public ScenesDirector Scenes { get; private set; }
    public GameDirector Director => Get<GameDirector>();
    public BundlesSceneManager Bundles => Get<BundlesSceneManager>();

    LevelsScene()
    {
        // The scene's static events, left holding the objects of an earlier test's world.
        SwipeHandler.OnSwipe = null;
        ConstantSwipeHandler.OnSwipe = null;
        UndoController.OnUndoUsed = () => { };
        SwipeAnalyzer.OnPointerDown = () => { };
        SwipeAnalyzer.OnPointerUp = () => { };
        VisualFieldsTouchDetector.OnHitVisualField_PointerDown = null;
        VisualFieldsTouchDetector.OnHitVisualField_Press = null;
        VisualFieldsTouchDetector.OnHitVisualField_PointerUp = null;
        BundlesSceneManager.OnBundleSelect = () => { };
        BundlesSceneManager.OnBundlesOpened = () => { };

        Root = new GameObject("LevelsScene");
        Root.SetActive(false);
        prefabs = Child(Root, "Prefabs");
        prefabs.SetActive(false);

        Camera camera = Get<Camera>();
        camera.gameObject.tag = "MainCamera";
        camera.orthographicSize = 9f;
        camera.transform.position = new Vector3(0f, 50f, 0f);
        camera.transform.rotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));

        var initializer = Child(Root, "LevelsSceneInitializer").AddComponent<LevelsSceneInitializer>();
        Set(initializer, "manager", Director, "bundlesManager", Bundles);
        Set(Get<Gallery>(), "cameraa", camera.transform, "levelsOffset", 20f);
        Set(Get<LevelSelectorToGalleryTransition>(), "targetCamera", camera.transform);
        Set(Get<LevelSelector>(), "oneScrollOffset", new Vector3(60f, 0f, 0f));
        Set(Field(Get<LevelSelector>(), "gridSpawner"), "gridSize", new Vector2Int(3, 4));
        Wire(Child(Root, "UndoButtonColor").AddComponent<UndoButtonColor>());
        // Touch input: a drag to the right reads as Right with the scene's input rotation.
        GameObject input = Child(Root, "Input");
        input.AddComponent<SwipeAnalyzer>();
        Wire(input.AddComponent<SwipeHandler>());
        input.GetComponent<SwipeHandler>().inputRotation = 180f;
        Set(Field(Director, "tutorial"), "images", Enumerable.Range(0, 3).Select(i => Child(Root, "Tutorial" + i)).ToList());
    }

    /// <summary>
    /// The scene as a scene load builds it: woken, its initializer joining whichever director
    /// listens to LevelsSceneInitializer.OnEnter (ScenesDirector, after the loading scene).
    /// </summary>
    public static LevelsScene Load()
    {
        var scene = new LevelsScene();
        scene.Root.SetActive(true);
        return scene;
    }

    /// <summary>
    /// The global singletons (StoreWorld's plus the fader, analytics and back key ones) and the
    /// levels scene, woken and joined; the bundles screen is built but hidden.
    /// </summary>
    public static LevelsScene Open(bool fuelOn = false)
    {
        StoreWorld.Globals(fuelOn);
        StoreWorld.Global<GlobalFader>();
        StoreWorld.Global<TutorialLevelsAnalytic>();
        StoreWorld.Global<BackButtonController>();
        StoreWorld.Global<JalvoVio.RankingCloudAdapter>();

        // The first scene's director, as it stands once the levels scene has loaded.
        GameObject first = new GameObject("ScenesDirector");
        first.SetActive(false);
        var scenes = first.AddComponent<ScenesDirector>();
        LevelsSceneInitializer.OnEnter = (init, director, bundles) =>
        {
            LevelsSceneInitializer.OnEnter = (a, b, c) => { };
            Set(scenes, "gameDirector", director, "bundlesManager", bundles);
            init.Init(scenes, () => { });
        };
        LevelsScene scene = Load();
        scene.Scenes = scenes;
        Host.Step(3);
        return scene;
    }

    /// <summary>
    /// The scene's one object of type T (a shared controller or the camera).
    /// </summary>
    public T Get<T>() where T : Component
    {
        return (T)Need(typeof(T), Root, typeof(T).Name);
    }

    /// <summary>
    /// The bundles screen's tile of a bundle (built a frame after the scene joins).
    /// </summary>
    public static BundleVisualItem BundleTile(int pack, int bundle)
    {
        return UnityEngine.Object.FindObjectsOfType<BundleVisualItem>()
            .First(x => (int)Field(x, "bundlePackID") == pack && (int)Field(x, "bundleID") == bundle);
    }

    /// <summary>
    /// A finger drag of 240 pixels across the screen's lower left corner, away from the fields, then lifted.
    /// </summary>
    public static void Swipe(SwipeDirection direction)
    {
        Vector2 step = direction == SwipeDirection.Right ? new Vector2(60f, 0f) : direction == SwipeDirection.Left ? new Vector2(-60f, 0f)
            : direction == SwipeDirection.Up ? new Vector2(0f, 60f) : new Vector2(0f, -60f);
        Vector2 start = new Vector2(300f, 300f);
        for (int i = 0; i <= 5; i++)
        {
            Host.SetTouches(new Touch { position = start + step * Math.Min(i, 4), phase = i == 0 ? TouchPhase.Began : i == 5 ? TouchPhase.Ended : TouchPhase.Moved });
            Host.Step();
        }
        Host.SetTouches();
        Host.Step();
    }

    /// <summary>
    /// A finger pressed and lifted on the screen point the main camera shows the field at.
    /// </summary>
    public static void Tap(VisualField field)
    {
        Camera camera = Camera.main;
        Vector3 d = field.transform.position - camera.transform.position;
        Vector3 right = camera.transform.rotation * Vector3.right, up = camera.transform.rotation * Vector3.up;
        float x = d.x * right.x + d.y * right.y + d.z * right.z, y = d.x * up.x + d.y * up.y + d.z * up.z;
        var point = new Vector2((x / (camera.orthographicSize * camera.aspect) + 1f) / 2f * Screen.width,
            (y / camera.orthographicSize + 1f) / 2f * Screen.height);
        Host.SetTouches(new Touch { position = point, phase = TouchPhase.Began });
        Host.Step();
        Host.SetTouches(new Touch { position = point, phase = TouchPhase.Ended });
        Host.Step();
        Host.SetTouches();
        Host.Step();
    }

    public static void RunUntil(Func<bool> done, float maxSeconds = 20f)
    {
        for (float t = 0f; !done(); t += 1f / 60)
        {
            if (t > maxSeconds)
            {
                throw new TimeoutException("condition not reached; errors: " + string.Join(" | ", Host.Errors));
            }
            Host.Step();
        }
    }

    public static object Field(object target, string name)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Fields);
            if (f != null)
            {
                return f.GetValue(target);
            }
        }
        throw new ArgumentException(target.GetType().Name + " has no field " + name);
    }

    public static void Set(object target, params object[] namesAndValues)
    {
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            FieldInfo f = null;
            for (Type t = target.GetType(); f == null && t != null; t = t.BaseType)
            {
                f = t.GetField((string)namesAndValues[i], Fields);
            }
            f.SetValue(target, namesAndValues[i + 1]);
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static Sprite BlankSprite()
    {
        var sprite = (Sprite)Activator.CreateInstance(typeof(Sprite), true);
        sprite.name = "blank";
        return sprite;
    }

    Component Need(Type type, GameObject owner, string name)
    {
        if (type.IsAbstract)
        {
            // The prefab's concrete animation of an abstract field.
            type = type == typeof(BaseAnimation) ? typeof(ScaleAnimation) : typeof(GameDirector).Assembly.GetTypes().First(t => type.IsAssignableFrom(t) && !t.IsAbstract);
        }
        bool isShared = Shared.Contains(type);
        if (isShared && shared.TryGetValue(type, out Component found))
        {
            return found;
        }
        bool isPrefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
        // A reference to a component of the same prefab or object above (a part pointing at its whole).
        for (Transform t = owner.transform; !isShared && !isPrefab && type != typeof(Transform) && t != null; t = t.parent)
        {
            Component up = t.GetComponent(type);
            if (up != null)
            {
                return up;
            }
        }
        isPrefab |= IsPooled(type);
        Component c = Child(isShared ? Root : isPrefab ? prefabs : owner, name).AddComponent(type);
        if (isShared)
        {
            shared[type] = c;
        }
        Wire(c);
        return c;
    }

    static bool IsPooled(Type type)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(PoolingObject<>))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Fills every empty serialized reference of a component as its scene or prefab would.
    /// </summary>
    void Wire(Component c)
    {
        switch (c)
        {
            case SpriteRenderer r:
                r.sprite = BlankSprite();
                return;
            case BaseAnimation a:
                a.startOnEnable = false;
                a.duration = 0.1f;
                break;
            case BundleVisualItemVariantAdjuster _:
                // Palettes for 2, 3 and 4 colours.
                Type paletteType = c.GetType().GetNestedType("ImageList", BindingFlags.NonPublic);
                var palettes = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(paletteType));
                for (int n = 2; n <= 4; n++)
                {
                    object palette = Activator.CreateInstance(paletteType, true);
                    Set(palette, "list", Enumerable.Range(0, n).Select(i => Child(c.gameObject, "Colour" + i).AddComponent<UnityEngine.UI.Image>()).ToList());
                    palettes.Add(palette);
                }
                Set(c, "colorPalettes", palettes);
                break;
            case DistanceDependSpriteAnimation _:
                // A sprite sequence per move length (0 is the bump of a blocked move).
                Set(c, "defaultFPS", 30, "minFPS", 10, "maxFPS", 60, "animations", Enumerable.Range(0, 8).Select(d =>
                    new DistanceDependSpriteAnimation.AnimationAtlas { distance = d, sprites = Enumerable.Range(0, 6).Select(i => BlankSprite()).ToList() }).ToList());
                break;
            case SpriteCutOffAnimation _:
                // It reads the sprite of a renderer on its own object.
                var trail = c.gameObject.AddComponent<SpriteRenderer>();
                trail.sprite = BlankSprite();
                Set(c, "renderer", trail);
                break;
        }
        if (c is Behaviour tvOnly && c.GetType().Name.EndsWith("_TV"))
        {
            // Turned on by the code on TV only.
            tvOnly.enabled = false;
        }
        for (Type t = c.GetType(); t != null && t.Assembly == typeof(GameDirector).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(Fields))
            {
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && f.GetValue(c) == null)
                {
                    object value = Make(f.FieldType, c.gameObject, f.Name);
                    if (value != null)
                    {
                        f.SetValue(c, value);
                    }
                }
            }
        }
    }

    object Make(Type type, GameObject owner, string name)
    {
        if (type == typeof(AnimationCurve))
        {
            return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        }
        if (type == typeof(Sprite))
        {
            return BlankSprite();
        }
        if (type == typeof(GameObject))
        {
            bool isPrefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
            GameObject go = Child(isPrefab ? prefabs : owner, name);
            if (Prefabs.TryGetValue(name, out Type[] types))
            {
                foreach (Type t in types)
                {
                    Wire(go.AddComponent(t));
                }
            }
            return go;
        }
        if (typeof(Component).IsAssignableFrom(type) && (!type.IsAbstract || type.Assembly == typeof(GameDirector).Assembly))
        {
            return Need(type, owner, name);
        }
        if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly == typeof(GameDirector).Assembly)
        {
            // A serializable class field, which Unity's serializer never leaves null.
            return Activator.CreateInstance(type, true);
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            var list = (IList)Activator.CreateInstance(type);
            Type item = type.GetGenericArguments()[0];
            if (item == typeof(Sprite))
            {
                list.Add(BlankSprite());
            }
            else if (item == typeof(AnimationAtlas))
            {
                var atlas = new AnimationAtlas();
                Set(atlas, "sprites", new List<Sprite> { BlankSprite() });
                list.Add(atlas);
            }
            return list;
        }
        return null;
    }
}
