// The three scenes and the prefabs the scripts look up, built in code as Unity's editor would have
// saved them. All art is blank placeholder textures named after the field they fill.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Register runs once: MakePrefabs keeps the prefabs in static fields, then each level's build
/// method makes fresh scene objects and wires those prefabs into them. Because Engine.NewPrefab
/// keeps prefabs out of the scene, they get no messages or physics and survive every level load.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The three scenery blocks hang under road, which goes to RoadHandler; the three pieces and
    /// three tunnels go to RoadInit in Race.
    /// </summary>
    static GameObject road, seaPiece, bridgePiece, desertPiece, seaTunnel, bridgeTunnel, desertTunnel;
    static GameObject[] traffic;
    /// <summary>
    /// Every GUITexture that Overlay makes, keyed by name. Race fills GameInfo's fields and the
    /// dashboard arrow from it by name, so a GameInfo field with no banner of the same name throws
    /// KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, GUITexture> banners = new Dictionary<string, GUITexture>();

    /// <summary>
    /// Pixel sizes that Art uses in place of its arguments. The 640 by 960 backgrounds match the
    /// screen that Game.Start sets; an unlisted name gets the size passed in, 100 by 100 by
    /// default.
    /// </summary>
    static readonly Dictionary<string, (int w, int h)> sizes = new Dictionary<string, (int, int)>
    {
        ["mainBgPic"] = (640, 960), ["helpBg"] = (640, 960), ["quitBg"] = (640, 960), ["rateBgBlock"] = (640, 960),
        ["rateBg"] = (640, 960), ["settingBaseBg"] = (640, 960), ["pauseBg"] = (640, 960), ["blackBg"] = (640, 960), ["bg"] = (640, 960),
        ["settingbg"] = (560, 480), ["gameOverBg"] = (540, 600), ["gameOverNewRecordBg"] = (540, 600), ["title"] = (400, 100),
        ["tryBtn"] = (120, 80), ["exitBtn"] = (120, 80), ["cannelBtn"] = (120, 80), ["okBtn"] = (120, 80), ["cancelBtn"] = (120, 80),
        ["defaultRecommandIcon2"] = (460, 266), ["settingSpeedText"] = (200, 60), ["autoLockScreenText"] = (300, 60),
        ["mphOnBtn"] = (100, 60), ["mphBtn"] = (100, 60), ["kmhOnBth"] = (100, 60), ["kmhBtn"] = (100, 60),
        ["autoLockOnBtn"] = (100, 60), ["autoLockBtn"] = (100, 60), ["settingBackBtn"] = (60, 60), ["textures"] = (200, 100),
        ["bashboardBg"] = (200, 200), ["basehboardKphBg"] = (200, 200), ["speed0Texture"] = (180, 180), ["speedTexture"] = (180, 180),
        ["scoreBg"] = (200, 50), ["levelbg"] = (150, 60),
    };

    /// <summary>
    /// MakePrefabs must come first, because Race reads the prefab fields. Game.Start loads level 0
    /// only after this.
    /// </summary>
    public static void Register()
    {
        MakePrefabs();
        Engine.RegisterLevel(0, "Menu", Menu);
        Engine.RegisterLevel(1, "3DMoto", Race);
        Engine.RegisterLevel(2, "Loading", Loading);
    }

    static void Menu()
    {
        var homepage = new GameObject("Homepage");
        GUIHomepage menu = homepage.AddComponent<GUIHomepage>();
        homepage.GetComponent<AudioSource>().clip = new AudioClip { name = "menuMusic" };
        Fill(menu, 4);
        // The sound, vibrate, mph, kph and auto-lock styles stand at 6, 7, 14, 15 and 16.
        menu.menuGUISkin = Skin("playBtn", "moreGameBtn", "highScoreBtn", "helpBtn", "settingBtn", "rateusBtn", "soundBtn", "vibrateBtn",
            "tryBtn", "exitBtn", "cannelBtn", "okBtn", "cancelBtn", "settingBackBtn", "mphBtn", "kphBtn", "AutoLockScreenBtn");
        // This comes after Fill, which creates helpStyle and helpBg when the component leaves them
        // null.
        menu.helpStyle.normal.background = menu.helpBg;
    }

    static void Loading()
    {
        Fill(new GameObject("Loading").AddComponent<LoadScript>(), 4);
    }

    static void Race()
    {
        // Car finds this object by the name Camera to send MotoCarsh. Camera.mainCamera finds it
        // by the MainCamera tag, and ScreenLines uses that camera to choose which renderers are
        // ahead.
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 7, -3);
        camera.transform.rotation = new Quaternion(-0.4f, 0, 0, -0.9f);
        camera.AddComponent<Camera>();
        CameraScript screens = camera.AddComponent<CameraScript>();
        Fill(screens);
        // The sound and vibrate styles stand at 3 and 4.
        screens.playSkin = Skin("replayBtn", "resumeBtn", "menuBtn", "soundBtn", "vibrateBtn", "submitBtn", "textfield", "pauseBtn");
        GameInfo info = camera.AddComponent<GameInfo>();
        // Only the public fields GameInfo itself declares are set, each to the banner of the same
        // name. Those field names must therefore match the names listed in MakePrefabs.
        foreach (FieldInfo f in typeof(GameInfo).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) f.SetValue(info, banners[f.Name]);
        Dashboard dashboard = camera.AddComponent<Dashboard>();
        // Each array field of the dashboard gets twelve placeholders instead of three.
        Fill(dashboard, 12);
        dashboard.arrowTexture = banners["arrowTexture"];
        // The dashboard shares the same skin object as the game screens, not a copy.
        dashboard.pauseSkin = screens.playSkin;

        new GameObject("RoadInit").AddComponent<RoadHandler>().roadPre = road;
        RoadInit pieces = new GameObject("roadInit").AddComponent<RoadInit>();
        pieces.seaRoad = seaPiece; pieces.bridgeRoad = bridgePiece; pieces.desertRoad = desertPiece;
        pieces.seaRoadTunnel = seaTunnel; pieces.bridgeRoadTunnel = bridgeTunnel; pieces.desertRoadTunnel = desertTunnel;

        // A plain scene object, so it takes part in messages and physics. Car.Start instantiates
        // carsPerPrefab copies of each traffic prefab from here, nine with the default of three.
        var bike = new GameObject("moto2_1");
        bike.transform.position = new Vector3(0, 0.5f, 0);
        bike.AddComponent<Renderer>();
        bike.AddComponent<Car>().carPrefabs = traffic;
        // The bike's solid box. Engine sends OnCollisionEnter only when neither box is a trigger,
        // and Car then checks that the other object is tagged car.
        bike.AddComponent<BoxCollider>().size = new Vector3(0.5f, 1, 2);
        var player = new GameObject("Collider1") { tag = "Player" };
        player.transform.parent = bike.transform;
        // Engine never pairs this trigger with the bike's own box, because both have the bike as
        // root.
        BoxCollider sensor = player.AddComponent<BoxCollider>();
        sensor.size = new Vector3(0.5f, 1, 2);
        sensor.isTrigger = true;
        foreach (float z in new[] { 0.7f, -0.7f })
        {
            var wheel = new GameObject(z > 0 ? "frontWheel" : "backWheel");
            wheel.transform.parent = bike.transform;
            wheel.transform.localPosition = new Vector3(0, -0.2f, z);
            wheel.AddComponent<Wheel>();
        }
    }

    static void MakePrefabs()
    {
        // Scenery blocks, 576 long; the trigger at each block's start moves the block behind ahead.
        road = Engine.NewPrefab("Road");
        // Each block is a child of road at local z 0, with its view at 288, midway along its 576
        // length.
        Block<RoadMove1>("SeaRoad");
        Block<RoadMove2>("BridgeRoad");
        Block<RoadMove3>("DesertRoad");

        // Road pieces, 32 long, each with its recycling trigger at its start.
        seaPiece = Piece<RoadTrigger1>("SeaPiece");
        bridgePiece = Piece<RoadTrigger2>("BridgePiece");
        desertPiece = Piece<RoadTrigger3>("DesertPiece");
        // Each tunnel's entry trigger gets its own tag: intohole1 for sea, intohole2 for bridge,
        // intohole3 for desert.
        seaTunnel = Tunnel<SeaRoad>("SeaRoad", "intohole1");
        bridgeTunnel = Tunnel<BridgeRoad>("BridgeRoad", "intohole2");
        desertTunnel = Tunnel<DesertRoad>("DesertRoad", "intohole3");

        // Every banner sits at the middle of the viewport, 0.6 up, because a GUITexture is placed
        // in viewport coordinates.
        foreach (string name in new[] { "ready", "go", "info_control", "info_touch", "info_touch_icon", "speedup", "becareful", "newrecord", "arrowTexture" })
        {
            GUITexture banner = Overlay(name, 200, 80);
            banner.transform.localPosition = new Vector3(0.5f, 0.6f, 0);
            banner.gameObject.AddComponent<Animation>();
            banner.gameObject.AddComponent<TidyObject>().removeTime = 2;
        }
        var digits = new GUITexture[10];
        // Index i holds the overlay digit i.
        for (int i = 0; i < 10; i++) digits[i] = Overlay("digit" + i, 30, 40);
        GUITexture plusBlue = Overlay("plusBlue", 30, 40), plusGreen = Overlay("plusGreen", 30, 40);
        var clip = new AudioClip { name = "score" };
        // Sizes 1 to 3 are the values CarAI.carLength and Car.PlainTexture index by. Car's i %
        // carPrefabs.Length cycles through them in this order.
        traffic = new[]
        {
            Traffic<SmallCarCollider>("SmallCar", 1, digits, plusBlue, plusGreen, clip),
            Traffic<MediumCarCollider>("MediumCar", 2, digits, plusBlue, plusGreen, clip),
            Traffic<BigCarCollider>("BigCar", 3, digits, plusBlue, plusGreen, clip),
        };
    }

    static void Block<T>(string name) where T : Component, new()
    {
        GameObject block = Child(road, name, 0);
        Child(block, name + "View", 288).AddComponent<Renderer>();
        Trigger<T>(block, name + "Start", 2);
    }

    static GameObject Piece<T>(string name) where T : Component, new()
    {
        GameObject piece = Engine.NewPrefab(name);
        piece.AddComponent<Renderer>();
        Trigger<T>(piece, name + "Start", 2);
        return piece;
    }

    /// <summary>A 128 long tunnel: entry, exit, then the trigger that lays the next section.</summary>
    static GameObject Tunnel<T>(string name, string entryTag) where T : Component, new()
    {
        GameObject tunnel = Engine.NewPrefab(name);
        tunnel.AddComponent<Renderer>();
        // The tag goes on the entry trigger child, not on the tunnel itself.
        Trigger<IntoHole>(tunnel, "IntoHole", 4).tag = entryTag;
        Trigger<OutHole>(tunnel, "OutHole", 100);
        Trigger<T>(tunnel, name + "End", 120);
        return tunnel;
    }

    /// <summary>
    /// The box is 8 wide, reaching 4 either side, while the bike stays within roadHalfWidth 3.2 of
    /// the centre, so it is crossed in every lane. It is 4 long, covering z - 2 to z + 2.
    /// </summary>
    static GameObject Trigger<T>(GameObject parent, string name, float z) where T : Component, new()
    {
        GameObject trigger = Child(parent, name, z);
        trigger.AddComponent<T>();
        BoxCollider box = trigger.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(8, 4, 4);
        return trigger;
    }

    static GameObject Child(GameObject parent, string name, float z)
    {
        GameObject child = Engine.NewPrefab(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(0, 0, z);
        return child;
    }

    /// <summary>
    /// A traffic car: solid box as long as CarAI.carLength gives, and a score trigger from its
    /// centre to its front, wide enough to reach the bike in the next lane.
    /// </summary>
    static GameObject Traffic<T>(string name, int size, GUITexture[] digits, GUITexture plusBlue, GUITexture plusGreen, AudioClip clip) where T : Component, new()
    {
        // Size runs from 1 to 3, so size - 1 indexes carLength from 0.
        float length = CarAI.carLength[size - 1];
        GameObject car = Engine.NewPrefab(name);
        car.tag = "car";
        car.AddComponent<Renderer>();
        car.AddComponent<BoxCollider>().size = new Vector3(1, 1.5f, length);
        CarAI ai = car.AddComponent<CarAI>();
        ai.size = size;
        Fill(ai);
        GameObject scoring = Child(car, name + "Score", 0);
        T scorer = scoring.AddComponent<T>();
        // These fields are looked up on T by reflection as spelled. A missing name makes GetField
        // return null, and SetValue then throws.
        typeof(T).GetField("scroeGui").SetValue(scorer, digits);
        typeof(T).GetField("addGui_blue").SetValue(scorer, plusBlue);
        typeof(T).GetField("addGui_green").SetValue(scorer, plusGreen);
        typeof(T).GetField("score").SetValue(scorer, clip);
        BoxCollider box = scoring.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // Example: for length 4, the box is centred 1 ahead and 2 long, covering z 0 to 2. Its 4.4
        // width reaches 2.2 either side, so a car at x 2 reaches back to x -0.2, overlapping the
        // bike's box at x 0, which spans -0.25 to 0.25.
        box.center = new Vector3(0, 0, length / 4);
        box.size = new Vector3(4.4f, 2, length / 2);
        return car;
    }

    static GUITexture Overlay(string name, int w, int h)
    {
        // A later overlay with the same name would replace this entry in banners.
        GUITexture overlay = Engine.NewPrefab(name).AddComponent<GUITexture>();
        overlay.texture = Art(name, w, h);
        banners[name] = overlay;
        return overlay;
    }

    static Texture2D Art(string name, int w = 100, int h = 100)
    {
        // A listed name overrides both arguments: Art("settingbg", 30, 40) still gives 560 by 480.
        if (sizes.TryGetValue(name, out var size)) (w, h) = size;
        return new Texture2D(w, h) { name = name };
    }

    static GUISkin Skin(params string[] styles)
    {
        // Styles keep the order of the arguments, which is the customStyles index the scripts use.
        // Each background is a placeholder named after its style.
        var skin = new GUISkin { name = "skin", customStyles = new GUIStyle[styles.Length] };
        for (int i = 0; i < styles.Length; i++) skin.customStyles[i] = new GUIStyle { name = styles[i], normal = { background = Art(styles[i]) } };
        return skin;
    }

    /// <summary>Fills each empty public texture, clip and style field with a placeholder named after it.</summary>
    static void Fill(object target, int arrayLength = 3)
    {
        // This includes inherited public fields. Fields already set, by an initialiser or by the
        // caller, are left alone.
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(target) != null) continue;
            Type type = f.FieldType;
            // The field type must match exactly, so a field typed Texture is not filled. Texture[]
            // fields are filled below with Texture2D items.
            if (type == typeof(Texture2D)) f.SetValue(target, Art(f.Name));
            else if (type == typeof(AudioClip)) f.SetValue(target, new AudioClip { name = f.Name });
            else if (type == typeof(GUIStyle)) f.SetValue(target, new GUIStyle { name = f.Name });
            else if (type == typeof(AudioClip[])) f.SetValue(target, Array(arrayLength, i => new AudioClip { name = f.Name + i }));
            else if (type == typeof(Texture2D[]))
            {
                // The first frame only fixes the size. A Texture2D[] field named bg would get bg0,
                // bg1 and bg2, each 640 by 960, unless a name such as bg0 is itself listed.
                Texture2D frame = Art(f.Name);
                f.SetValue(target, Array(arrayLength, i => Art(f.Name + i, frame.width, frame.height)));
            }
            else if (type == typeof(Texture[])) f.SetValue(target, Array<Texture>(arrayLength, i => Art(f.Name + i)));
        }
    }

    static T[] Array<T>(int length, Func<int, T> make)
    {
        var items = new T[length];
        for (int i = 0; i < length; i++) items[i] = make(i);
        return items;
    }
}
