using UnityEngine;

// The scene's service objects: audio, language, objectives, social, analytics and ads.
public static partial class Scene
{
    static void Services()
    {
        GameObject audio = new GameObject("AudioManager");
        audio.AddComponent<AudioManager>();
        Blank(Child(audio, "MusicPlayer").AddComponent<MusicPlayer>());
        Blank(Child(audio, "EffectPlayer").AddComponent<EffectPlayer>());

        Language();
        Objectives(Tagged("ObjectiveManager", "ObjectiveManager"));

        Tagged("SocialInterface", "SocialInterface").AddComponent<SocialInterface>();
        Tagged("TwitterInterface", "TwitterInterface").AddComponent<TwitterInterface>();
        Tagged("FacebookInterface", "FacebookInterface").AddComponent<FacebookInterface>();

        GameObject flurry = Tagged("Flurry", "Flurry");
        FlurryInit init = flurry.AddComponent<FlurryInit>();
        init.androidIDChina = "FLURRY_ANDROID_CHINA";
        init.sceneManager = GameObject.FindWithTag("SceneManager");
        FlurryStartAdLoad ads = flurry.AddComponent<FlurryStartAdLoad>();
        ads.fullScreenAdSpaces = new[] { "EndScreenFullScreen" };
        ads.topBannerAdSpaces = new string[0];
        ads.bottomBannerAdSpaces = new[] { "MenuBanner" };

        Tagged("AdWhirl", "AdWhirl").AddComponent<AdWhirl>();
    }

    // Blank placeholder clips for every sound the player has.
    static void Blank(MonoBehaviour player)
    {
        foreach (System.Reflection.FieldInfo field in player.GetType().GetFields())
            if (field.FieldType == typeof(AudioClip)) field.SetValue(player, new AudioClip { name = field.Name });
    }

    // The language: the text object, and the fonts and atlases whose replacements the language picks.
    static void Language()
    {
        GameObject font = Tagged("FontMain", "FontMain");
        font.AddComponent<UIFont>();
        FontReferenceManager fonts = font.AddComponent<FontReferenceManager>();
        fonts.English = Prefab("Font_English").AddComponent<UIFont>();
        fonts.Chinese = Prefab("Font_Chinese").AddComponent<UIFont>();

        GameObject atlas = Tagged("AtlasMain", "AtlasMain");
        atlas.AddComponent<UIAtlas>();
        AtlasReferenceManager atlases = atlas.AddComponent<AtlasReferenceManager>();
        atlases.English = Prefab("Atlas_English").AddComponent<UIAtlas>();
        atlases.Chinese = Prefab("Atlas_Chinese").AddComponent<UIAtlas>();

        GameObject manager = Tagged("LocalizationManager", "LocalizationManager");
        LocalizationManager localization = manager.AddComponent<LocalizationManager>();
        localization.TextObject = Child(manager, "Localization");
        localization.TextObject.AddComponent<Localization>();

        localization.Fonts = new[] { font };
        localization.Atlases = new[] { atlas };
    }

    // The objectives, each with its names and target.
    static void Objectives(GameObject manager)
    {
        manager.AddComponent<UnlockableManager>();
        Objective(manager.AddComponent<RunCoinObjective>(), "Coins500", "Collect 500 coins in a run").coins = 500;
        Objective(manager.AddComponent<RunDistanceObjective>(), "Distance1000", "Run 1000 m").distance = 1000;
        Objective(manager.AddComponent<RunScoreObjective>(), "Score10000", "Score 10000 in a run").score = 10000;
        Objective(manager.AddComponent<RunDistanceNoPupObjective>(), "NoPowerUp500", "Run 500 m without a power-up").distance = 500;
        Objective(manager.AddComponent<CharacterUnlockObjective>(), "TwoCharacters", "Unlock two characters").numChars = 2;
        manager.AddComponent<Objective2Boosts>();
        manager.AddComponent<Objective2Magnets>();
        manager.AddComponent<Objective2Invincibilities>();
        manager.AddComponent<Objective2SlowTimes>();
        manager.AddComponent<Objective2BigCoins>();
        manager.AddComponent<Objective2ComboBoosts>();
        manager.AddComponent<Objective2PuzzlePieces>();
        manager.AddComponent<ObjectiveBoostFullUpgrade>();
        manager.AddComponent<ObjectiveMagnetFullUpgrade>();
        manager.AddComponent<ObjectiveInvincibilityFullUpgrade>();
        manager.AddComponent<ObjectiveSlowTimeFullUpgrade>();
        manager.AddComponent<ObjectiveHugeCoinFullUpgrade>();
        manager.AddComponent<ObjectiveComboBoostFullUpgrade>();
        manager.AddComponent<ObjectivePuzzlePieceFullUpgrade>();
        foreach (Unlockable objective in manager.GetComponents<Unlockable>()) objective.gameCircleId = "achievement." + objective.saveName;
    }

    static T Objective<T>(T objective, string name, string description) where T : Unlockable
    {
        objective.unlockName = name;
        objective.saveName = "Obj" + name;
        objective.description = description;
        return objective;
    }
}
