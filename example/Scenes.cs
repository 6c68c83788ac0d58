// The three scenes of the game's build, made in code as their scene files would set them: only
// the objects, children, components, tags and inspector values the scripts look up or read.
// Sprites are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each Build method makes one scene's objects from nothing; Register passes them to
/// EngineHost.AddScene with the scene's build index and name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Skins sizes the StoreSkin items and the game's PlayerSprite and PieCharCol arrays, and
    /// Galaxies sizes the StoreGlaxy items, GlaxySprite and the Effect children, so one skin or
    /// galaxy index fits both scenes.
    /// </summary>
    public const int Skins = 27, Galaxies = 16;

    public static void Register()
    {
        EngineHost.FacebookAppId = "facebook-app-placeholder";
        // No scene is registered at index 1; the menu and the game take indexes 2 and 3.
        EngineHost.AddScene(0, "Splash", BuildSplash);
        EngineHost.AddScene(2, "MainMenu", BuildMenu);
        EngineHost.AddScene(3, "Game", BuildGame);
    }

    /// <summary>The splash, and the objects it keeps for every later scene: DMAD with its ad networks, GameManager, HourlyReward, CountTimer.</summary>
    static void BuildSplash()
    {
        Make<SplashStory>("SplashStory");
        DMAD dmad = Make<DMAD>("DMAD");
        // The ad scripts made below go on active objects, so their Awake runs inside AddComponent
        // and reads IDs such as IronSource_AppKey and Unity_GameID from DMAD.Instance; every ID is
        // therefore assigned before the first ad script is added.
        dmad.GP_AppId = "admob-app-placeholder";
        dmad.gPBannerID = "admob-banner-placeholder";
        dmad.gPInterstitialID = "admob-interstitial-placeholder";
        dmad.gPRewardedID = "admob-rewarded-placeholder";
        dmad.FB_BannerID = "fb-banner-placeholder";
        dmad.FB_InterstitialID = "fb-interstitial-placeholder";
        dmad.FB_RewardedID = "fb-rewarded-placeholder";
        dmad.Unity_GameID = "unity-game-placeholder";
        dmad.IronSource_AppKey = "ironsource-key-placeholder";
        dmad.bundleIdentifier = "com.example.game";
        dmad.FB_URLToShare = "https://play.google.com/store/apps/details?id=com.example.game";
        dmad.gameAccount = GameAccount.HONEYBEE;
        // Each network gets its own child of DMAD's object; since Awake runs as each is added, the
        // networks start initialising and loading their first ads in this order.
        Make<Ads_IronSource_Script>("ironsource", dmad.gameObject);
        Make<Ads_Unity_Script>("unity", dmad.gameObject);
        Make<Ads_Applovin_Script>("applovin", dmad.gameObject);
        Make<Ads_Chartboost_Script>("CB", dmad.gameObject);
        Make<Ads_Facebook_Script>("facebook", dmad.gameObject);
        Make<Ads_Admob_Script>("admob", dmad.gameObject);
        Make<GameManager>("GameManager");
        Make<HourlyReward>("HourlyReward").gameObject.tag = "HourReward";
        // The tag is set after AddComponent, so Awake has already run on an untagged object;
        // CountTimer's Awake only keeps its object across loads and does not need the tag.
        Make<CountTimer>("CountTimer").gameObject.tag = "CTimer";
        GameObject facebookExample = Make("FacebookExample");
        // The types are looked up by full name in the assembly that defines DMAD, so these example
        // menus must be compiled into that same assembly.
        foreach (string menu in new[] { "AccessTokenMenu", "AppEvents", "AppLinks" })
            facebookExample.AddComponent(typeof(DMAD).Assembly.GetType("Facebook.Unity.Example." + menu));
    }

    static void BuildMenu()
    {
        GameObject canvas = Make("Canvas");
        MainMenu menu = canvas.AddComponent<MainMenu>();
        menu.ExitMenu = Make("ExitMenu", canvas, false);
        menu.Setting = Make("Setting", canvas, false);
        menu.NoInterNet = Make("NoInterNet", canvas, false);
        menu.FirstLounch = Make("FirstLounch", canvas, false);
        // firstRew and randRew sit under FirstLounch, so even when switched on they show only
        // while FirstLounch is active as well.
        menu.firstRew = Make("firstRew", menu.FirstLounch, false);
        menu.randRew = Make("randRew", menu.FirstLounch, false);
        menu.RatePopUp = Make("RatePopUp", canvas, false);
        menu.RedDot = Make("RedDot", canvas);
        menu.CoinsAnim = Coins(canvas);
        menu.AchievementBar = Bar(canvas);
        menu.Loading = Make("Loading", canvas, false);
        Make("Spinner", menu.Loading);
        menu.MusicButton = Make("MusicButton", canvas);
        menu.MusicOnBtn = Make("MusicOnBtn", canvas);
        menu.MusicOffBtn = Make("MusicOffBtn", canvas, false);
        menu.SoundOffButton = Make("SoundOffButton", canvas, false);
        menu.YT = Make("YouTube", canvas);
        // The FB object is named "0", so Program's tap and look commands reach it by that name.
        menu.FB = Make("0", canvas);
        Make("Share", canvas);
        // The Text goes on a child of Gems; PlayReward.Gems is later pointed at this same Text, so
        // both scripts write one label.
        menu.Gems = Label("GemsText", Make("Gems", canvas));
        menu.Entered_Name = Label("Name", canvas);
        menu.PlaceHolderTxt = Label("Placeholder", canvas);
        menu.RewTimer_Text = Label("RewardTimer", canvas);
        menu.DailyReward_Ready = Make("ClaimReward", canvas);
        menu.DailyReward_NotReady = Make("RewardNotReady", canvas, false);
        menu.TrophyPar = Make("Trophies", canvas, false);
        menu.trophypartictext = Label("TrophiesText", menu.TrophyPar);
        // Holder leaves the tagged holder active and returns its hidden child, which MainMenu
        // keeps as NoVideo.
        menu.NoVideo = Holder("NoVideoHolder", "NoVideo", "NoVideo");
        Holder("AdLoading", "Loading", "Overlay");
        Store store = Make<Store>("StorPanel", canvas, false);
        menu.StorPanel = store.gameObject;
        // The galaxies are made first, so under StorPanel the children StoreGlaxy0 to StoreGlaxy15
        // take indexes 0 to 15 and StoreSkin0 to StoreSkin26 take 16 to 42.
        store.Glaxies = StoreItems("StoreGlaxy", Galaxies, store.gameObject);
        store.Skins = StoreItems("StoreSkin", Skins, store.gameObject);
        PlayReward rewards = Make<PlayReward>("Achieve", canvas, false);
        menu.Achieve = rewards.gameObject;
        rewards.Tumb = Make<Image>("Thumb", menu.Achieve, false);
        rewards.Bonusbtn = Make<Image>("BonusButton", menu.Achieve);
        rewards.selectbtn = Make<Image>("SelectButton", menu.Achieve);
        rewards.buttn = Make("RewardButton", menu.Achieve);
        rewards.Gems = menu.Gems;
        rewards.GemsReward = new GameObject[0];
        // These entries follow Thumb, BonusButton, SelectButton and RewardButton, so they take
        // Achieve's indexes 4 to 8: GlaxyReward with Id 1, SkinReward with Id 2, then Gems300,
        // Gems400 and Gems1500 with Id 0 and the amount as their Reward text.
        RewardButton(menu.Achieve, "GlaxyReward", "Glaxy", 1);
        RewardButton(menu.Achieve, "SkinReward", "Skin", 2);
        foreach (string gems in new[] { "300", "400", "1500" })
            RewardButton(menu.Achieve, "Gems" + gems, gems, 0);
        Make<WatchVidReward>("VidRew");
        Make<AudioSource>("Music");
    }

    static void BuildGame()
    {
        GameObject canvas = Make("Canvas");
        StartGame game = canvas.AddComponent<StartGame>();
        game.PlayerSprite = Enumerable.Range(0, Skins).Select(i => new Sprite { name = "Skin" + i }).ToArray();
        game.GlaxySprite = Enumerable.Range(0, Galaxies).Select(i => new Sprite { name = "Galaxy" + i }).ToArray();
        // One colour per skin, running from blue to red: red is i/27, blue 1 − i/27 and green
        // fixed at 0.5, so skin 0 gets (0, 0.5, 1) and skin 26 about (0.963, 0.5, 0.037).
        game.PieCharCol = Enumerable.Range(0, Skins).Select(i => new Color(i / (float)Skins, 0.5f, 1 - i / (float)Skins)).ToArray();
        game.Ecount = 10;
        game.VideoRespawanTime = 2;
        // Four root markers whose positions give the play field's edges at x = −10 and 10 and y =
        // −6 and 6; only the coordinate each edge names is non-zero.
        game.Bounds = new[] { At("Xmin", -10, 0), At("Xmax", 10, 0), At("YMin", 0, -6), At("YMax", 0, 6) };
        game.playerpos = new[] { At("Spawn0", -5, 0, canvas), At("Spawn1", 5, 0, canvas), At("Spawn2", 0, 3, canvas) };
        // The rival template sits under a root made inactive, so it is inactive in the hierarchy:
        // GameObject.Find does not return it and Unity holds back Awake of the components added to
        // it.
        GameObject rival = Body("Enemy", Make("Prefabs", null, false));
        rival.AddComponent<Enemy>().canDestroy = true;
        // Body puts the body at child 0, so the collision script lands on the body rather than the
        // root.
        rival.transform.GetChild(0).gameObject.AddComponent<EnemyCollision>();
        game.Enemy = rival;
        game.Penemy = Make("Enemies", canvas);
        game.MyPlayer = Body("Player", canvas);
        game.MyPlayer.AddComponent<Move>().Speed = 1;
        game.MyPlayer.transform.GetChild(0).gameObject.AddComponent<StarCollision>();
        game.Timer = Make("Timer", canvas, false);
        Make<Timer>("Clock", game.Timer).gameObject.AddComponent<Text>();
        game.PieChart = Make<PieGraph>("PieChart", canvas, false).gameObject;
        foreach (string wedge in new[] { "PlayerWedge", "Team1Wedge", "Team2Wedge", "Frame" })
            Make<Image>(wedge, game.PieChart);
        game.LeaderBoard = Make("LeaderBoard", canvas);
        game.TeamColor = Make("TeamColor", canvas, false);
        Make<Image>("TeamColorImage", game.TeamColor);
        game.pausePopUp = Make("PausePopUp", canvas, false);
        game.Glaxy = Make("Glaxy", canvas);
        Make<Image>("GlaxyFar", game.Glaxy);
        Make<Image>("GlaxyNear", game.Glaxy);
        game.Effect = Make("Effect", canvas);
        // One hidden Effect child per galaxy, Effect0 to Effect15, so a galaxy's index is also its
        // effect's child index.
        for (int i = 0; i < Galaxies; i++)
            Make("Effect" + i, game.Effect, false);
        game.NoVideo = Holder("NoVideoHolder", "NoVideo", "NoVideo");
        Holder("AdLoading", "Loading", "Overlay");
        game.RevivePopUp = Make<ReviveTimer>("RevivePopUp", canvas, false).gameObject;
        // Children EndPopUp0 to EndPopUp6; the lines below fill children 1, 2, 4 and 5 and leave
        // 0, 3 and 6 empty.
        game.EndPopUp = Popup("EndPopUp", canvas, 7);
        Label("EndScore", Child(game.EndPopUp, 1));
        foreach (string wedge in new[] { "EndPlayerWedge", "EndTeam1Wedge", "EndTeam2Wedge" })
            Make<Image>(wedge, Child(game.EndPopUp, 2));
        // Two levels down: the DoubleGems label sits inside DoubleLabel, which is child 0 of
        // EndPopUp4.
        Label("DoubleGems", Make("DoubleLabel", Child(game.EndPopUp, 4)));
        Label("EndGems", Child(game.EndPopUp, 5));
        game.ScorePopUp = Popup("ScorePopUp", canvas, 10);
        Label("Score", Child(game.ScorePopUp, 1));
        Label("ScoreGems", Child(game.ScorePopUp, 7));
        game.NoInterNet = Make("NoInterNet", canvas, false);
        game.MusicButton = Make("MusicButton", canvas);
        game.MusicOnBtn = Make("MusicOnBtn", canvas);
        game.MusicOffBtn = Make("MusicOffBtn", canvas, false);
        game.SoundOffButton = Make("SoundOffButton", canvas, false);
        game.Loading = Make("Loading", canvas);
        game.CoinsAnim = Coins(canvas);
        game.AchievementBar = Bar(canvas);
        Make<AudioSource>("Music");
        // The camera is a child of the player so it moves with it, and the MainCamera tag is what
        // Unity's Camera.main looks for.
        Make<Camera>("MainCamera", game.MyPlayer).gameObject.tag = "MainCamera";
        Parallaxing parallax = Make<Parallaxing>("Backgrounds");
        parallax.backgrounds = new[] { At("Stars", 0, 0, parallax.gameObject, -1).transform, At("Nebula", 0, 0, parallax.gameObject, -2).transform };
        Rotate360 spinner = Make<Rotate360>("Spinner", canvas);
        spinner.Speed = 20;
        spinner.isRotat = true;
        ScaleUpDown pulse = Make<ScaleUpDown>("Pulse", canvas);
        pulse.xScale = pulse.yScale = 1.2f;
        pulse.time = 1;
        pulse.ScaleByFlag = true;
    }

    /// <summary>
    /// Parents with worldPositionStays false, so the new object keeps zero local position and unit
    /// scale under its parent; the active state is set last.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The component is added after the active state is set, so on an object made inactive, or
    /// under an inactive parent, Unity holds back its Awake until it becomes active in the
    /// hierarchy; on an active object Awake runs within AddComponent.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Make(name, parent, active).AddComponent<T>();

    static Text Label(string name, GameObject parent) => Make<Text>(name, parent);

    static GameObject Child(GameObject parent, int index) => parent.transform.GetChild(index).gameObject;

    static GameObject At(string name, float x, float y, GameObject parent = null, float z = 0)
    {
        GameObject go = Make(name, parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>A popup with numbered children, as the scripts reach them by index.</summary>
    static GameObject Popup(string name, GameObject parent, int children)
    {
        // The popup starts hidden while its children, named name plus index such as EndPopUp0, are
        // active themselves and show once it does.
        GameObject popup = Make(name, parent, false);
        for (int i = 0; i < children; i++)
            Make(name + i, popup);
        return popup;
    }

    /// <summary>An always-active object with the tag that DMAD looks up, holding the hidden child it shows.</summary>
    static GameObject Holder(string name, string tag, string child)
    {
        GameObject holder = Make(name);
        holder.tag = tag;
        // Returns the child, not the holder, so callers keep the object to show while the holder
        // stays reachable by its tag.
        return Make(child, holder, false);
    }

    /// <summary>The gem animation: the amount shows in child 0's child 1's child 0.</summary>
    static GameObject Coins(GameObject parent)
    {
        GameObject coins = Make("CoinsAnim", parent, false);
        GameObject burst = Make("Burst", coins);
        Make("CoinIcon", burst);
        Label("CoinsAmount", Make("Coin", burst));
        return coins;
    }

    static GameObject Bar(GameObject parent)
    {
        GameObject bar = Make("AchievementBar", parent, false);
        Label("AchievementText", bar);
        return bar;
    }

    /// <summary>The player or a rival: child 0 the body, 1 the split pieces, 2 the name, 3 the shield.</summary>
    static GameObject Body(string name, GameObject parent)
    {
        GameObject body = Make(name, parent);
        body.AddComponent<SphereCollider>();
        GameObject core = Make("Body", body);
        core.AddComponent<Image>();
        core.AddComponent<Animator>();
        core.AddComponent<BoxCollider>();
        GameObject pieces = Make("Pieces", body, false);
        Make<Image>("Piece0", pieces);
        Make<Image>("Piece1", pieces);
        Label("Name", body);
        Make("Shield", body, false);
        return body;
    }

    /// <summary>Store items, locked: child 0 the lock, child 1 the open look.</summary>
    static GameObject[] StoreItems(string name, int count, GameObject parent) => Enumerable.Range(0, count).Select(i =>
    {
        Image item = Make<Image>(name + i, parent);
        // The item's own Image is disabled, Lock at child 0 is active and Open at child 1 is
        // hidden, so every item starts locked.
        item.enabled = false;
        Make("Lock", item.gameObject);
        Make("Open", item.gameObject, false);
        return item.gameObject;
    }).ToArray();

    /// <summary>An achievement entry, unlocked: child 0 the lock (with its icon), child 1 the reward's icon.</summary>
    static void RewardButton(GameObject parent, string name, string reward, int id)
    {
        PlayRevClick click = Make<PlayRevClick>(name, parent);
        click.Reward = reward;
        click.Id = id;
        // Locked starts hidden, with LockIcon inside it.
        Make<Image>("LockIcon", Make("Locked", click.gameObject, false));
        Make<Image>("RewardIcon", click.gameObject).sprite = new Sprite { name = name };
    }
}
