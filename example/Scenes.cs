// The host's part of the scenes: the engine's scene and prefab files are not in the sources, so
// each scene's objects are built here in code, with only the components and Inspector values
// that the scripts read, blank placeholder sprites, silent clips, and buttons wired to the
// methods the scripts offer them.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Seconds of game time in one frame: 0.02 s, so one second is 50 frames; Wait steps in it, and
    /// Main runs one such frame after Boot and after each key.
    /// </summary>
    public const float FrameLength = 0.02f;

    /// <summary>
    /// Clears the world, points the save at saveFolder, registers the scenes, and loads the boot
    /// scene on the next frame.
    /// </summary>
    public static void Boot(string saveFolder)
    {
        // Reset comes before the save path, the screen size and the registrations, so everything
        // that follows starts on a world with nothing left from an earlier boot.
        Host.Reset();
        // CreateDirectory also makes any missing parent folders and does nothing when the folder
        // already exists, so the save folder is there on the first run as on later ones.
        Directory.CreateDirectory(saveFolder);
        // GetFullPath turns a relative name such as the default "save" into an absolute path
        // against the current directory, so a later change of directory does not move the save.
        Application.persistentDataPath = Path.GetFullPath(saveFolder);
        // A 1080 by 1920 portrait screen; Canvas, the full-screen panels and Show's centre of
        // (540, 960) all read these values, so they are set before any scene is built.
        Screen.width = 1080;
        Screen.height = 1920;
        // The goods table is read from levels.xlsx beside the program once per boot; the Boot
        // builder's lambda holds this same Data, so each rebuild of that scene gets the same
        // table.
        Data data = ScriptableObject.CreateInstance<Data>();
        data.goods = ExcelRead.ReadGoodsExcel(Path.Combine(AppContext.BaseDirectory, "levels.xlsx"), 0);
        // The lambda captures data so that BuildBoot, which takes an argument, can be registered
        // like the builders that take none.
        Host.RegisterScene("Boot", () => BuildBoot(data));
        Host.RegisterScene("UIScenes", BuildUIScenes);
        Host.RegisterScene("FirstLevel", BuildFirstLevel);
        Host.RegisterScene("GameEnd", BuildGameEnd);
        // Main runs one frame right after Boot, so the Boot scene exists before the first typed
        // command is read.
        SceneManager.LoadSceneAsync("Boot", LoadSceneMode.Single);
    }

    /// <summary>
    /// Runs frames for that many seconds of game time.
    /// </summary>
    public static void Wait(float seconds)
    {
        // The half-frame margin keeps float rounding from adding or dropping a frame: Wait(0.1)
        // stops at t near 0.1 against a limit of 0.09, giving 5 frames, and any time under half a
        // frame, zero or negative gives none.
        for (float t = 0; t < seconds - FrameLength / 2; t += FrameLength)
        {
            Host.RunFrame(FrameLength);
        }
    }

    /// <summary>
    /// Every object built here gets a RectTransform sized by sizeDelta. SetParent with false keeps
    /// the local position, rotation and scale under the new parent, and a null parent leaves the
    /// object at the root, as prefabs and canvases are.
    /// </summary>
    static GameObject Ui(string name, Transform parent, float width = 100, float height = 100)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    /// <summary>
    /// Returns the same object so it can wrap a creation inline; an inactive object, with all its
    /// children, is left out of Show.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A 100 by 100 object holding only a Text; with the empty default, Show prints its name
    /// without a quoted text.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The placeholder sprite has the given size in pixels and its pivot at the centre.
    /// </summary>
    static Image Picture(GameObject go, int width = 100, int height = 100)
    {
        Image image = go.AddComponent<Image>();
        image.sprite = Blank(width, height);
        return image;
    }

    /// <summary>
    /// A button that plays its click animation and sound, as the menu's buttons do.
    /// </summary>
    static Button ButtonOn(string name, Transform parent, UnityAction onClick)
    {
        // The button object carries the name it is given, so "click NAME" finds it by that name,
        // and its only child is a Text showing the same name.
        GameObject go = Ui(name, parent);
        Picture(go);
        Button button = go.AddComponent<Button>();
        // A null onClick adds no listener; callers that pass null wire the button after it is
        // built, as Exit does, or tag it for the scripts.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        // A 0.2-second Animator that PlaySelfAnimation_Script, set to button mode with the "Click"
        // animation name, can play when the button is pressed.
        go.AddComponent<Animator>().length = 0.2f;
        PlaySelfAnimation_Script animation = go.AddComponent<PlaySelfAnimation_Script>();
        animation.isButtonOrPanel = true;
        animation.aniName = "Click";
        go.AddComponent<ButtonAudio_Script>();
        Label("Text", go.transform, name);
        return button;
    }

    /// <summary>
    /// A new blank texture with the rectangle covering all of it, so the sprite has exactly the
    /// requested size.
    /// </summary>
    static Sprite Blank(int width, int height)
    {
        return Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
    }

    static AudioClip Silent(string name, float seconds)
    {
        // One channel at 44100 samples a second, not streamed; 0.3 seconds gives (int)(0.3 *
        // 44100) = 13230 samples, and no sample data is set.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static GameObject Particles(string name, float duration)
    {
        // Built with no parent; duration and startLifetime are equal, so the particles live as
        // long as the system runs.
        GameObject go = Host.Prefab(Ui(name, null));
        ParticleSystem system = go.AddComponent<ParticleSystem>();
        system.duration = duration;
        system.startLifetime = duration;
        return go;
    }

    /// <summary>
    /// A panel that grows open and shrinks shut (PlaySelfAnimation_Script in panel mode).
    /// </summary>
    static GameObject Panel(string name, Transform parent)
    {
        // Panels are 900 by 1200 and inactive when built, so they are not shown until a button
        // opens them.
        GameObject panel = Hidden(Ui(name, parent, 900, 1200));
        // isButtonOrPanel is left unset here, unlike in ButtonOn, which sets it to true.
        panel.AddComponent<PlaySelfAnimation_Script>();
        return panel;
    }

    static GameObject Canvas(string name)
    {
        GameObject canvas = Ui(name, null, Screen.width, Screen.height);
        // Screen-space camera rendering with a CanvasScaler and MainCanvas_Script; BuildFirstLevel
        // builds its canvas by hand and gets neither the scaler nor MainCanvas_Script.
        canvas.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<MainCanvas_Script>();
        return canvas;
    }

    static GameObject Car(string name, CarType type, int damageSprites)
    {
        // Each call builds its own car prefab and, further down, its own HitEffect, so no two car
        // types share them.
        GameObject car = Host.Prefab(Ui(name, null));
        Image image = Picture(car, 100, 200);
        Car_Script script = car.AddComponent<Car_Script>();
        script.carType = type;
        script.isOpenAnimation = true;
        // The spawn animation goes from 0.9 to 1.1 scale and settles at 1, with 0.1 seconds for
        // each of its two steps.
        script.carAnimationSetting = new CarAnimationSetting { time = 0.1f, twotime = 0.1f, startscale = 0.9f, Maxscale = 1.1f, endscale = 1f };
        SetCarSize_Script size = car.AddComponent<SetCarSize_Script>();
        size.SizeProportionX = 0.8f;
        script.setCarSize_Script = size;
        size.sprites = new List<Sprite>();
        size.paricles = new List<Paricles>();
        GameObject hit = Particles("HitEffect", 0.5f);
        // One damage sprite and one particle entry per damage step, each entry listing the same
        // HitEffect: ViolationCar's 5 gives five of each, and NormalCar's 0 leaves both lists
        // empty.
        for (int i = 0; i < damageSprites; i++)
        {
            size.sprites.Add(Blank(100, 200));
            size.paricles.Add(new Paricles { gameObjects = new List<GameObject> { hit } });
        }
        GameObject inner = Ui("CarImage", car.transform);
        inner.AddComponent<Image>();
        // The inner CarImage is handed the car's own Image as its parent image.
        inner.AddComponent<CarImage_Script>().parentImage = image;
        CarText_Script text = car.AddComponent<CarText_Script>();
        // The Type and Blood labels exist but start hidden; Hidden returns the GameObject, so
        // GetComponent fetches the Text back.
        text.text = Hidden(Label("Type", car.transform).gameObject).GetComponent<Text>();
        text.text1 = Hidden(Label("Blood", car.transform).gameObject).GetComponent<Text>();
        return car;
    }

    static GameObject OfficialCar(string name, bool police)
    {
        // Official cars have one damage sprite, and jiuhucheOrJingChe is true for the police car
        // and false for the ambulance.
        GameObject car = Car(name, CarType.OfficialCar, 1);
        car.GetComponent<Car_Script>().jiuhucheOrJingChe = police;
        // The Shield child starts hidden.
        car.GetComponent<Car_Script>().bhz = Hidden(Ui("Shield", car.transform));
        GameObject lamp = Ui("Lamp", car.transform);
        // The lamp's 64 by 32 picture starts disabled; the police lamp gets Alarmlamp_Script with
        // lerp 360, the ambulance lamp AmbulanceLamp_Script.
        Picture(lamp, 64, 32).enabled = false;
        if (police)
        {
            lamp.AddComponent<Alarmlamp_Script>().lerp = 360;
        }
        else
        {
            lamp.AddComponent<AmbulanceLamp_Script>();
        }
        return car;
    }

    static GameObject Bubble(string name)
    {
        // Bubble prefabs carry PropsMove_Script and icon prefabs PropsUI_Script; all six are used
        // only in propsSetting.
        GameObject bubble = Host.Prefab(Ui(name, null));
        Picture(bubble);
        bubble.AddComponent<PropsMove_Script>();
        return bubble;
    }

    static GameObject BuffIcon(string name)
    {
        GameObject icon = Host.Prefab(Ui(name, null));
        Picture(icon);
        icon.AddComponent<PropsUI_Script>();
        return icon;
    }

    static void BuildBoot(Data data)
    {
        GameObject cameraObject = new GameObject("Main Camera");
        cameraObject.tag = "MainCamera";
        Camera camera = cameraObject.AddComponent<Camera>();

        GameObject managerObject = new GameObject("GameManager");
        // GameManager, Blogtest_Script and Main_Script share one object; Main_Script's fields are
        // set at the end of this method.
        GameManager manager = managerObject.AddComponent<GameManager>();
        managerObject.AddComponent<Blogtest_Script>();
        Main_Script sdk = managerObject.AddComponent<Main_Script>();
        manager.SelfLevelExecldata = data;
        manager.MainCamera = camera;
        manager.levelMessageSettings = new List<LevelMessageSetting>();
        // Inspector values the scripts read; they are plain numbers set here, and nothing in this
        // method uses them.
        manager.NormalInitNumber = 3;
        manager.NormalInitInterval = 500;
        manager.x1 = 10;
        manager.x2 = 5;
        manager.UIScalseSpeed = 0.1f;
        manager.SkillMax = 50;
        // Three full-screen 1080 by 1920 blank sprites go into the manager's sprite list.
        for (int i = 0; i < 3; i++)
        {
            manager.sprites.Add(Blank(1080, 1920));
        }
        // One click car prefab fills all five click lists and one drag car both drag lists, so
        // every click slot spawns the same prefab.
        GameObject clickCar = Car("ViolationCar", CarType.ViolationsCar, 5);
        GameObject dragCar = Car("DragCar", CarType.ViolationsCar, 2);
        manager.normalCarType_Level = new NormalCarType_Level { NormalCarArray = new List<GameObject> { Car("NormalCar", CarType.NormalCar, 0) } };
        manager.violationsCar_Level = new ViolationsCar_Level
        {
            ClickOneProbability_Array = new List<GameObject> { clickCar },
            ClickTwoProbability_Array = new List<GameObject> { clickCar },
            ClickThreeProbability_Array = new List<GameObject> { clickCar },
            ClickFourProbability_Array = new List<GameObject> { clickCar },
            ClickFiveProbability_Array = new List<GameObject> { clickCar },
            DragSixProbability_Array = new List<GameObject> { dragCar },
            DragSevenProbability_Array = new List<GameObject> { dragCar }
        };
        // The police car comes first in the list, the ambulance second.
        manager.officialCar_Level = new OfficialCar_Level { OfficialCarArray = new List<GameObject> { OfficialCar("PoliceCar", true), OfficialCar("Ambulance", false) } };
        manager.levelEffectObject = new List<GameObject> { Particles("RainEffect", 5) };
        // Both boss prefabs are BossCar type with three damage sprites each.
        manager.bossCarParfab = new List<GameObject> { Car("BossCar", CarType.BossCar, 3), Car("BigBossCar", CarType.BossCar, 3) };

        GameObject audioPrefab = Host.Prefab(new GameObject("Audio"));
        AudioSource prefabSource = audioPrefab.AddComponent<AudioSource>();
        // The prefab's AudioSource is disabled and does not play on awake.
        prefabSource.enabled = false;
        prefabSource.playOnAwake = false;
        audioPrefab.AddComponent<SetAudio_Script>().audioType = AudioType.GameAudio;
        manager.audioList = new AudioList
        {
            AudioPrefab = audioPrefab,
            WuBaoHuZhaoCheliang = Silent("WuBaoHuZhaoCheliang", 0.3f),
            BaoHuZhaoCheLiang = Silent("BaoHuZhaoCheLiang", 0.3f),
            WeiGuiCheLiangDianJi = Silent("WeiGuiCheLiangDianJi", 0.3f),
            Buff = Silent("Buff", 0.3f),
            UIClick = Silent("UIClick", 0.1f),
            LJFChuFa = Silent("LJFChuFa", 0.3f),
            ZLPChuFa = Silent("ZLPChuFa", 0.3f),
            ZYZCChuFa = Silent("ZYZCChuFa", 0.3f),
            JiuHuChe = Silent("JiuHuChe", 2f),
            JingChe = Silent("JingChe", 2f)
        };
        manager.propsSetting = new PropsSetting
        {
            propsObject = new PropsSetting.PropsObject { LJFProps = Bubble("LJFBubble"), BHZProps = Bubble("BHZBubble"), ZLPProps = Bubble("ZLPBubble") },
            propsUIObject = new PropsSetting.PropsUIObject { LJFPropsUI = BuffIcon("LJFIcon"), BHZPropsUI = BuffIcon("BHZIcon"), ZLPPropsUI = BuffIcon("ZLPIcon") },
            QiPaoDownTime = 8,
            propsUpdateTime = 3
        };

        // The music object starts inactive and holds a 60-second silent clip set to loop, tagged
        // as background audio.
        GameObject music = Hidden(new GameObject("MainAudio"));
        AudioSource musicSource = music.AddComponent<AudioSource>();
        musicSource.clip = Silent("Music", 60);
        musicSource.loop = true;
        music.AddComponent<SetAudio_Script>().audioType = AudioType.BGAudio;
        manager.MainAudio = music;

        Transform canvas = Canvas("Canvas").transform;
        GameObject menu = Ui("Menu", canvas, Screen.width, Screen.height);
        manager.MainUIObject = menu;
        // MainUI is full screen, inactive when built, and is the only entry in startUI.
        GameObject mainUI = Hidden(Ui("MainUI", menu.transform, Screen.width, Screen.height));
        manager.startUI = new List<GameObject> { mainUI };
        // GameClick_Script hides its parent once the level has loaded, and its coroutines must
        // outlive CloseDefaultUI hiding startUI, so it sits beside the start screen, not in it.
        GameClick_Script gameClick = Ui("GameClick", menu.transform).AddComponent<GameClick_Script>();
        // The start button sits inside MainUI but calls GameClick_Script, which is outside it.
        ButtonOn("StartButton", mainUI.transform, gameClick.GameStartClickFunction);
        manager.gameClick_Script = gameClick;
        Text points = Label("Points", mainUI.transform);
        // Each Set_Joint and SetLevelTipText is handed the Text on its own object.
        points.gameObject.AddComponent<Set_Joint>().text = points;
        Text levelTip = Label("LevelTip", mainUI.transform);
        levelTip.gameObject.AddComponent<SetLevelTipText>().text = levelTip;
        Label("Version", mainUI.transform).gameObject.AddComponent<GetVersion_Script>();

        // The loading screen and its bar are active from the start, unlike the panels around them.
        GameObject loading = Ui("Loading", canvas, Screen.width, Screen.height);
        GameObject bar = Ui("LoadingBar", loading.transform, 800, 40);
        bar.AddComponent<Slider>();
        manager.sliderAni = bar.AddComponent<SliderAni>();
        manager.sliderAni.text = Label("Percent", bar.transform);

        GameObject privacy = Hidden(Ui("XieYi", canvas, 900, 1200));
        manager.XieYi = privacy;
        // XieYi starts hidden; its Agree button calls the manager's XieYiTongYi.
        ButtonOn("Agree", privacy.transform, manager.XieYiTongYi);
        JumpHtml pages = privacy.AddComponent<JumpHtml>();
        for (int i = 0; i < 5; i++)
        {
            // A fresh copy for each pass: a C# for loop shares one i across passes, so capturing i
            // itself would make every Policy button call JumpHtmlFunction(5).
            int index = i;
            ButtonOn("Policy" + i, privacy.transform, () => pages.JumpHtmlFunction(index));
        }

        GameObject tutorial = Hidden(Ui("Tutorial", canvas, Screen.width, Screen.height));
        Teching_Script teaching = tutorial.AddComponent<Teching_Script>();
        // Both tutorial tips start hidden and call the same ButtonClick.
        teaching.Tip1 = Hidden(ButtonOn("Tip1", tutorial.transform, teaching.ButtonClick).gameObject);
        teaching.Tip2 = Hidden(ButtonOn("Tip2", tutorial.transform, teaching.ButtonClick).gameObject);
        manager.Tip = tutorial;

        manager.TipTextParent = Ui("Tips", canvas).transform;
        // The tip text prefab has a 2-second Animator whose end event is DestroySelf, and new tips
        // go under the Tips object.
        GameObject tip = Host.Prefab(Ui("TipText", null, 600, 100));
        tip.AddComponent<TipText_Script>();
        Label("Text", tip.transform);
        Animator fade = tip.AddComponent<Animator>();
        fade.length = 2;
        fade.endEvent = "DestroySelf";
        manager.TipTextPrefab = tip;

        sdk.text = Label("SDKText", canvas);
        sdk.tex1t = Label("SDKError", canvas);
        // The quit dialog starts hidden; Quit calls Main_Script.QuitGame.
        sdk.QuitGameUI = Hidden(Ui("QuitGameUI", canvas, 900, 600));
        ButtonOn("Quit", sdk.QuitGameUI.transform, sdk.QuitGame);
        // Exit is built with no listener because ExitGame_Script can only be added once the button
        // object exists; the next line then wires it.
        Button exit = ButtonOn("Exit", sdk.QuitGameUI.transform, null);
        exit.onClick.AddListener(exit.gameObject.AddComponent<ExitGame_Script>().ExitGame);
        // WeiChengNian starts hidden and has no buttons.
        sdk.WeiChengNian = Hidden(Ui("WeiChengNian", canvas, 900, 600));
    }

    static void BuildUIScenes()
    {
        GameObject canvas = Canvas("UIScenes Canvas");
        UI_Manager ui = Ui("UI_Manager", canvas.transform).AddComponent<UI_Manager>();
        ui.UIObjects = new List<GameObject>();
        // The scene's menu is full screen and starts hidden.
        ui.selfSceneUI = Hidden(Ui("SceneUI", canvas.transform, Screen.width, Screen.height));
        Transform menu = ui.selfSceneUI.transform;
        ui.AndroidStudio = Ui("Title", menu).AddComponent<Animator>();
        ui.AndroidStudio1 = Ui("Hand", menu).AddComponent<Animator>();
        ui.JumpLeveltoggle = Ui("JumpToggle", menu).AddComponent<Toggle>();
        // The Test button has no listener, only Test_Script on it.
        ButtonOn("Test", menu, null).gameObject.AddComponent<Test_Script>();

        GameObject settings = Panel("SettingPanel", canvas.transform);
        GameObject window = Ui("Window", settings.transform, 900, 1200);
        ui.BGMusicAudio = Ui("MusicSlider", window.transform, 600, 40).AddComponent<Slider>();
        ui.GameMusicAudio = Ui("SoundSlider", window.transform, 600, 40).AddComponent<Slider>();
        // Each close button captures its own panel in the lambda and hands it to ClosePanel.
        ButtonOn("CloseSetting", window.transform, () => ui.ClosePanel(settings));

        GameObject skills = Panel("SkillPanel", canvas.transform);
        // One hidden tip with one GetClick_Point is shared by every skill card.
        GameObject tip = Hidden(Ui("EffectTip", canvas.transform, Screen.width, Screen.height));
        GetClick_Point point = tip.AddComponent<GetClick_Point>();
        GameObject box = Ui("Box", tip.transform, 600, 400);
        point.text = Label("Current", box.transform);
        point.text1 = Label("Full", box.transform);
        ButtonOn("CloseTip", tip.transform, point.CloseSelf);
        // One card per SkillType value; the upgrade and effect buttons carry the type in their
        // names, while the Level, Cost and Bar children repeat across cards, so "click NAME N"
        // picks one of them.
        foreach (SkillType type in Enum.GetValues(typeof(SkillType)))
        {
            GameObject card = Ui(type + "Card", skills.transform, 800, 200);
            SkillBuff_Script skill = card.AddComponent<SkillBuff_Script>();
            skill.skillType = type;
            skill.getClick_Point = point;
            // Setting tag on a component sets it on that component's GameObject, so each card's
            // children carry these tags.
            Label("Level", card.transform).tag = "LevelText";
            Label("Cost", card.transform).tag = "ConsumeText";
            Ui("Bar", card.transform, 400, 20).AddComponent<Slider>().tag = "LevelSlider";
            // The upgrade button has no listener here; only its tag marks it.
            ButtonOn(type + "Upgrade", card.transform, null).tag = "LevelUPSkill";
            skill.SkillButton = ButtonOn(type + "Effect", card.transform, null);
        }
        Text skillPoints = Label("Points", skills.transform);
        skillPoints.gameObject.AddComponent<Set_Joint>().text = skillPoints;
        ButtonOn("CloseSkill", skills.transform, () => ui.ClosePanel(skills));

        GameObject levels = Panel("LevelPanel", canvas.transform);
        GameObject scroll = Ui("Scroll", levels.transform, 800, 1000);
        // The level panel's animation script is handed the ScrollRect.
        levels.GetComponent<PlaySelfAnimation_Script>().scrollRect = scroll.AddComponent<ScrollRect>();
        ui.LevelUIParent = Ui("Content", scroll.transform, 800, 1000).transform;
        // Content holds UITest_script and is LevelUIParent, under which the level buttons are
        // placed.
        ui.LevelUIParent.gameObject.AddComponent<UITest_script>();
        ui.LevelSelect = levels;
        ButtonOn("CloseLevel", levels.transform, () => ui.ClosePanel(levels));
        // The level button prefab has a Button with no listener and a Number label.
        GameObject levelButton = Host.Prefab(Ui("LevelUI", null, 150, 150));
        Picture(levelButton);
        levelButton.AddComponent<Button>();
        Label("Number", levelButton.transform);
        ui.LevelUI = levelButton;

        GameObject fuel = Panel("JiaYouPanel", canvas.transform);
        GameObject reward = Ui("Reward", fuel.transform, 600, 400);
        reward.AddComponent<Text>();
        // The Reward object holds both a Text and QuantityText_Script; Collect calls AddJoin.
        QuantityText_Script quantity = reward.AddComponent<QuantityText_Script>();
        ButtonOn("Collect", fuel.transform, quantity.AddJoin);
        ButtonOn("CloseJiaYou", fuel.transform, () => ui.ClosePanel(fuel));

        // Fuel, settings and skills are listed in uIParent; the level panel is not, being given as
        // LevelSelect.
        ui.uIParent = new UIParent { JiaYouTanChuang = fuel, SettingTanChuang = settings, SkillTanChuang = skills };
        // The four open buttons sit on the menu, which starts hidden.
        ButtonOn("SettingButton", menu, () => ui.OpenPanelClick(settings));
        ButtonOn("SkillButton", menu, () => ui.OpenPanelClick(skills));
        ButtonOn("LevelButton", menu, () => ui.OpenPanelClick(levels));
        ButtonOn("JiaYouButton", menu, () => ui.OpenPanelClick(fuel));
    }

    static void BuildFirstLevel()
    {
        // This canvas gets no CanvasScaler and no MainCanvas_Script, unlike the ones Canvas
        // builds.
        GameObject canvas = Ui("LevelCanvas", null, Screen.width, Screen.height);
        Canvas levelCanvas = canvas.AddComponent<Canvas>();
        levelCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        LevelManager_Script level = Ui("LevelManager", canvas.transform).AddComponent<LevelManager_Script>();
        Ui("PropsManager", canvas.transform).AddComponent<PropsManager_Script>().propsUI_Scripts = new List<PropsUI_Script>();
        CaptureMode_Script capture = canvas.AddComponent<CaptureMode_Script>();
        capture.selfLevelCanvas = levelCanvas;
        GameObject background = Ui("BG", canvas.transform, 1080, 1920);
        background.AddComponent<BGSize_Script>();
        // The same BG object gets BGSize_Script here and its Image further down.
        capture.bgSize = (RectTransform)background.transform;

        // The left lanes move cars right and the right lanes move them left.
        GameObject leftEmergency = Lane("LeftEmergencyLane", canvas.transform, Road_Type.EmergencyRoad, CarDirection.Right);
        GameObject rightEmergency = Lane("RightEmergencyLane", canvas.transform, Road_Type.EmergencyRoad, CarDirection.Left);
        capture.uIObjectParent = new UIObjectParent
        {
            LeftScenery = Ui("LeftScenery", canvas.transform),
            LeftEmergencyLane = leftEmergency,
            LeftNormalLanes = Lane("LeftNormalLanes", canvas.transform, Road_Type.NormalRoad, CarDirection.Right),
            RightScenery = Ui("RightScenery", canvas.transform),
            RightEmergencyLane = rightEmergency,
            RightNormalLanes = Lane("RightNormalLanes", canvas.transform, Road_Type.NormalRoad, CarDirection.Left)
        };
        // Only emergency lanes get a tornado and a barrier from Lane, so these fields are read
        // from the two emergency lanes, never from the normal ones.
        level.longjuanfengLeft = leftEmergency.GetComponent<Road_Script>().longjuanfeng;
        level.longjuanfengRight = rightEmergency.GetComponent<Road_Script>().longjuanfeng;
        // Only the left tornado gets a disabled AudioSource with a 5-second silent clip.
        AudioSource wind = level.longjuanfengLeft.AddComponent<AudioSource>();
        wind.clip = Silent("Tornado", 5);
        wind.enabled = false;
        // Barriers are listed left first, then right.
        level.luzhang = new List<GameObject> { leftEmergency.GetComponent<Road_Script>().luzhang, rightEmergency.GetComponent<Road_Script>().luzhang };

        level.levelEffectParent = Ui("Effects", canvas.transform).transform;
        level.QiPaoParent = Ui("Bubbles", canvas.transform).transform;
        level.propsDownTimeParent = new List<Transform>();
        for (int i = 0; i < 3; i++)
        {
            // Three buff countdown slots, BuffSlot0 to BuffSlot2.
            level.propsDownTimeParent.Add(Ui("BuffSlot" + i, canvas.transform).transform);
        }
        level.YouXiangParent = Ui("Mails", canvas.transform);
        level.YouXiangendPostion = Ui("MailBox", canvas.transform);
        // (-400, 850) from the centre puts the mailbox near the top left of the 1080 by 1920
        // canvas, whose half sizes are 540 and 960.
        level.YouXiangendPostion.transform.localPosition = new Vector3(-400, 850);
        level.YouXiang = Host.Prefab(Ui("Mail", null, 60, 40));
        level.YouXiang.AddComponent<YouXiangDongHua_Script>();
        level.DwonCar = Host.Prefab(Ui("Hammer", null));
        level.DwonCar.AddComponent<ChuiZi_Script>();
        // The hammer's 0.5-second Animator ends with the event DownCar.
        Animator strike = level.DwonCar.AddComponent<Animator>();
        strike.length = 0.5f;
        strike.endEvent = "DownCar";
        level.AudioParent = Ui("Sounds", canvas.transform).transform;

        // The transition object starts hidden and has a 1-second Animator.
        level.GuoChangDongHua = Hidden(Ui("GuoChangDongHua", canvas.transform, Screen.width, Screen.height));
        level.GuoChangDongHua.AddComponent<PlayAnimation_Script>();
        level.GuoChangDongHua.AddComponent<Animator>().length = 1;

        GameObject top = Ui("TopBar", canvas.transform, Screen.width, 200);
        top.AddComponent<SetLevelXZHight_Script>();
        Text timer = Label("Timer", top.transform);
        timer.gameObject.AddComponent<DownTimer_Script>().text = timer;
        LevelPlan_Script plan = Label("Progress", top.transform).gameObject.AddComponent<LevelPlan_Script>();
        // The Text here is the one Label added to the same object.
        plan.text = plan.GetComponent<Text>();
        // BG had no Image until this line, and its picture becomes the progress script's
        // background image.
        plan.bgImage = Picture(background, 1080, 1920);
        plan.JinDuImage = new List<Image> { Picture(Ui("ProgressBack", top.transform)), Picture(Ui("ProgressFill", top.transform)) };
        // Back calls the capture script's UnLoadLevel.
        ButtonOn("Back", top.transform, capture.UnLoadLevel);
    }

    static GameObject Lane(string name, Transform parent, Road_Type type, CarDirection direction)
    {
        // Lanes are 100 wide and as tall as the screen, and all start open.
        GameObject lane = Ui(name, parent, 100, Screen.height);
        Road_Script road = lane.AddComponent<Road_Script>();
        road.road_Type = type;
        road.roadDirection = direction;
        road.isopen = true;
        // Only emergency lanes get a hidden Tornado and a hidden 100 by 60 Barrier; normal lanes
        // leave both fields unset.
        if (type == Road_Type.EmergencyRoad)
        {
            road.longjuanfeng = Hidden(Ui("Tornado", lane.transform));
            road.luzhang = Hidden(Ui("Barrier", lane.transform, 100, 60));
        }
        return lane;
    }

    static void BuildGameEnd()
    {
        GameObject canvas = Canvas("GameEnd Canvas");
        EndGame_Script end = canvas.AddComponent<EndGame_Script>();
        end.WinPanel = Ui("WinPanel", canvas.transform, 900, 1200);
        // ClosePanel is the lose panel; both panels are active when built.
        end.ClosePanel = Ui("LosePanel", canvas.transform, 900, 1200);
        end.xingxingObjects = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject star = Ui("Star" + i, end.WinPanel.transform);
            // The three stars' pictures start disabled.
            Picture(star).enabled = false;
            end.xingxingObjects.Add(star);
        }
        // Scores are listed win first, then lose.
        end.socreText = new List<Text> { Label("WinScore", end.WinPanel.transform), Label("LoseScore", end.ClosePanel.transform) };
        // The reward panel starts hidden, and the Reward button passes it to OpenJoin.
        GameObject reward = Hidden(Ui("RewardPanel", canvas.transform, 600, 400));
        end.addJoint = Label("RewardPoints", reward.transform);
        ButtonOn("Reward", end.WinPanel.transform, () => end.OpenJoin(reward));
        Button next = ButtonOn("Next", end.WinPanel.transform, end.ReturnDownLevel);
        // Child 0 is the Text label ButtonOn made as the button's only child, so SetMaxText_Script
        // goes on the Next button's label.
        next.transform.GetChild(0).gameObject.AddComponent<SetMaxText_Script>();
        ButtonOn("WinMenu", end.WinPanel.transform, () => end.ReturnMain(true));
        ButtonOn("Retry", end.ClosePanel.transform, end.ResetLevel);
        ButtonOn("LoseMenu", end.ClosePanel.transform, () => end.ReturnMain(false));
        ButtonOn("Collect", reward.transform, end.AddJoin);
        ButtonOn("ExitGame", end.ClosePanel.transform, end.ExitGame);
    }
}
