// The game's five scenes and two prefabs, built in code with the names the scripts find: stand-in for
// the Unity scenes, which are not part of this project. Art is a blank placeholder sprite of that name.
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Builds every scene and the two prefabs in code and registers them with the engine by name. Each
/// builder creates objects through Go and the helpers below, which add Image, SpriteRenderer, Text,
/// Button or collider components, and then fills the game scripts' public fields with those
/// objects. UI buttons reach their handlers by SendMessage with a method name, and IAP buttons call
/// Purchase with a product id and a completion method. Sprites are cached by name, so objects with
/// the same name share one Sprite.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Sprite cache keyed by object name, filled by Sprite and shared by every scene built after
    /// Register.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    public static void Register()
    {
        // Cleared on each Register, so a new player builds its scenes with fresh sprites.
        sprites.Clear();
        Engine.RegisterScene("Loader", Loader);
        Engine.RegisterScene("Main", MainMenu);
        Engine.RegisterScene("Info", Info);
        // Game and Tutorial share one builder and differ only by the flag.
        Engine.RegisterScene("Game", () => Board(false));
        Engine.RegisterScene("Tutorial", () => Board(true));
        // The prefabs are registered under GameController's own path fields, so a path change
        // there moves the registration with it.
        Engine.RegisterPrefab(GameController.hexagonPath, HexagonPrefab);
        Engine.RegisterPrefab(GameController.piecePath, PiecePrefab);
    }

    // ---------------------------------------------------------------- Loader
    static void Loader()
    {
        // Loader holds the managers and has no camera; AspectHandler gets a font object named
        // RussianFont.
        Go("AspectHandler").AddComponent<AspectHandler>().russianFont = new Font("RussianFont");
        Go("SoundsManager").AddComponent<SoundsManager>();
        GameObject audio = Go("AudioManager");
        audio.AddComponent<AudioManager>();
        audio.AddComponent<AudioListener>();
        GameObject ads = Go("AdsManager");
        ads.AddComponent<AdsManager>();
        Go("SocialManager").AddComponent<SocialManager>();
        Go("PushInit").AddComponent<PushInit>();
        Go("Timer").AddComponent<Timer>();
        Go("OBMENO_Analytics").AddComponent<OBMENO_Analytics>();
        Go("JsonHandler").AddComponent<JsonHandler>();

        ImageLoader images = Go("ImageLoader").AddComponent<ImageLoader>();
        // The two hexagon holder sprites are listed in this order.
        images.hexagonHolder = new List<Sprite> { Sprite("hexagon_light"), Sprite("hexagon_dark") };
        images.spriteSlice = new List<Sprite>();
        images.pieceSlice = new List<Sprite>();
        images.particleColor = new List<Color>();
        string[] colours = { "E8485A", "F5A623", "F8E71C", "7ED321", "4A90E2", "9B59B6", "1ABC9C", "EC6FCF" };
        // The same index fills all three lists, so slice i, piece i and particle colour i stay in
        // step, eight entries each.
        for (int i = 0; i < colours.Length; i++)
        {
            images.spriteSlice.Add(Sprite("slice" + i));
            images.pieceSlice.Add(Sprite("piece" + i));
            images.particleColor.Add(Hex(colours[i]));
        }
        // Only one selection colour: the first entry of Constants.gpHexagonColor.
        images.hexaSelection = new List<Color> { Constants.gpHexagonColor[0] };

        GameObject extra = Go("InterstitialExtra");
        // The ads counter label starts inactive.
        extra.AddComponent<InterstitialExtra>().AdsCounter = Label("AdsCounter", extra, null, 0, 700, false);

        GameObject rateGo = Go("OBMENORate");
        OBMENORate rate = rateGo.AddComponent<OBMENORate>();
        rate.dialogTitle = new List<string> { "Do you like", "Вам нравится" };
        rate.storeUrl = "market://details?id=com.example.hexapuzzle";
        // The rating dialog starts inactive under the OBMENORate object; its animator has a
        // 0.3-second clip named disappear with the event DeactiveGO.
        rate.dialog = Go("Dialog Rate", rateGo, 0, 0, false);
        rate.dialog.AddComponent<dialogRateAnimController>();
        rate.dialog.AddComponent<Animator>().AddClip("disappear", 0.3f, "DeactiveGO");
        Label("Rate Title", rate.dialog, null, 0, 100).AddComponent<RateTranslation>();
        // Rate and Later send ClickRate and ClickLater to the OBMENORate object.
        Button("Rate", rate.dialog, rateGo, "ClickRate", -120, -100);
        Button("Later", rate.dialog, rateGo, "ClickLater", 120, -100);

        // The general and level dialogs are built in Loader, like the managers.
        AllDialogsUI(ads);
        DialogsLevelUI();
    }

    static void AllDialogsUI(GameObject ads)
    {
        GameObject go = Go("AllDialogs");
        AllDialogs all = go.AddComponent<AllDialogs>();
        // The shared backdrop panel starts inactive.
        all.panel = Image("panel", go, 0, 0, false);

        // Buttons are created with no parent; Dialog reparents them into the dialog.
        GameObject pause = Dialog("Dialog Pause", go, "Pause",
            Button("Continue", null, go, "ClickContinue", 0, 150),
            Button("New Game", null, go, "ClickNewGame", 0, 50),
            Button("Sound", null, go, "ClickSound", -120, -50),
            Button("Music", null, go, "ClickMusic", 0, -50),
            Button("Theme", null, go, "ClickTheme", 120, -50));
        // Child only sees direct children, so these lookups work only after Dialog has reparented
        // the buttons.
        StatusIcon("IC_sfx", Child(pause, "Sound"));
        StatusIcon("IC_music", Child(pause, "Music"));

        GameObject noMoves = Dialog("Dialog NoMoves", go, "NoMoves");

        // Free Video and Watch send ShowRewardedVideo to the AdsManager object, not to AllDialogs.
        GameObject free = Button("Free Video", null, ads, "ShowRewardedVideo", 0, -250);
        // Each pack button carries its product id and names the AllDialogs method called when the
        // purchase completes.
        GameObject store = Dialog("Dialog Store", go, "Store",
            IapButton("Pack 500", "diamonds_small", go, "ClickBuyItem0", -120, 150),
            IapButton("Pack 1000", "diamonds_medium", go, "ClickBuyItem1", 120, 150),
            IapButton("Pack 3000", "diamonds_large", go, "ClickBuyItem2", -120, 0),
            IapButton("Pack 7500", "diamonds_huge", go, "ClickBuyItem3", 120, 0),
            free,
            Button("Store Close", null, go, "ClickClose", 200, 350));
        // A diamond image goes under each pack, again found by name after reparenting.
        foreach (string pack in new[] { "Pack 500", "Pack 1000", "Pack 3000", "Pack 7500" })
        {
            Image("diamond", Child(store, pack), 0, 30).AddComponent<DiamondColor>();
        }
        GameObject timer = Label("Timer", store, null, 0, -250);
        // The timer handler is given its own Text, the free video button and the term for its
        // message.
        TimerHandler timerHandler = timer.AddComponent<TimerHandler>();
        timerHandler.timerTXT = timer.GetComponent<Text>();
        timerHandler.videoBT = free;
        timerHandler.message = "NextVideo";
        // The same free-video button and timer label are referenced by both AllDialogs and
        // TimerHandler.
        all.free = free;
        all.tomorrowFree = timer;

        GameObject second = Dialog("Dialog SecondChance", go, "SecondChance",
            Button("Watch", null, ads, "ShowRewardedVideo", 0, 0),
            Button("Ignore", null, go, "ClickIgnoreSeconChance", 0, -120));
        GameObject gift = Dialog("Dialog Gift", go, "Gift", Button("Got it", null, go, "ClickGotGift", 0, -150));
        all.gift = Label("gift", gift, null, 0, 0).GetComponent<Text>();
        GameObject tip = Dialog("Dialog Tip", go, "TipFreeze", Button("Tip OK", null, go, "ClickClose", 0, -150));
        GameObject tipDiamonds = Dialog("Dialog TipDiamonds", go, "TipDiamonds", Button("TipDiamonds OK", null, go, "ClickClose", 0, -150));
        // The test-ads dialog has no title and no buttons, only a text label.
        GameObject testAds = Dialog("Dialog TestAds", go, null);
        all._testA = Label("testAds", testAds, null, 0, 0).GetComponent<Text>();
        // The eight dialogs are listed in this order, which sets each one's index in
        // AllDialogs.dialogs.
        all.dialogs = new List<GameObject> { pause, noMoves, store, second, gift, tip, tipDiamonds, testAds };
    }

    static void DialogsLevelUI()
    {
        GameObject go = Go("DialogsLevel");
        DialogsLevel level = go.AddComponent<DialogsLevel>();
        level.panel = Image("panel level", go, 0, 0, false);
        // The locked dialog has no title; its message and score value are separate labels.
        GameObject locked = Dialog("Dialog Locked", go, null, Button("Locked Close", null, go, "ClickClose", 0, -150));
        level.messageLocked = Label("messageLocked", locked, null, 0, 100);
        // Both level labels get their two terms as LocalizedString values made from plain strings.
        level.messageLocked.AddComponent<LabelTextLevel>().texts = new List<LocalizedString> { "LockedMedium", "LockedHard" };
        level.scoreValue = Label("scoreValue", locked, null, 0, 0).GetComponent<Text>();
        GameObject unlocked = Dialog("Dialog Unlocked", go, null,
            Button("Play Level", null, go, "ClickPlay", 0, -50),
            Button("Unlocked Close", null, go, "ClickClose", 0, -150));
        level.titleUnlocked = Label("titleUnlocked", unlocked, null, 0, 100);
        level.titleUnlocked.AddComponent<LabelTextLevel>().texts = new List<LocalizedString> { "LevelMedium", "LevelHard" };
        level.dialogs = new List<GameObject> { locked, unlocked };
    }

    // ---------------------------------------------------------------- Main
    static void MainMenu()
    {
        // Each scene that shows anything starts with its own camera.
        Camera();
        GameObject handler = Go("ButtonHandlerMain");
        handler.AddComponent<ButtonHandlerMain>();
        Image("Logo", null, 0, 750).AddComponent<ColorOBMENOLogo>();
        // Play shows the localized term Play and also gets AndroidButtonScaler.
        Button("Play", null, handler, "ClickPlay", 0, -300, "Play").AddComponent<AndroidButtonScaler>();
        Button("Store", null, handler, "ClickStore", -300, -600);
        Button("Info", null, handler, "ClickInfo", 300, -600);
        // NoAds is an IAP button whose completion method is ClickNoAds on the main menu handler.
        IapButton("NoAds", "no_ads", handler, "ClickNoAds", 0, -600).AddComponent<StatusNoAds>();
        Button("GC", null, handler, "ClickGC", -150, -750);
        Button("LB", null, handler, "ClickLB", 150, -750);
        Image("line", null, 0, 200).AddComponent<switchColorImage>();

        GameObject best = BestScore(0, 450);
        GameObject modes = Go("ModeConainer", null, 0, 50);
        ModeSelectorHandler selector = modes.AddComponent<ModeSelectorHandler>();
        selector.selected = new List<GameObject>();
        selector.labels = new List<Text>();
        selector.bestScore = best;
        string[] names = { "Easy", "Medium", "Hard" };
        // The three modes sit at x = -300, 0 and 300 from (i - 1) × 300. Each is a tappable sprite
        // of radius 100 with a label, an inactive selected sprite and a locked sprite; selected
        // and labels are filled in Easy, Medium, Hard order.
        for (int i = 0; i < names.Length; i++)
        {
            GameObject mode = SpriteObject(names[i], modes, (i - 1) * 300, 0);
            Circle(mode, 100);
            GameObject label = Label("txt " + names[i], mode, names[i], 0, 0);
            Text text = label.GetComponent<Text>();
            // Labels start with the mode-off colour for the current theme.
            text.color = Constants.uiLabelModeOFF[Constants.theme];
            GameObject selected = SpriteObject("selected", mode, 0, 0, false);
            selected.AddComponent<BgButtonMode>().text = text;
            mode.AddComponent<ClickModeHandler>().locked = SpriteObject("locked", mode, 0, 60);
            selector.selected.Add(selected);
            selector.labels.Add(text);
        }
        Label("txt level", modes, "Level", 0, 150).AddComponent<ColorText>();
        Diamonds(300, 850);
        // The theme toggle is a tappable sprite with a light and a dark sprite; ButtonTheme is
        // pointed at the modes container.
        GameObject theme = SpriteObject("Theme", null, -300, 850);
        Circle(theme, 60);
        theme.AddComponent<SwitchSprite>().sprites = new List<Sprite> { Sprite("theme_light"), Sprite("theme_dark") };
        theme.AddComponent<ButtonTheme>().theme = modes;
    }

    // ---------------------------------------------------------------- Info
    static void Info()
    {
        Camera();
        GameObject handler = Go("ButtonHandlerInfo");
        handler.AddComponent<ButtonHandlerInfo>();
        // The title shows the localized term Info.
        Label("title", null, "Info", 0, 750).AddComponent<ColorText>();
        StatusIcon("IC_sfx", Button("Sound", null, handler, "ClickSound", -150, 400));
        StatusIcon("IC_music", Button("Music", null, handler, "ClickMusic", 150, 400));
        Button("FB", null, handler, "ClickFB", -150, 200);
        Button("TW", null, handler, "ClickTW", 150, 200);
        Button("Mail", null, handler, "ClickMail", -150, 0);
        // Restore carries HideInAndroid.
        Button("Restore", null, handler, "ClickRestore", 150, 0).AddComponent<HideInAndroid>();
        Button("Tutorial", null, handler, "ClickTutorial", 0, -200, "Tutorial");
        Button("Main", null, handler, "ClickMain", 0, -400);
        GameObject version = Label("version", null, null, 0, -800);
        version.AddComponent<AppVersionUpdate>();
        // The version label also carries TestAds and a collider of radius 60, so it can be tapped.
        version.AddComponent<TestAds>();
        Circle(version, 60);
    }

    // ---------------------------------------------------------------- Game and Tutorial
    static void Board(bool tutorial)
    {
        Camera();
        GameObject controllerGo = Go("GameController");
        GameController controller = controllerGo.AddComponent<GameController>();
        controller.pContainer = Go("PiecesContainer");
        // Both containers point back at the GameController object.
        controller.pContainer.AddComponent<PiecesController>().gameController = controllerGo;
        controller.hexContainer = Go("HexagonsContainer");
        controller.hexContainer.AddComponent<HexagonsConatiner>().gameController = controllerGo;
        controller.tunich = Tunich(controllerGo);
        controller.score = Label("Score", null, null, 0, 250);
        controller.score.AddComponent<Score>();
        controller.score.AddComponent<Animator>();
        // The score label is also the object given for the score animation.
        controller.ScoreAnim = controller.score;
        // In the tutorial, Reload is a plain image with no Button, so click can't reach it; in the
        // game it sends RefreshPieces to GameController.
        controller.refresh = tutorial ? Image("Reload", null, 250, -420) : Button("Reload", null, controllerGo, "RefreshPieces", 250, -420);
        controller.refresh.AddComponent<Refresh>();
        // The cost label shows the term 250, and its free text is the term Free.
        Label("reload cost", controller.refresh, "250", 0, 0).AddComponent<ReloadCostColor>().free = "Free";
        if (tutorial)
        {
            TutorialUI(controllerGo);
        }
        else
        {
            GameUI(controllerGo, controller);
        }
    }

    static GameObject Tunich(GameObject controllerGo)
    {
        GameObject go = SpriteObject("Tunich", null, 0, 520);
        Tunich tunich = go.AddComponent<Tunich>();
        // The collider of radius 70 is kept on the Tunich script.
        tunich._collider = Circle(go, 70);
        tunich.gameController = controllerGo;
        // A 0.3-second clip named pressed with the event UseBomb.
        go.AddComponent<Animator>().AddClip("pressed", 0.3f, "UseBomb");
        // One inactive button per size, holding that many slices: tunich6 holds six. Sizes aren't
        // consecutive, so there is no tunich5.
        int[] sizes = { 1, 2, 3, 4, 6 };
        for (int i = 0; i < sizes.Length; i++)
        {
            GameObject button = Go("tunich" + sizes[i], go, 0, 0, false);
            TunichSlicerHandler slicer = button.AddComponent<TunichSlicerHandler>();
            slicer.slices = new List<GameObject>();
            for (int j = 0; j < sizes[i]; j++)
            {
                GameObject slice = SpriteObject("tunich slice" + j, button, 0, 0);
                slice.AddComponent<sliceTunich>();
                // Each slice's appear clip targets a scale of one.
                slice.AddComponent<Animator>().AddClip("appeareSlice", 0.3f, null, Vector3.one);
                slicer.slices.Add(slice);
            }
            tunich.tunichButtons.Add(button);
        }
        tunich.particleComplete = SpriteObject("particleComplete", go, 0, 0, false);
        tunich.bomb = SpriteObject("bomb", go, 0, 0, false);
        tunich.bomb.AddComponent<Bomb>();
        tunich.bomb.AddComponent<Animator>().AddClip(null, 1f, "madePulse", null, true);
        tunich.BG = Go("BG", go);
        BackGround background = tunich.BG.AddComponent<BackGround>();
        background.divider = new List<GameObject>();
        for (int i = 0; i < sizes.Length; i++)
        {
            // One divider per size, in the same order as the buttons.
            background.divider.Add(SpriteObject("divider" + sizes[i], tunich.BG, 0, 0));
        }
        // The shadow and hand start inactive.
        tunich.shadow = SpriteObject("shadow", go, 0, -10, false);
        tunich.hand = SpriteObject("hand", go, 40, -60, false);
        return go;
    }

    static void GameUI(GameObject controllerGo, GameController controller)
    {
        GameObject handler = Go("ButtonHandlerGame");
        handler.AddComponent<ButtonHandlerGame>();
        GameObject canvasGo = Go("CanvasContainer");
        CanvasContainer canvas = canvasGo.AddComponent<CanvasContainer>();
        GameObject play = Go("GamePlayUI", canvasGo);
        GameObject common = Go("CommonUI", canvasGo);
        GameObject over = Go("GameOverUI", canvasGo);
        // The three canvases are listed as play, common, game over.
        canvas.canvasList = new List<GameObject> { play, common, over };
        canvas.pauseBT = Button("Pause", play, handler, "ClickPause", 400, 850);
        canvas.reloadBT = controller.refresh;
        // The reload control moves under GamePlayUI and keeps its world position.
        controller.refresh.transform.SetParent(play.transform, true);
        // The force-reload badge starts inactive inside the reload control.
        GameObject forceReload = Image("forceReload", controller.refresh, 40, 40, false);

        Button("Back", common, handler, "ClickBack", -400, 850);
        Button("Store", common, handler, "ClickStore", 250, 850);
        // IapButton always creates at the root, so NoAds is reparented here, keeping its world
        // position, and then found by name.
        IapButton("NoAds", "no_ads", handler, "ClickNoAds", 0, 850).transform.SetParent(common.transform, true);
        Child(common, "NoAds").AddComponent<StatusNoAds>();
        // ReleaseMagnifier starts inactive. A click first sends ReliseMagnifier to the handler and
        // then hides the button; Magnifier on the game-over canvas shows it again.
        GameObject release = Button("ReleaseMagnifier", common, handler, "ReliseMagnifier", 0, -850);
        release.GetComponent<Button>().onClick.AddListener(() => release.SetActive(false));
        release.SetActive(false);

        canvas.particles = SpriteObject("particles", over, 0, 600);
        Label("EarnedDiamonds", over, null, 0, 100).AddComponent<TextFinalDiamonds>();
        canvas.message = Label("GameOverMessage", over, null, 0, 400);
        GameOverMessage message = canvas.message.AddComponent<GameOverMessage>();
        // The game-over message is given the terms GameOver and NewBestScore.
        message.gameOver = "GameOver";
        message.newBest = "NewBestScore";
        Button("New Game", over, handler, "ClickNewGameFromGameOver", 0, -200, "NewGame");
        Button("Magnifier", over, handler, "ClickMagnifier", -300, -400).GetComponent<Button>().onClick.AddListener(() => release.SetActive(true));
        Button("GC", over, handler, "ClickGC", 0, -400);
        Button("LB", over, handler, "ClickLB", 150, -400);
        Button("InfoScore", over, handler, "ClickInfoScore", 300, 100);

        // The top row's best score and diamonds go, with the score label, to StatsHandler on
        // CanvasFixed.
        GameObject best = BestScore(-250, 700);
        GameObject diamonds = Diamonds(250, 700);
        StatsHandler stats = Go("CanvasFixed").AddComponent<StatsHandler>();
        stats.topScore = best;
        stats.diamonds = diamonds;
        stats.score = controller.score;
        // GameCanvas is given the force-reload badge.
        Go("GameCanvas").AddComponent<GameCanvas>().forceReload = forceReload;
        Go("CounterCompletedHexagons").AddComponent<CounterCompletedHexagons>();
    }

    static void TutorialUI(GameObject controllerGo)
    {
        GameObject go = Go("Tutorialhandler");
        Tutorialhandler handler = go.AddComponent<Tutorialhandler>();
        handler.gameController = controllerGo;
        handler.button = Button("TutorialButton", go, go, "ClickBT", 0, -700);
        // At scale zero the button lists as hidden and click refuses it; its clips appear and
        // disappear target scales one and zero.
        handler.button.transform.localScale = Vector3.zero;
        Animator appear = handler.button.AddComponent<Animator>();
        appear.AddClip("appear", 0.2f, null, Vector3.one);
        appear.AddClip("disappear", 0.2f, null, Vector3.zero);
        // The label gets the terms TutOk, TutNext and TutPlay and a reference back to the button.
        TextTutorialButton text = Label("TutorialButton text", handler.button, null, 0, 0).AddComponent<TextTutorialButton>();
        text.texts = new List<LocalizedString> { "TutOk", "TutNext", "TutPlay" };
        text.buttonContainer = handler.button;

        handler.message = Label("message", go, null, 0, 750);
        TypeWriter writer = handler.message.AddComponent<TypeWriter>();
        // The writer gets two message lists: eight terms Tutorial0_0 to Tutorial0_7 and four terms
        // Tutorial1_0 to Tutorial1_3.
        writer.steps = 2;
        writer.messagesTutorial0 = new List<LocalizedString>();
        for (int i = 0; i < 8; i++)
        {
            writer.messagesTutorial0.Add("Tutorial0_" + i);
        }
        writer.messagesTutorial1 = new List<LocalizedString>();
        for (int i = 0; i < 4; i++)
        {
            writer.messagesTutorial1.Add("Tutorial1_" + i);
        }
        handler.backButton = Button("backButton", go, go, "ClickBack", -400, 850);
        // The hand helper starts inactive with the tutorial piece as its child.
        handler.handHelper = SpriteObject("handHelper", go, 0, 0, false);
        handler.pieceTutorial = SpriteObject("pieceTutorial", handler.handHelper, 0, 0);
        handler.handHelper.AddComponent<HandDirectionHelperTutorial>().pieceObject = handler.pieceTutorial;
    }

    // ---------------------------------------------------------------- Prefabs
    static GameObject HexagonPrefab()
    {
        GameObject go = SpriteObject("Hexagon", null, 0, 0);
        // Tagged Hexagon, with a tappable circle of radius 55.
        go.tag = "Hexagon";
        Circle(go, 55);
        Hexagon hexagon = go.AddComponent<Hexagon>();
        hexagon.selector = SpriteObject("selector", go, 0, 0);
        hexagon.slotHighlight = SpriteObject("slotHighlight", go, 0, 0);
        hexagon.slectorExplode = SpriteObject("selector explode", go, 0, 0, false);
        HexaExplosionSelector explosion = hexagon.slectorExplode.AddComponent<HexaExplosionSelector>();
        explosion.hexagon = go;
        explosion.sr = Sprite("explode_selector");
        Animator animator = hexagon.slectorExplode.AddComponent<Animator>();
        // Four clips on the explode selector: two unnamed ones (0 and 0.5 seconds) with SetSprite
        // and StopFirstAnim, then fixed with Explode and finalize with FixedColor.
        animator.AddClip(null, 0f, "SetSprite");
        animator.AddClip(null, 0.5f, "StopFirstAnim");
        animator.AddClip("fixed", 0.5f, "Explode");
        animator.AddClip("finalize", 0.5f, "FixedColor");
        hexagon.PointCompleteHexagon = Point("point complete", go, "point");

        GameObject slicesGo = Go("Slices", go);
        SlicesController slices = slicesGo.AddComponent<SlicesController>();
        slices.hexagon = go;
        slices.slices = new List<GameObject>();
        slices.particlesContainer = new List<GameObject>();
        slices.particlesPlacedContainer = new List<GameObject>();
        slices.points = new List<GameObject>();
        // Six slices named 0 to 5 start inactive. The slices, particle, placed-particle and point
        // lists are filled at the same index, so entry i of each belongs together.
        for (int i = 0; i < 6; i++)
        {
            GameObject slice = SpriteObject(i.ToString(), slicesGo, 0, 0, false);
            Slice sliceScript = slice.AddComponent<Slice>();
            sliceScript.hexagon = go;
            sliceScript.sr = slice.GetComponent<SpriteRenderer>();
            slices.slices.Add(slice);
            GameObject particles = Go("particles" + i, slicesGo);
            particles.AddComponent<ParticleContainer>().particle = SpriteObject("particle", particles, 0, 0, false);
            slices.particlesContainer.Add(particles);
            GameObject placed = Go("particles placed" + i, slicesGo);
            placed.AddComponent<ParticlesPlacedContainer>().particle = SpriteObject("particle", placed, 0, 0, false);
            slices.particlesPlacedContainer.Add(placed);
            slices.points.Add(Point("point" + i, slicesGo, "pt"));
        }
        return go;
    }

    /// <summary>
    /// A holder whose handler references an inactive child point; the child carries a TextMesh and
    /// a 0.6-second clip with the event DeactivePoint.
    /// </summary>
    static GameObject Point(string name, GameObject parent, string pointName)
    {
        GameObject go = Go(name, parent);
        GameObject point = Go(pointName, go, 0, 0, false);
        point.AddComponent<TextMesh>();
        point.AddComponent<SinglePointAnimationDeactiveHandler>();
        point.AddComponent<Animator>().AddClip(null, 0.6f, "DeactivePoint");
        go.AddComponent<SinglePointAnimationHandler>().point = point;
        return go;
    }

    /// <summary>
    /// Piece, then Element with Animator and ElementController, then PieceObject with its sprite,
    /// collider and script, plus shadowContainer with an inactive shadow. GamePlayer relies on this
    /// shape: Drag finds PieceObject with GetComponentInChildren, and Line reads the animator from
    /// PieceObject's parent.
    /// </summary>
    static GameObject PiecePrefab()
    {
        GameObject go = Go("Piece");
        go.AddComponent<Piece>();
        GameObject element = Go("Element", go);
        element.AddComponent<Animator>();
        GameObject pieceObject = SpriteObject("PieceObject", element, 0, 0);
        Circle(pieceObject, 40);
        GameObject shadowContainer = Go("shadowContainer", element);
        PieceObject script = pieceObject.AddComponent<PieceObject>();
        script.sr = pieceObject.GetComponent<SpriteRenderer>();
        script.piece = go;
        script.shadowContainer = shadowContainer;
        script.shadow = SpriteObject("shadow", shadowContainer, 0, 0, false);
        ElementController controller = element.AddComponent<ElementController>();
        controller.pieceObject = pieceObject;
        // The default radius matches the PieceObject collider's radius of 40.
        controller.defaultRadius = 40;
        return go;
    }

    // ---------------------------------------------------------------- Shared pieces
    static void Camera()
    {
        GameObject go = Go("Main Camera", null, 0, 0);
        // The MainCamera tag is what lets Camera.main find this camera when Drag converts
        // positions.
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -100);
        Camera camera = go.AddComponent<Camera>();
        camera.orthographic = true;
        // Orthographic size is half the visible height, so the view is 667 world units tall.
        camera.orthographicSize = 333.5f;
        go.AddComponent<CameraSetting>();
    }

    static GameObject BestScore(float x, float y)
    {
        // The label's own Text goes to BestScoreHandler, with a cup icon 80 units to its left.
        GameObject go = Label("BestScore", null, null, x, y);
        go.AddComponent<BestScoreHandler>().tx = go.GetComponent<Text>();
        SpriteObject("cup", go, -80, 0).AddComponent<iconCupSwitcher>();
        return go;
    }

    static GameObject Diamonds(float x, float y)
    {
        GameObject go = Go("diamonds", null, x, y);
        // The diamonds counter is tappable through a circle of radius 60; its icon and animated
        // text are wired to DiamondsHandler.
        Circle(go, 60);
        DiamondsHandler diamonds = go.AddComponent<DiamondsHandler>();
        diamonds.ic = SpriteObject("diamond icon", go, -80, 0).GetComponent<SpriteRenderer>();
        GameObject text = Label("diamonds text", go, null, 0, 0);
        text.AddComponent<Animator>();
        diamonds.tx = text.GetComponent<Text>();
        return go;
    }

    static void StatusIcon(string name, GameObject button)
    {
        GameObject icon = SpriteObject(name, button, 0, 0);
        // The icon carries an inactive off sprite, which StatusSound is given.
        icon.AddComponent<StatusSound>().off = SpriteObject("off", icon, 0, 0, false);
    }

    // A dialog of AllDialogs or DialogsLevel: its animator turns the buttons on once it has appeared and
    // calls DeactiveDialog when it has disappeared.
    static GameObject Dialog(string name, GameObject parent, string title, params GameObject[] buttons)
    {
        // The dialog itself starts inactive.
        GameObject go = Image(name, parent, 0, 0, false);
        if (title != null)
        {
            // The title shows the given term 300 units up, with notTochange set.
            Label(name + " title", go, title, 0, 300).AddComponent<ColorText>().notTochange = true;
        }
        DialogDeactive deactive = go.AddComponent<DialogDeactive>();
        deactive.buttons = new List<Button>();
        foreach (GameObject button in buttons)
        {
            // Parenting with worldPositionStays false keeps the local position, so each button's x
            // and y become offsets inside the dialog.
            button.transform.SetParent(go.transform, false);
            deactive.buttons.Add(button.GetComponent<Button>());
        }
        Animator animator = go.AddComponent<Animator>();
        animator.AddClip(null, 0.3f, "ActiveButtons");
        animator.AddClip("disappear", 0.3f, "DeactiveDialog");
        return go;
    }

    // A UI button wired as the scene's onClick is: to the handler's method by SendMessage.
    static GameObject Button(string name, GameObject parent, GameObject target, string method, float x, float y, string term = null)
    {
        GameObject go = Image(name, parent, x, y);
        // The listener captures target and method, and SendMessage runs only when the button is
        // clicked.
        go.AddComponent<Button>().onClick.AddListener(() => target.SendMessage(method));
        go.AddComponent<ClickSound>();
        // With a term, a localized label named after the button with " text" added is put on it.
        if (term != null)
        {
            Label(name + " text", go, term, 0, 0).AddComponent<ColorText>();
        }
        return go;
    }

    static GameObject IapButton(string name, string productId, GameObject handler, string method, float x, float y)
    {
        // There is no parent parameter, so callers reparent the button where needed.
        GameObject go = Image(name, null, x, y);
        IAPButton iap = go.AddComponent<IAPButton>();
        iap.productId = productId;
        iap.handler = handler;
        iap.onPurchaseComplete = method;
        // Clicking calls IAPButton.Purchase, which has the product id and the method name to
        // report completion to.
        go.AddComponent<Button>().onClick.AddListener(iap.Purchase);
        go.AddComponent<ClickSound>();
        return go;
    }

    // A Text; with a term it shows that localized term (TextLocalized) in the Russian font when needed.
    static GameObject Label(string name, GameObject parent, string term, float x, float y, bool active = true)
    {
        GameObject go = Go(name, parent, x, y, active);
        go.AddComponent<Text>();
        // The Russian font adapter is added to every label, with or without a term.
        go.AddComponent<RussianTextAdapter>();
        if (term != null)
        {
            go.AddComponent<TextLocalized>().stringLocalized = term;
        }
        return go;
    }

    static GameObject Image(string name, GameObject parent, float x, float y, bool active = true)
    {
        GameObject go = Go(name, parent, x, y, active);
        // The sprite is the cached one named after the object, so same-named images share it.
        go.AddComponent<Image>().sprite = Sprite(name);
        return go;
    }

    static GameObject SpriteObject(string name, GameObject parent, float x, float y, bool active = true)
    {
        GameObject go = Go(name, parent, x, y, active);
        go.AddComponent<SpriteRenderer>().sprite = Sprite(name);
        return go;
    }

    static CircleCollider2D Circle(GameObject go, float radius)
    {
        CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        return circle;
    }

    static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Parenting happens before the position is set, so x and y are relative to the parent,
            // or world coordinates at the root.
            go.transform.SetParent(parent.transform, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        // Active is set after parenting; false makes the object start inactive.
        go.SetActive(active);
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        // Only direct children are searched; the first match is returned, or null.
        foreach (Transform child in parent.transform)
        {
            if (child.gameObject.name == name)
            {
                return child.gameObject;
            }
        }
        return null;
    }

    static Sprite Sprite(string name)
    {
        // Gets or creates the sprite for a name, so each name maps to one Sprite until Register
        // clears the cache.
        if (!sprites.ContainsKey(name))
        {
            sprites[name] = new Sprite(name);
        }
        return sprites[name];
    }

    static Color Hex(string rgb)
    {
        // Parses six hex digits as red, green and blue bytes: "FF8000" gives r = 1, g = 128/255 ≈
        // 0.502, b = 0, with alpha left at one by the three-argument Color constructor.
        int value = System.Convert.ToInt32(rgb, 16);
        return new Color((value >> 16 & 255) / 255f, (value >> 8 & 255) / 255f, (value & 255) / 255f);
    }
}
