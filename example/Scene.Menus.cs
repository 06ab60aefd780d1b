/*
 * Builds the menu-side prefabs and stores each one in a SceneManager prefab field, so none of them
 * is in the scene until a script instantiates it. Each screen is a prefab root carrying its
 * script, with a "Panel" child for most buttons, and labels, sprites and buttons added through the
 * shared helpers in Scene.cs. The screen script's fields are filled with the children just made.
 * Its CollisionItems arrays list only some of the tappable objects. Labels left empty or given no
 * localization key show nothing in Shell.Screen until the game fills them.
 */
using UnityEngine;

// The splash screens, the main menu and the screens it opens (options, objectives, stats), the rate
// prompt and the Twitter / Facebook screens.
public static partial class Scene
{
    /// <summary>
    /// Scene.Load calls this before Run, Store and Services, between EngineHost.BeginLoad and
    /// EndLoad, and it fills ten prefab fields.
    /// </summary>
    static void Menus(SceneManager manager)
    {
        manager.SplashScreenPrefab = Splash<SplashScreen>("SplashScreen");
        manager.SplashScreen2Prefab = Splash<SplashScreen2>("SplashScreen2");
        manager.MainMenuPrefab = MainMenu();
        manager.OptionsPrefab = Options();
        manager.ObjectivesPrefab = Objectives();
        manager.StatsPrefab = Stats();
        manager.RateAppPopUpPrefab = RatePopUp();
        manager.TwitterAuthorizePrefab = TwitterAuthorize();
        manager.TwitterTweetPrefab = TwitterTweet();
        manager.FacebookPostPrefab = FacebookPost();
    }

    // A screen's root and the panel under it that holds its buttons, two levels under the root.
    static GameObject ScreenRoot<T>(string name, out T screen) where T : Component
    {
        GameObject root = Prefab(name);
        screen = root.AddComponent<T>();
        // The panel must be the first child made under the root, because Panel reads child 0; a
        // Child added to the root before this line would be returned in its place.
        Child(root, "Panel");
        return root;
    }
    static GameObject Panel(GameObject root) { return root.transform.GetChild(0).gameObject; }

    static GameObject Splash<T>(string name) where T : Component
    {
        GameObject root = Prefab(name);
        T splash = root.AddComponent<T>();
        // Clip reads the trailing arguments in pairs, so this gives four events on a 3.5 second
        // clip that does not loop: IntroColorChange at 0, OutroColorChange at 2, ShowMainMenu at 3
        // and Hide at 3.5, the clip's last instant.
        Animated(root, Clip("SplashIntro", 3.5f, false, 0f, "IntroColorChange", 2f, "OutroColorChange", 3f, "ShowMainMenu", 3.5f, "Hide"));
        // Set works by field name, so one generic method serves both splash scripts; the logo
        // sprite is "logo_SplashScreen" or "logo_SplashScreen2".
        Set(splash, "Background", Sprite(root, "Background", "gui_Black").gameObject);
        Set(splash, "Logo", Sprite(root, "Logo", "logo_" + name).gameObject);
        return root;
    }

    static GameObject MainMenu()
    {
        MainMenu menu;
        GameObject root = ScreenRoot("MainMenu", out menu);
        // Play and Reset go on the panel, while Store, Options, Objectives, Stats and Leaderboards
        // sit in OptionsBar/Buttons, two levels below the root.
        menu.PlayButton = Button<MainMenuBtnPlay>(Panel(root), "MainMenuBtnPlay", "Play");
        menu.PlayButtonBack = Sprite(Panel(root), "PlayButtonBack", "btn_play_back").gameObject;
        menu.OptionsBar = Child(root, "OptionsBar");
        GameObject bar = Child(menu.OptionsBar, "Buttons");
        menu.StoreButton = Button<MainMenuBtnStore>(bar, "MainMenuBtnStore", "Store");
        menu.OptionsButton = Button<MainMenuBtnOption>(bar, "MainMenuBtnOption", "Options");
        menu.ObjectiveButton = Button<MainMenuBtnObjectives>(bar, "MainMenuBtnObjectives", "Objectives");
        menu.StatsButton = Button<MainMenuBtnStats>(bar, "MainMenuBtnStats", "Stats");
        // The social button gets no field, but its collider still lets it take a tap.
        Button<MainMenuBtnSocial>(bar, "MainMenuBtnSocial", "Leaderboards");
        menu.ResetButton = Button<MainMenuBtnRESET>(Panel(root), "MainMenuBtnRESET", "Reset");
        menu.ResolutionLabel = Label(root, "ResolutionLabel", "").gameObject;
        // Six objects are listed, and the social button and the two immediate-mode buttons are not
        // among them.
        menu.CollisionItems = new[] { menu.PlayButton, menu.StoreButton, menu.OptionsButton, menu.ObjectiveButton, menu.StatsButton, menu.ResetButton };
        // Both immediate-mode buttons are 80 by 80 at x 20, so y 20 and y 120 stack them with a 20
        // unit gap.
        GuiButton<MainMenuBtnErrands>(root, "MainMenuBtnErrands", "Errands", 20);
        GuiButton<MainMenuBtnNews>(root, "MainMenuBtnNews", "News", 120).AddComponent<DeviceSpecific>();
        // The title takes its font from the "FontMain" tag and the logo takes its atlas from
        // "AtlasMain", each flagged through hasFont or hasAtlas.
        LocalizeAtlasNFont title = Label(root, "Title", "Ninja Run").gameObject.AddComponent<LocalizeAtlasNFont>();
        title.hasFont = true;
        title.FontTag = "FontMain";
        LocalizeAtlasNFont logo = Sprite(root, "Logo", "logo_game").gameObject.AddComponent<LocalizeAtlasNFont>();
        logo.hasAtlas = true;
        logo.AtlasTag = "AtlasMain";
        return root;
    }

    // An immediate-mode button with its icon and the circle that turns around it.
    static GameObject GuiButton<T>(GameObject parent, string name, string text, float y) where T : guiWidget
    {
        // Unlike Button, this adds no BoxCollider or NGUI label; the text lives on the guiWidget
        // itself.
        T button = Child(parent, name).AddComponent<T>();
        button.Text = text;
        button.posX = 20; button.posY = y; button.sizeX = 80; button.sizeY = 80;
        button.Enabled = button.Visible = true;
        button.MainColor = button.ContentColor = button.BackgroundColor = Color.white;
        // The icon and circle are siblings of the button under the same parent, not its children.
        GameObject icon = Child(parent, name + "Icon"), circle = Child(parent, name + "Circle");
        icon.AddComponent<guiSprite>().Visible = true;
        circle.AddComponent<guiSprite>().Visible = true;
        // Set uses Type.GetField with a name only, which finds public fields, so T must declare
        // public fields "icon" and "circle" or this call throws.
        Set(button, "icon", icon);
        Set(button, "circle", circle);
        return button.gameObject;
    }

    static GameObject Options()
    {
        Options options;
        GameObject root = ScreenRoot("Options", out options);
        GameObject panel = Panel(root);
        GameObject back = Button<OptionsBtnBack>(panel, "OptionsBtnBack", "Back");
        // Each check box and slider is a Button that has a collider, the answering script and a
        // "Label" child, with the NGUI control added afterwards.
        options.TutorialCheckBox = Control<UICheckbox, OptionsTutorialCheck>(panel, "TutorialCheckBox", "Tutorial");
        options.ComboCheckBox = Control<UICheckbox, OptionsComboCheck>(panel, "ComboCheckBox", "Combo indicators");
        options.MusicBar = Control<UISlider, OptionsMusicSlider>(panel, "MusicBar", "Music");
        options.FXBar = Control<UISlider, OptionsFXSlider>(panel, "FXBar", "Effects");
        // The tilt slider has no field of its own and is reachable only through CollisionItems.
        GameObject tilt = Control<UISlider, OptionsTiltSlider>(panel, "TiltBar", "Tilt sensitivity");
        options.Restore = Button<OptionsBtnRestore>(panel, "OptionsBtnRestore", "Restore purchases");
        options.Black = Sprite(root, "Black", "gui_Black").gameObject;
        options.RestoreLabelObject = Label(root, "RestoreLabel", "").gameObject;
        // Six objects are listed; the Restore button is not one of them.
        options.CollisionItems = new[] { back, options.TutorialCheckBox, options.ComboCheckBox, options.MusicBar, options.FXBar, tilt };
        return root;
    }

    // A check box or slider: the NGUI control and the game's script that answers it, tapped through its collider.
    static GameObject Control<TControl, TScript>(GameObject parent, string name, string text) where TControl : Component where TScript : Component
    {
        GameObject go = Button<TScript>(parent, name, text);
        go.AddComponent<TControl>();
        return go;
    }

    static GameObject Objectives()
    {
        Objectives objectives;
        GameObject root = ScreenRoot("Objectives", out objectives);
        objectives.BackButton = Button<ObjectivesBtnBack>(Panel(root), "ObjectivesBtnBack", "Back");
        objectives.ObjectivePanel = Child(root, "ObjectivePanel");
        // The grid sits under ObjectivePanel, so it is two levels below the root.
        objectives.ScrollWindowGrid = Child(objectives.ObjectivePanel, "Grid");
        objectives.ScrollWindowGrid.AddComponent<UIGrid>();
        objectives.TopBreaker = Sprite(root, "TopBreaker", "breaker").gameObject;
        objectives.BottomBreaker = Sprite(root, "BottomBreaker", "breaker").gameObject;

        // The row is a prefab of its own, not a child of the screen, and gets a BoxCollider on its
        // root.
        GameObject item = Prefab("ObjectiveListItem");
        item.AddComponent<BoxCollider>();
        ObjectiveListItem row = item.AddComponent<ObjectiveListItem>();
        // Title and Description get no key, so they stay empty until the game sets a key.
        row.Title = Localized(item, "Title");
        row.Description = Localized(item, "Description");
        row.Image = Sprite(item, "Image", "objective_done").gameObject;
        objectives.ObjectiveListItem = item;
        return root;
    }

    // A label whose text comes from the language file by its key (the scene's, or the one the game sets).
    internal static GameObject Localized(GameObject parent, string name, string key = null)
    {
        // The text starts empty, and Shell.Screen skips empty labels, so the label shows only once
        // it has text.
        GameObject go = Label(parent, name, "").gameObject;
        go.AddComponent<UILocalize>().key = key;
        return go;
    }

    static GameObject Stats()
    {
        global::Stats stats;
        GameObject root = ScreenRoot("Stats", out stats);
        Button<StatsBtnBack>(Panel(root), "StatsBtnBack", "Back");
        root.AddComponent<UIScaling>();
        // The FPS script writes into a label made on the stats screen.
        root.AddComponent<FPS>().TextObject = Label(root, "FPS", "").gameObject;
        // Every public field whose name ends in "Label" gets a child named without that word, so a
        // field XLabel gets the child X; Replace removes every "Label" in the name, not only the
        // last.
        foreach (System.Reflection.FieldInfo field in typeof(global::Stats).GetFields())
            if (field.Name.EndsWith("Label")) field.SetValue(stats, Label(root, field.Name.Replace("Label", ""), "").gameObject);
        return root;
    }

    static GameObject RatePopUp()
    {
        RatePopUp popUp;
        GameObject root = ScreenRoot("RatePopUp", out popUp);
        // The message sits on the root, not the panel, and no script field points to it.
        Label(root, "Message", "Enjoying the game? Please rate it!");
        Button<RateThisApp>(Panel(root), "RateThisApp", "Rate now");
        Button<RateThisLater>(Panel(root), "RateThisLater", "Later");
        Button<RateThisNever>(Panel(root), "RateThisNever", "Never");
        return root;
    }

    static GameObject TwitterAuthorize()
    {
        TwitterAuthorize screen;
        GameObject root = ScreenRoot("TwitterAuthorize", out screen);
        Button<TwitterAuthorizeBtnGetPin>(Panel(root), "TwitterAuthorizeBtnGetPin", "Get PIN");
        Button<TwitterAuthorizeBtnAuthorize>(Panel(root), "TwitterAuthorizeBtnAuthorize", "Authorize");
        Button<TwitterAuthorizeBtnBack>(Panel(root), "TwitterAuthorizeBtnBack", "Back");
        return root;
    }

    static GameObject TwitterTweet()
    {
        TwitterTweet screen;
        GameObject root = ScreenRoot("TwitterTweet", out screen);
        // The tweet text gets no key, so it stays empty until the script sets one; FacebookPost's
        // message below works the same way.
        screen.Tweet = Localized(root, "Tweet");
        Button<TwitterTweetBtnPost>(Panel(root), "TwitterTweetBtnPost", "Tweet");
        Button<TwitterTweetBtnBack>(Panel(root), "TwitterTweetBtnBack", "Back");
        return root;
    }

    static GameObject FacebookPost()
    {
        FacebookPost screen;
        GameObject root = ScreenRoot("FacebookPost", out screen);
        screen.Message = Localized(root, "Message");
        Button<FacebookPostBtnPost>(Panel(root), "FacebookPostBtnPost", "Post");
        Button<FacebookPostBtnBack>(Panel(root), "FacebookPostBtnBack", "Back");
        return root;
    }
}
