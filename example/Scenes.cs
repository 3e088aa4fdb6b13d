// The engine's part: builds each scene as a Unity scene file would, objects named after the
// inspector fields, and feeds it the player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each derived constructor runs after this base constructor has reset the engine and the shared
/// statics, adds its own objects and then calls Engine.Play. Main then drives the scene through
/// Wait, Key, Send and State.
/// </summary>
public abstract class Scene
{
    /// <summary>Every scene starts from an empty engine and fresh settings.</summary>
    protected Scene()
    {
        // Clearing first drops the objects, coroutines, invokes, clock and input left by any
        // earlier scene, so only objects made from here on are seen by Find and the frame loop.
        Engine.Clear();
        // Level and results scenes step simulated time without sleeping; MenuScene turns realTime
        // back on after this constructor returns.
        Engine.realTime = false;
        // These statics outlive a scene, so each is reset here before a derived constructor writes
        // the level, game, coins or stars it needs.
        GeneralSettings.coins = GeneralSettings.currentWorld = GeneralSettings.currentLevel = GeneralSettings.world2CurrentLevel = 0;
        GeneralSettings.pointsSum = GeneralSettings.world2PointsSum = 0;
        // Nine world-0 slots and ten world-2 slots, each game number starting at 1, the same sizes
        // as in GeneralSettings.
        GeneralSettings.gameNumberInLevel = Enumerable.Repeat(1, 9).ToArray();
        GeneralSettings.world2GameNumberInLevel = Enumerable.Repeat(1, 10).ToArray();
        GeneralSettings.starsWonInLevel = new int[9];
        GeneralSettings.world2StarsWonInLevel = new int[10];
        Variables.startGame = Variables.pauseOn = false;
        LanguageManager.choosenLanguage = "_eng";
        // Camera.main returns the enabled Camera on an object tagged MainCamera, and
        // ScreenPointToRay uses this z of -10 as the ray's origin z.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        // Fill gives every AudioSource field its own object named after the field, so each sound
        // logs under that name.
        Sounds = Fill(new GameObject("SoundManager").AddComponent<SoundManager>());
        // The manager is kept in a property so LevelScene can hand it to the controller and read
        // which of its menus are shown.
        MenuManager = new GameObject("MenuManager").AddComponent<MenuManager>();
    }

    public SoundManager Sounds { get; }
    public MenuManager MenuManager { get; }

    /// <summary>
    /// Searches all engine objects, hidden ones included; it returns the first object with that
    /// name, or null when there is none.
    /// </summary>
    public static GameObject Find(string name) => Engine.Find(name);

    /// <summary>
    /// Steps whole frames until the seconds pass; for example, "wait 1" at 1/50 s a frame runs 50
    /// frames.
    /// </summary>
    public void Wait(float seconds) => Engine.Run(seconds);
    /// <summary>
    /// The key is registered through Input, then a single frame runs so scripts can react to it.
    /// </summary>
    public void Key(KeyCode key) { Input.ReleaseKey(key); Engine.Step(); }
    /// <summary>
    /// The message goes to the named object, then one frame runs so Start, Update, invokes and
    /// coroutines can follow up.
    /// </summary>
    public void Send(string obj, string method) { Find(obj).SendMessage(method); Engine.Step(); }

    /// <summary>
    /// Main calls this once after building the scene and again after each applied command.
    /// </summary>
    public abstract string State();

    /// <summary>Gives each empty field of these types an object named after the field.</summary>
    public static T Fill<T>(T target, Transform parent = null)
    {
        // Only public instance fields are visited, so properties and private state are never
        // touched.
        foreach (var f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // A field that already holds a reference is kept. Value-type fields pass this test,
            // but they are neither GameObject nor Component, so nothing is written to them.
            if (f.GetValue(target) != null && !f.FieldType.IsValueType)
                continue;
            // A GameObject field gets a new object. Any Component field gets a new object with
            // that component added through the generic AddComponent. Fields of every other type
            // stay as they are.
            if (f.FieldType == typeof(GameObject))
            {
                // Naming the object after the field lets Find("pointsWonText") reach the object
                // behind that field.
                var go = new GameObject(f.Name, parent);
                // Fields ending in AnimHolder also get an Animation component, so scripts can call
                // Play on it.
                if (f.Name.EndsWith("AnimHolder"))
                    go.AddComponent<Animation>();
                f.SetValue(target, go);
            }
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
                f.SetValue(target, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType)
                    .Invoke(new GameObject(f.Name, parent), null));
        }
        // Returns the same instance, so calls chain, as in Sounds = Fill(...).
        return target;
    }

    protected static GameObject Hidden(string name, Transform parent = null)
    {
        var go = new GameObject(name, parent);
        // An object made inactive is skipped by WakeActive, so it is not awoken until it is shown.
        go.SetActive(false);
        return go;
    }
}

/// <summary>The level scene of one controller, with the game scripts' part played here.</summary>
public class LevelScene : Scene
{
    /// <summary>
    /// The order decides the world: indexes 0 to 4 are world 0, and indexes 5 to 9 are world 2,
    /// which is currentWorld 1.
    /// </summary>
    public static readonly string[] Controllers =
        { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten" };
    /// <summary>
    /// Added to the score for each object found in Tap.
    /// </summary>
    public const int PointsPerObject = 10;

    /// <summary>
    /// Because the field is dynamic, the fields and methods of whichever controller type was loaded
    /// are bound at run time.
    /// </summary>
    public readonly dynamic controller;
    public readonly GameObject hiddenObjects;
    public readonly BannerAndInterstital banner;
    /// <summary>Which item each enabled object shows.</summary>
    public readonly Dictionary<string, string> shownAs = new Dictionary<string, string>();

    public LevelScene(string controllerName, int level, int game, int coins, params string[] names)
    {
        // "Two" becomes GameControllerLevelTwo in the Game assembly, while a full name is used as
        // given. throwOnError true makes an unknown name throw TypeLoadException, which Main
        // reports as usage.
        var type = Type.GetType((controllerName.StartsWith("GameController") ? controllerName : "GameControllerLevel" + controllerName) + ",Game", true);
        // For GameControllerLevelSix the suffix "Six" is at index 5, giving world 1; "Two" is at
        // index 1, giving world 0. A suffix not in the list gives -1 and so world 0.
        int world = Array.IndexOf(Controllers, type.Name.Substring("GameControllerLevel".Length)) < 5 ? 0 : 1;
        GeneralSettings.currentWorld = world;
        GeneralSettings.coins = coins;
        // The level indexes a nine-slot array in world 0 and a ten-slot array in world 1; a level
        // outside that range throws IndexOutOfRangeException, which Main reports as usage.
        if (world == 0)
        {
            GeneralSettings.currentLevel = level;
            GeneralSettings.gameNumberInLevel[level] = game;
        }
        else
        {
            GeneralSettings.world2CurrentLevel = level;
            GeneralSettings.world2GameNumberInLevel[level] = game;
        }

        banner = new GameObject("BannerAndInterstital").AddComponent<BannerAndInterstital>();
        // Six wrong-answer markers and two hint markers are made hidden, so GetPooledObject, which
        // returns the first inactive child, can hand each one out.
        Pool<WrongAnswerObjectPooler>("WrongAnswer", 6);
        Pool<HintObjectPooler>("Hint", 2);

        // PenaltyPauseMenu sends ResumeGame to this object.
        var go = new GameObject("GameController");
        controller = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
        // Each group gets a fresh instance of its declared type, filled before the controller
        // itself, so the later Fill(controller) keeps these non-null fields.
        foreach (var group in new[] { "menus", "games", "items", "combos", "hints", "bingos" })
            type.GetField(group).SetValue(controller, Fill(Activator.CreateInstance(type.GetField(group).FieldType)));
        // Set before Fill, so the controller shares the scene's MenuManager instead of getting a
        // new object named menuManager.
        controller.menuManager = MenuManager;
        Fill(controller);
        GameObject penaltyMenu = controller.menus.penaltyPauseMenu, highScoreMenu = controller.menus.highScoreMenu, pauseMenu = controller.menus.pauseMenu;
        pauseMenu.AddComponent<Animator>();
        // Fill leaves the scripts field alone, since its type is neither GameObject nor Component,
        // so it is created here and its fields are set by hand to components on the menu objects.
        controller.scripts = (dynamic)Activator.CreateInstance(type.GetField("scripts").FieldType);
        controller.scripts.highScoreScript = highScoreMenu.AddComponent<HighScoreMenu>();
        var penalty = penaltyMenu.AddComponent<PenaltyPauseMenu>();
        // gameController is set before Fill so it is kept; Fill then makes penaltyTimeText under
        // the penalty menu.
        penalty.gameController = go;
        controller.scripts.penaltyPauseMenuScript = Fill(penalty, penaltyMenu.transform);

        dynamic g = controller.games;
        GameObject[] games = { g.game1, g.game2, g.game3, g.game4, g.game5, g.game6, g.gameTA };
        hiddenObjects = new GameObject("HiddenObjects");
        // There are 42 hidden objects in a grid seven wide.
        for (int i = 1; i <= 42; i++)
        {
            var obj = new GameObject("Object_" + i, hiddenObjects.transform);
            obj.transform.position = ObjectPosition(i);
            // Each object gets a 50 by 50 box and starts with its collider disabled, so the
            // raycast misses it until the controller enables it.
            obj.AddComponent<Collider2D>().size = new Vector2(50, 50);
            obj.collider2D.enabled = false;
        }
        // The games wait hidden; the level shows the one chosen, and the hidden objects lie in it.
        foreach (var each in games)
        {
            // Hidden before Play, the games are not awoken until one is shown. GameScripts links
            // each game back to this scene.
            each.SetActive(false);
            each.AddComponent<GameScripts>().scene = this;
        }

        Engine.Play();
        // Once Play has run, the first active game becomes the parent of the hidden objects; if no
        // game is active, the parent is set to null.
        hiddenObjects.transform.parent = games.FirstOrDefault(each => each.activeSelf)?.transform;

        // Each name maps to itself; Enable takes the first key as the next item to show.
        controller.hiddenObjectsDictionary = names.ToDictionary(n => n, n => n);
        controller.numberOfHiddenObjects = names.Length;
        Text[] slots = Slots();
        // At most four slots are filled; with six names, two wait in the dictionary.
        for (int i = 0; i < Math.Min(4, names.Length); i++)
        {
            slots[i].text = names[i];
            // Enable notes which name the collider enabled by this call stands for.
            Enable(() => controller.EnableCollider());
        }
    }

    /// <summary>
    /// For example, i = 1 gives (100, 100), i = 8 gives (100, 200) and i = 42 gives (700, 600). The
    /// 100-unit spacing keeps the 50-unit boxes from overlapping.
    /// </summary>
    public static Vector3 ObjectPosition(int i) => new Vector3(100 + (i - 1) % 7 * 100, 100 + (i - 1) / 7 * 100, 0);

    void Pool<T>(string tag, int size) where T : MonoBehaviour
    {
        // The pool object carries the pooler; its children are named tag_1 to tag_size and carry
        // the tag.
        var pool = new GameObject(tag + "Pool");
        pool.AddComponent<T>();
        for (int i = 1; i <= size; i++)
            Hidden(tag + "_" + i, pool.transform).tag = tag;
    }

    /// <summary>
    /// The slots are ordered item1 to item4, the same order State prints them in.
    /// </summary>
    public Text[] Slots() => new Text[] { controller.items.item1text, controller.items.item2text, controller.items.item3text, controller.items.item4text };

    /// <summary>Runs an action that may enable the next object, and notes which item it shows.</summary>
    void Enable(Action action)
    {
        Dictionary<string, string> waiting = controller.hiddenObjectsDictionary;
        // The first key is read before the action, because the action may remove or replace it;
        // next is null when no name waits.
        string next = waiting.Count > 0 ? waiting.First().Key : null;
        action();
        for (int i = 0; i < hiddenObjects.transform.childCount; i++)
        {
            var obj = hiddenObjects.transform.GetChild(i);
            // Only a collider that is newly enabled and not yet recorded gets the name, so an
            // object keeps its first name even after it is found and disabled.
            if (obj.collider2D.enabled && !shownAs.ContainsKey(obj.name))
            {
                shownAs[obj.name] = next;
                Console.WriteLine($"{next} is {obj.name} at {obj.position}");
            }
        }
    }

    /// <summary>The game scripts' part of a tap: a listed object is found, a miss is a wrong answer.</summary>
    public void Tap(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        // Before play starts, a tap only runs a frame.
        if (Variables.startGame)
        {
            // The controller returns the hit object's name, and an empty string on a miss.
            string hit = controller.RaycastFunct2D(Input.mousePosition);
            if (hit == "")
                controller.WrongAnswer();
            else
            {
                var found = Find(hit);
                string item = shownAs[hit];
                // Disabling both the collider and the object stops a later tap from finding it
                // again.
                found.collider2D.enabled = false;
                found.SetActive(false);
                // The score, the combo and the remaining count are updated before the replacement
                // is shown and the wrong-answer count is reset.
                controller.AddScore(PointsPerObject);
                controller.FillCombo();
                controller.numberOfHiddenObjects--;
                // Whatever object the controller enables now is recorded under the next waiting
                // name.
                Enable(() => controller.ChangeObjectInList(item, item));
                controller.ResetWrongAnswers();
            }
        }
        // One frame runs after every tap, whether it hit, missed or came before play.
        Engine.Step();
    }

    /// <summary>
    /// Taps the centre of the named object's box.
    /// </summary>
    public void Tap(string obj) => Tap(Find(obj).transform.position.x, Find(obj).transform.position.y);

    public string Combo()
    {
        var c = controller.combos;
        // The highest flag set wins; for example, combo3x and combo2x both true gives "3x".
        string factor = c.combo6x ? "6x" : c.combo5x ? "5x" : c.combo4x ? "4x" : c.combo3x ? "3x" : c.combo2x ? "2x" : "1x";
        // The fill amount is shown with two decimals; for example, 0.5 prints "0.50".
        return factor + " " + ((float)c.comboFull.fillAmount).ToString("0.00", CultureInfo.InvariantCulture);
    }

    public string Menu()
    {
        // Gives the names of the active menus joined by commas, or an empty string when none is
        // shown.
        var shown = ((GameObject[])MenuManager.disabledObjects).Where(m => m.activeSelf).Select(m => m.name);
        return string.Join(",", shown);
    }

    public override string State() =>
        $"time {Time.time:0.00} | clock {controller.timeText.text} | items [{string.Join(", ", Slots().Select(t => t.text))}]" +
        $" | score {controller.pointsSum} | combo {Combo()} | coins {GeneralSettings.coins} | menu {Menu()}";
}

/// <summary>The game scripts' part that runs every frame: the combo bar drains while play runs.</summary>
public class GameScripts : MonoBehaviour
{
    public LevelScene scene;

    void Update()
    {
        // The combo bar is drained only while play runs, so it holds still before start.
        if (Variables.startGame)
            scene.controller.ComboByTime();
    }
}

/// <summary>The results screen with HighScoreMenu and its animation-event objects.</summary>
public class ResultsScene : Scene
{
    public readonly HighScoreMenu menu;
    public readonly ShowNextStarInfoAnimEvent nextStar;

    /// <summary>
    /// World 0 writes currentLevel, starsWonInLevel and pointsSum; any other world writes the
    /// world2 fields. HighScoreMenu reads the same pair.
    /// </summary>
    public ResultsScene(int world, int level, int stars, int points)
    {
        GeneralSettings.currentWorld = world;
        if (world == 0)
        {
            GeneralSettings.currentLevel = level;
            GeneralSettings.starsWonInLevel[level] = stars;
            GeneralSettings.pointsSum = points;
        }
        else
        {
            GeneralSettings.world2CurrentLevel = level;
            GeneralSettings.world2StarsWonInLevel[level] = stars;
            GeneralSettings.world2PointsSum = points;
        }
        var root = new GameObject("highScoreMenu");
        menu = root.AddComponent<HighScoreMenu>();
        // Fill leaves array fields alone, so the five stars are made below.
        menu.stars = new GameObject[5];
        Fill(menu, root.transform);
        // The cards start hidden and are shown one by one by the animation events.
        foreach (var card in new[] { menu.pointsWonCard, menu.starsInfoCard, menu.nextStarInfoCard, menu.coinsRewardCard, menu.btnContinue })
            card.SetActive(false);
        // With each text under its card, the text stays hidden in the hierarchy until its card is
        // shown.
        menu.pointsWonText.transform.parent = menu.pointsWonCard.transform;
        menu.coinsText.transform.parent = menu.coinsRewardCard.transform;
        for (int i = 0; i < 5; i++)
            menu.stars[i] = Hidden("star" + (i + 1), menu.starsInfoCard.transform);

        // Every event object gets the menu before Engine.Play wakes them.
        Event<ShowPointsWonCardAnimEvent>();
        Event<ShowStarsInfoAnimEvent>();
        Event<FillingTheStarsAnimEvent>();
        // This event is kept so State can read its numberOfStars text.
        nextStar = Event<ShowNextStarInfoAnimEvent>();
        Event<ShowCoinsRewardAnimEvent>();
        Event<ShowContinueButtonAnimEvent>();
        Engine.Play();
    }

    T Event<T>() where T : MonoBehaviour
    {
        var e = new GameObject(typeof(T).Name).AddComponent<T>();
        // Every event type here has a public highScoreScript field, set by reflection; Fill then
        // makes its other fields under its own transform.
        e.GetType().GetField("highScoreScript").SetValue(e, menu);
        return Fill(e, e.transform);
    }

    /// <summary>
    /// The star count is the number of active star objects.
    /// </summary>
    public override string State() =>
        $"time {Time.time:0.00} | points {menu.pointsWonText.text} | stars {menu.stars.Count(s => s.activeSelf)} {nextStar.numberOfStars.text}" +
        $" | coins {menu.coinsText.text} | continue {(menu.btnContinue.activeSelf ? "shown" : "hidden")}";
}

/// <summary>The main menu: logo, loading and cross promotion, paced to the wall clock.</summary>
public class MenuScene : Scene
{
    public readonly CrossPromotion crossPromotion;
    public readonly Animator logo, crossPromoPanel, loading, buyCoins;

    public MenuScene(string language = null)
    {
        // Frames sleep to keep pace with the wall clock, so "wait 2" takes about two real seconds.
        Engine.realTime = true;
        if (language != null)
            LanguageManager.choosenLanguage = language;
        new GameObject("LanguageManager").AddComponent<LanguageManager>();
        logo = Panel("logo", "Base Layer.LogoAnimation");
        crossPromoPanel = Panel("crossPromoPanel", "Base Layer.Idle");
        loading = Panel("loading", "Base Layer.LoadingAnimation");
        buyCoins = Panel("buyCoins", "Base Layer.BuyHints");

        // Each event object is wired to the animators it drives.
        var logoEvents = new GameObject("LogoAnimationAnimEvent").AddComponent<LogoAnimationAnimEvent>();
        logoEvents.animator = logo;
        var crossEvents = new GameObject("CrossPromotionAnimEvent").AddComponent<CrossPromotionAnimEvent>();
        crossEvents.logoAnimator = logo;
        crossEvents.crossPromoAnimator = crossPromoPanel;
        crossEvents.loadingAnimator = loading;
        crossEvents.menuManager = MenuManager;
        crossEvents.loading = loading.gameObject;
        new GameObject("LoadingAnimEvent").AddComponent<LoadingAnimEvent>().loadingAnimator = loading;
        new GameObject("StartMenuAnimEvent").AddComponent<StartMenuAnimEvent>();
        new GameObject("HintAnimEvent").AddComponent<HintAnimEvent>();
        new GameObject("BuyCoinsAnimEvent").AddComponent<BuyCoinsAnimEvent>().buyCoinsAnimator = buyCoins;

        // The CrossPromotion object is made a child of the promo panel.
        crossPromotion = new GameObject("CrossPromotion", crossPromoPanel.transform).AddComponent<CrossPromotion>();
        crossPromotion.crossPromoAnimator = crossPromoPanel;
        crossPromotion.logoAnimator = logo;
        // The animators are set before Fill so they are kept; Fill makes appImage, appNameText and
        // the other fields.
        Fill(crossPromotion, crossPromoPanel.transform);
        // This list is built after Fill because it needs the objects Fill made.
        crossPromotion.crossPromoObjects = new[] { crossPromotion.appImage.gameObject, crossPromotion.appNameText.gameObject };
        Engine.Play();
    }

    static Animator Panel(string name, string defaultState)
    {
        var a = new GameObject(name).AddComponent<Animator>();
        // StringToHash records the name, so NameOf can print it later. Play starts the state at
        // time 0, and Restart returns the animator to defaultState.
        a.defaultState = Animator.StringToHash(defaultState);
        a.Play(a.defaultState, -1, 0f);
        return a;
    }

    /// <summary>
    /// Only layer 0 is read; a hash that was never named prints as a number.
    /// </summary>
    static string StateOf(Animator a) => Animator.NameOf(a.GetCurrentAnimatorStateInfo(0).fullPathHash);

    /// <summary>
    /// Clear resets lastOpenedURL to null, so "nothing" shows until a URL is opened.
    /// </summary>
    public override string State() =>
        $"time {Time.time:0.00} | logo {StateOf(logo)} | promo {StateOf(crossPromoPanel)} | loading {StateOf(loading)}" +
        $" | promo objects {(crossPromotion.appImage.gameObject.activeSelf ? "shown" : "hidden")}" +
        $" | icon {(crossPromotion.appImage.texture != null ? "set" : "none")} | title \"{crossPromotion.appNameText.text}\"" +
        $" | opened {Application.lastOpenedURL ?? "nothing"}";
}
