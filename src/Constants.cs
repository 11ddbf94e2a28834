/// <summary>
/// Holds shared string keys, resource and bundle paths, format templates, timing values and
/// environment-specific key names used across the game. Most members are compile-time constants.
/// Three static methods pick a key name from the current GeneralSettings environment through
/// ResourceManager: staging keys get an s_ prefix, production keys a p_ prefix, and any other
/// environment gets the unprefixed name.
/// </summary>
public static class Constants
{
    public const string BASE_UI = "base_ui";
    public const string CALENDAR = "calendar";

    /// <summary>
    /// These are bare folder names with no trailing slash, so joining a file name to one needs a
    /// separator.
    /// </summary>
    public const string PATH_TO_ACTIONS = "Actions";

    public const string PATH_TO_DIALOGUE_GAME_OBJECTS = "DialogueGO";
    public const string PATH_TO_DIALOGUE_SPRITES = "DialogueSprites";
    public const string PATH_TO_DIALOGUE_PREFABS = "DialoguePrefabs";

    public const string PATH_TO_FUE_PREFABS = "FUEPrefabs";

    public const string PATH_TO_MAIL_ICONS = "MailIcons";
    public const string PATH_TO_MAIL_WINDOWS = "MailWindows";
    public const string PATH_TO_MAIL_SPRITES = "MailSprites";

    public const string PATH_TO_UI_REWARD_PREFABS = "RewardPrefabs"; 

    public const string PATH_TO_CUSTOMIZATION_SPRITES = "Customization";

    /// <summary>
    /// A nested folder, written with a forward slash separator.
    /// </summary>
    public const string PATH_TO_QUEST_ICONS = "UI/QuestIcons";

    public const string PATH_TO_STORY_PHOTOS = "StoryPhotos";
    public const string PATH_TO_JOURNAL_FRIENDS = "JournalFriends";

    public const string PATH_TO_PHOTOS = "Photos";

    public const string PATH_TO_TEXT_STYLES = "TextStyles";
    public const string PATH_TO_UI_AUDIO_CLIPS = "Audio/UI";
    /// <summary>
    /// Unlike its neighbours, this one ends with a slash, so a name can be appended directly;
    /// adding another slash would double it.
    /// </summary>
    public const string PATH_TO_UI_BOOSTERS = "Boosters/";
    public const string PATH_TO_CHARACTER_FOLDER = "Characters";
    public const string PATH_TO_NAVIGATIONPATH = "Waypoints";

    public const string PATH_TO_SCRIPTABLE_NAVIGATIONPATH = "ScriptableWaypoints";
    public const string PATH_TO_WARDROPE_SKINS = "CharacterSkins";
    public const string PATH_TO_LANGUAGE_ICONS = "LanguageIcons";
    public const string PATH_TO_PETS_IMAGE = "Pets";
    public const string PATH_TO_MY_SHOP_IMAGE = "MyShop";
    public const string PATH_TO_MY_GARDEN_IMAGE = "MyGarden";
    public const string PATH_TO_ROULETTE_IMAGES = "Roulette";
    public const string PATH_TO_ANIMALS_SETTINGS = "AnimalsDataBase";
    public const string PATH_TO_COLLECTION_SETTINGS = "UIShopData";
    public const string PATH_TO_TEAM_COLLECTION_SETTINGS = "UITeamShopData";
    public const string PATH_TO_PASSERS_SETTINGS = "PassersDataBase";
    public const string PATH_TO_ICONS = "UI/Icons";
    public const string PATH_TO_SPECIAL_EVENTS = "SpecialEvents";
    public const string PATH_TO_M3CREATOR = "M3Creator";

    public const string PATH_TO_STREAMING_ASSETS_BUNDLES = "Bundles";

    /// <summary>
    /// Also ends with a slash, like PATH_TO_UI_BOOSTERS.
    /// </summary>
    public const string PATH_TO_BANK_ASSETS = "UI/BankSprites/";
    public const string PATH_TO_PROGRESS_FIXES = "ProgressFixes";
    public const string PATH_TO_FONT_TEXTURE_LOADER_ASSET = "FontTextureLoader";

    /// <summary>
    /// These are project paths rooted at Assets/; of these four, only the first ends with a slash.
    /// </summary>
    public const string PATH_TO_LOCATION_BUNDLES = "Assets/Prefabs/Locations/";
    public const string PATH_TO_RESOURCES_BUNDLES = "Assets/Prefabs/ResBundles";
    public const string PATH_TO_SETTINGS_BUNDLES = "Assets/SettingsBundles";
    public const string PATH_TO_MATCH3_MODULE = "Assets/Match3Module";

    /// <summary>
    /// Ends with a slash, like PATH_TO_LOCATION_BUNDLES, so a folder name can follow directly.
    /// </summary>
    public const string PATH_TO_LOCATION_CHARACTERS_BUNDLES = "Assets/Prefabs/CharacterBundles/LocationCharacters/";


    /// <summary>
    /// Extensions carry no leading dot, so one must be added when building a file name, e.g. name +
    /// "." + FILE_EXTENSION_PNG.
    /// </summary>
    public const string FILE_EXTENSION_PNG = "png";
    public const string FILE_EXTENSION_PREFAB = "prefab";
    public const string FILE_EXTENSION_XML = "xml";
    public const string FILE_EXTENSION_ASSET = "asset";
    public const string FILE_EXTENSION_JSON = "json";

    /// <summary>
    /// Asset bundle names, all in lower case, most using underscores as separators.
    /// </summary>
    public const string COMMON_RESOURCES_BUNDLE_NAME = "commonresources";
    public const string COMMON_SETTINGS_BUNDLE_NAME = "settings";
    public const string COMMON_UI_BUNDLE_NAME = "uibundle";
    public const string COMMON_EVENTS_NAME = "events_ui";
    public const string EVENT_ICE_CREAM = "event_ice_cream_ui";
    public const string EVENT_PIE = "event_pie_ui";
    public const string EVENT_SCOOTER = "event_scooter_ui";
    public const string EVENT_ONE_REEL = "event_one_reel_ui";
    public const string COMMON_GOLDEN_ORS_NAME = "event_goldenors";
    public const string COMMON_REFERRALS_BUNDLE_NAME = "referrals_bundle";
    public const string COMMON_DIGGER_NAME = "event_digger";
    public const string COMMON_M3CREATOR_BUNDLE_NAME = "m3creator";
    public const string COMMON_AUDIO_BUNLDE_NAME = "audioresources";
    public const string COMMON_MATCH3_AUDIO_BUNLDE_NAME = "match3_sounds";
    public const string COMMON_FONTS_BUNDLE_NAME = "fonts";
    public const string COMMON_LOCATION_BUNDLE_NAME = "location_all";
    public const string COMMON_LOCATION_PLANTATION_BUNDLE_NAME = "location_plantation";
    public const string COMMON_TOURNAMENTS_BUNDLE_NAME = "tournaments";
    public const string DIALOGUES_BUNDLE_NAME = "dialogues";
    public const string COMMON_LOCATION_WITHOUT_TUTOR = "location_2_3_4_5_6_7";
    public const string COMMON_MATCH3_LEVELS_BUNDLE_NAME = "match3_levels";
    public const string COMMON_LOCALIZATION_BUNDLE_NAME = "localization";
    public const string COMMON_SETTINGS_AB_BUNDLE_NAME = "settings_ab";
       
    public const string PATH_TO_ASSETS_BUNDLES_FOLDER = "AssetBundles";
    
    public const string FILE_PATH_MAILS = "mails";
    /// <summary>
    /// A path with a subfolder, written with a forward slash.
    /// </summary>
    public const string FILE_MATCH3_LEVELS = "Levels/Match3Levels";

    /// <summary>
    /// A string.Format template; formatting it with LOCALIZATION_SHEET_COMMON gives
    /// Assets/Localization/Resources/Common.xml.
    /// </summary>
    public const string PATH_TO_LOCALIZATION_XML = "Assets/Localization/Resources/{0}.xml";

    /// <summary>
    /// Any of these sheet names can fill the {0} in PATH_TO_LOCALIZATION_XML to form a file path.
    /// </summary>
    public const string LOCALIZATION_SHEET_COMMON = "Common";
    public const string LOCALIZATION_SHEET_QUESTS = "Quests";
    public const string LOCALIZATION_SHEET_DIALOGUES = "Dialogues";
    public const string LOCALIZATION_SHEET_MAILS = "Mails";
    public const string LOCALIZATION_SHEET_JOURNAL = "Journal";
    public const string LOCALIZATION_SHEET_NOTIFICATIONS = "Notifications";
    public const string LOCALIZATION_SHEET_PHRASES = "Phrases";
    public const string LOCALIZATION_SHEET_BUILDINGS = "Buildings";
    public const string LOCALIZATION_SHEET_MATCH3 = "Match3";
    public const string LOCALIZATION_SHEET_FACEBOOK = "Facebook";
    public const string LOCALIZATION_SHEET_FUE = "FUE";
    public const string LOCALIZATION_SHEET_SPECIAL_OFFERS = "SpecialOffers";
    public const string LOCALIZATION_SHEET_PREDEFINED = "Predefined";
    public const string LOCALIZATION_SHEET_TOURNAMENTS = "Tournaments";
    public const string LOCALIZATION_SHEET_COLLECTIONS = "Collections";
    public const string LOCALIZATION_SHEET_EVENTS = "Events";
    /// <summary>
    /// The service keys use snake_case, unlike the sheet names above.
    /// </summary>
    public const string LOCALIZATION_SERVICE_KEY_PLURAL_FORMS = "plural_forms"; 
    public const string LOCALIZATION_SERVICE_KEY_INPUT_FILTER = "input_filter";
    public const string LATIN_INPUT_FILTER = "latin";
    
    public const string BUILDINGS_ROOT_GAMEOBJECT_NAME = "Locations";

    public const int CELL_SIZE_HISTORICAL_PHOTO = 128;

    public const float BUILDING_START_PRESS_DURATION = 0.2f;
    public const float BUILDING_END_PRESS_DURATION = 0.95f;

    /// <summary>
    /// Folded at compile time to 3600. AdsHistoryItem uses SEC_IN_MINUTE to turn minutes into
    /// seconds, e.g. 10 minutes become 600.
    /// </summary>
    public const int SEC_IN_HOUR = 60 * 60;
    public const int SEC_IN_MINUTE = 60;
    /// <summary>
    /// Declared static readonly, not const, because C# allows const only for built-in types and
    /// strings; the value is white with zero alpha.
    /// </summary>
    public static readonly UnityEngine.Color TRANSPARENT_COLOR = new UnityEngine.Color(1f, 1f, 1f, 0f);
    public const string PLAYER_PREFS_MUTE_MUSIC = "PlayerPrefs.MuteMusic";
    public const string PLAYER_PREFS_MUTE_SOUND = "PlayerPrefs.MuteSound";
    public const string PLAYER_PREFS_LAST_SAVE_DATE = "last_save_date";

    public const string USER_INPUT_NAME = "name";
    public const string USER_DEFAULT_NAME_KEY = "PlayerNameDefault";

    public const string LINK_RATE_US_GOOGLE_PLAY = "https://play.google.com/store/apps/details?id=com.example.game";
    public const string LINK_RATE_US_APP_STORE = "https://itunes.apple.com/us/app/example-game/id0000000000";
    public const string LINK_FACEBOOK = "https://www.facebook.com/example-game-page/";
    public const string FACEBOOK_GROUP_ID = "<FACEBOOK_GROUP_ID>";
    public const string LINK_YOUTUBE = "https://www.youtube.com/channel/<YOUTUBE_CHANNEL_ID>/";
    public const string LINK_INSTAGRAM = "https://www.instagram.com/example_game/";
    public const string LINK_TWITTER = "https://twitter.com/examplegame";
    public const string LINK_PRIVACY_POLICY = "https://www.studio.example/privacypolicy";
    public const string LINK_TERMS_OF_CONDITIONS = "https://www.studio.example/terms";
    public const string FACEBOOK_APP_LINKS_URL = "https://fb.me/<FACEBOOK_APP_LINK_ID>";
    public const string LINK_SUBSCRIPTION_USE_RULES = "https://www.studio.example/terms";

    public const string MAIL_ISSUE_REPORT = "support@studio.example";

    public const string UI_AUDIO_CLIP_NAME_TASK = "ui_task";
    public const string UI_AUDIO_CLIP_NAME_GET_TASK = "ui_task_get";

    /// <summary>
    /// Analytics name templates. The ones with {0} need string.Format, e.g. ANALYTICS_ITEM_POWER_UP
    /// with x gives Booster.x, while LivesRefill and the other entries without a placeholder are
    /// used as they are.
    /// </summary>
    public const string ANALYTICS_ITEM_POWER_UP = "Booster.{0}";
    public const string ANALYTICS_ITEM_LIVES_REFILL = "LivesRefill";
    public const string ANALYTICS_ITEM_TURNS_REFILL = "TurnsRefill.{0}";
    public const string ANALYTICS_ITEM_LIGHTNING = "Lightning";
    public const string ANALYTICS_ITEM_RETURN_LIZARD = "ReturnLizard";
    public const string ANALYTICS_ITEM_SPECIAL_OFFER = "SpecialOffer.{0}";

    public const string QUEST_CHAPTER_TRAINING = "training";

    public const string FB_REQUEST_DATA_INVITE = "inv";

    public const string PP = "<PP_KEY_PLACEHOLDER>";
    public const string PP2 = "<PP2_KEY_PLACEHOLDER>";

    /// <summary>
    /// Reads the environment on each call. Staging gets the s_ prefix, Production gets p_, and any
    /// other value gets the bare key, so the three never share a key.
    /// </summary>
    public static string GetKeyGameId()
    {
        switch (ResourceManager.GetGeneralSettings().environment)
        {
            case GeneralSettings.Environment.Staging:
                return "s_game_id";
            case GeneralSettings.Environment.Production:
                return "p_game_id";
            default:
                return "game_id";
        }
    }

    /// <summary>
    /// Uses the same environment mapping and prefixes as GetKeyGameId.
    /// </summary>
    public static string GetKeyGameToken()
    {
        switch (ResourceManager.GetGeneralSettings().environment)
        {
            case GeneralSettings.Environment.Staging:
                return "s_game_token";
            case GeneralSettings.Environment.Production:
                return "p_game_token";
            default:
                return "game_token";
        }
    }

    /// <summary>
    /// A new GeneralSettings environment falls into the default case of all three methods unless
    /// each one gets its own case.
    /// </summary>
    public static string GetKeyGameFakeDeviceId()
    {
        switch (ResourceManager.GetGeneralSettings().environment)
        {
            case GeneralSettings.Environment.Staging:
                return "s_fake_device_id";
            case GeneralSettings.Environment.Production:
                return "p_fake_device_id";
            default:
                return "fake_device_id";
        }
    }

    public const string UNAUTHORIZED_SESSION = "UNAUTH";
    public const long SESSION_DISCONNECT_TIME = 600000;
    /// <summary>
    /// Two float login timeouts, the second longer than the first (7.5 against 2.3).
    /// </summary>
    public const float LOGIN_TIMEOUT = 2.3f;
    public const float SECOND_LOGIN_TIMEOUT = 7.5f;
    public const string SESSIONS_HISTORY_KEY = "SESSIONS_HISTORY";
    public const string FIRST_DEVICE_ID = "fdid";

    public const string PN_PARAM_NAME_REWARD = "reward_token";
    public const string PN_DEFAULT_REWARD_KEY = "default";

    public const string BOOSTERS_FLYING_SETTINGS = "BoostersFlyingSettings";
    public const string COINS_FLYING_SETTINGS = "CoinsFlyingSettings";
    public const string INFINITE_LIVES_FLYING_SETTINGS = "InfiniteLivesFlyingSettings";

    /// <summary>
    /// Reward key names in PascalCase; the match-three variants carry an M3 prefix.
    /// </summary>
    public const string COINS_REWARD_FLYING_SETTINGS = "Coins";
    public const string LIVES_REWARD_FLYING_SETTINGS = "Lives";
    public const string FRENDIES_REWARD_FLYING_SETTINGS = "Frendies";
    public const string KEYS_REWARD_FLYING_SETTINGS = "Keys";
    public const string ROULLETE_REWARD_FLYING_SETTINGS = "Roulette";
    public const string DEFAULT_REWARD_FLYING_SETTINGS = "Default";
    public const string BOOSTERS_REWARD_FLYING_SETTINGS = "Boosters";
    public const string M3_COINS_REWARD_FLYING_SETTINGS = "M3Coins";
    public const string M3_COMPLETE_LEVEL_KEYS_REWARD_FLYING_SETTINGS = "M3CompleteLevelKeys";
    public const string M3_COMPLETE_LEVEL_COINS_REWARD_FLYING_SETTINGS = "M3CompleteLevelCoins";

    public const string BASE_PIGGY_BANK_FLY_ANIM = "BaseFlyPiggyBank";

    public const int DEVICE_SCREEN_SIZE = 900;
    public const int DEVICE_CPU_FREQUENCY = 1600;
    public const int DEVICE_RAM = 1024;

    /// <summary>
    /// Template file names: the first ends in .cs.txt, the second only in .cs.
    /// </summary>
    public const string DEFAULT_MONO_SCRIPT_NAME = "82-Custom C# Script__C# Script-NewScript.cs.txt";
    public const string NAMESPACE_MONO_SCRIPT_NAME = "82-Custom C# Script__Namespace C# Script-NewScript.cs";
}
