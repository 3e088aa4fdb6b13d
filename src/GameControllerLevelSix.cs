/*
 * Runs one hidden-object level. Awake saves the current world and level, hides the menus and
 * enables the single game root chosen by GeneralSettings.world2CurrentLevel and
 * world2GameNumberInLevel. After a 1.25 s delay StartGame sets the shared static flag
 * Variables.startGame and starts either a count-up clock (level 0) or a 30-second countdown (level
 * 1). While that flag is true, Update drives the hint button's idle reminder, the hint's 1.5 s
 * lifetime and the two-second wrong-answer window that triggers a penalty pause after five misses.
 * The public methods handle the item list, score and combo state, hints paid for with coins, and
 * pause or coin-video menus; every pause path stops all coroutines, and every resume path restarts
 * the matching timer coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/*
 * GameControllerLevelSix manages the hidden objects level
 * coins mechanic, pause, resume, hints, combos, wrong answers, etc
 */
public class GameControllerLevelSix : MonoBehaviour
{
    /*Managed known script components*/
    public ScriptsL8 scripts;

    /*Managed game components*/
    public ItemsL8 items;
    /// <summary>
    /// Holds the combo bar image (comboFull) and the five multiplier flags that FillCombo,
    /// ComboByTime, AddScore and ResetCombo read and write.
    /// </summary>
    public CombosL8 combos;
    public GamesL8 games;
    public MenusL8 menus;
    /// <summary>
    /// Holds the hint timers, the hint button, its animation holder and the lost-coins animator
    /// state used by the hint methods below.
    /// </summary>
    public HintL8 hints;
    public BingoL8 bingos;

    /*Managed gameObjects*/
    public MenuManager menuManager;

    /// <summary>
    /// Whole seconds elapsed on the level-0 clock; minutes and seconds are derived from it, or from
    /// timeInt on the countdown, only to build the timer text.
    /// </summary>
    private int playTime;
    private int minutes;
    private int seconds;
    public Text timeText;
    private GameObject item1, item2, item3, item4;
    private Text item1text, item2text, item3text, item4text;

    /// <summary>
    /// Running score built by AddScore and copied into GeneralSettings.world2PointsSum after every
    /// addition.
    /// </summary>
    [HideInInspector]
    public int pointsSum;
    /// <summary>
    /// Awake starts this at zero, and FillCombo leaves the combo bar unchanged while it is zero.
    /// </summary>
    [HideInInspector]
    public int numberOfHiddenObjects;
    /// <summary>
    /// Used as a queue of items still to find: the key picks the scene object whose collider
    /// EnableCollider turns on, and the value is the text shown in an item slot. Entries are taken
    /// in the order First() enumerates them and removed one per EnableCollider call.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, string> hiddenObjectsDictionary;
    /// <summary>
    /// Delay in seconds before Awake's Invoke calls StartGame.
    /// </summary>
    [HideInInspector]
    public float startGameTime;
    /// <summary>
    /// Seconds left in the current wrong-answer window. WrongAnswer sets it to 2, and Update counts
    /// it down only while isWrongAnswer is true; reaching zero clears the wrong-answer count.
    /// </summary>
    [HideInInspector]
    public float timerForWrongAnswers;
    private bool isWrongAnswer;
    /// <summary>
    /// Wrong taps counted inside an unbroken chain of two-second windows. For example, taps at 0,
    /// 1.5, 3, 4.5 and 6 s all land before the previous window ends, so the count reaches 5 and
    /// PauseGameOnFiveWrongAnswers fires; a gap longer than 2 s drops it back to 0.
    /// </summary>
    [HideInInspector]
    public int numberOfWrongAnswers;


    //for game TA
    private int timeInt;

    //for level Map
    private static Dictionary<string, int> cf;

    /// <summary>
    /// Exposes the countdown's remaining seconds; Awake sets it to 30 and CountdownTimer lowers it
    /// by one per second.
    /// </summary>
    public int TimeInt
    {
        get { return timeInt; }
        set { timeInt = value; }
    }

    /// <summary>
    /// Runs before the delayed StartGame: it resets scores and timers, registers and hides the
    /// menus, and leaves at most one game root active, so nothing is playable until StartGame sets
    /// Variables.startGame.
    /// </summary>
    private void Awake()
    {

        // Stores the current level and world in PlayerPrefs and saves at once, so they persist
        // even if the scene is left without another save.
        PlayerPrefs.SetInt("world2Level", GeneralSettings.world2CurrentLevel);
        PlayerPrefs.SetInt("world", GeneralSettings.currentWorld);
        PlayerPrefs.Save();
        // The array index assumes world2CurrentLevel is within the bounds of
        // world2GameNumberInLevel.
        print("game in level " + GeneralSettings.world2CurrentLevel + ": " + GeneralSettings.world2GameNumberInLevel[GeneralSettings.world2CurrentLevel]);
        startGameTime = 1.25f;
        pointsSum = numberOfHiddenObjects = 0;
        // Empties all four item slot labels; SetAndRemoveText later fills a slot only when
        // ChangeObjectInList finds a slot whose current text matches.
        items.item1text.text = items.item2text.text = items.item3text.text = items.item4text.text = string.Empty;

        timerForWrongAnswers = 0f;
        numberOfWrongAnswers = 0;
        // Animator states are addressed by hash; the string must match the full path of the state
        // in the animator, or the hash matches no state.
        bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");

        // The countdown starts at 30 seconds; StartGame shows this as 00:30 before the first tick.
        timeInt = 30;
        // Initial values of the hint timers: a shown hint lasts 1.5 s, and the idle reminder fires
        // after 10 s. DisableHintAfterSeconds, DisableHint and HintBtnInactivity restore these
        // same values after use.
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;
        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

        /*Initialize disable object*/
        menuManager.disabledObjects = new GameObject[5];
        // The five menus are registered in menuManager.disabledObjects before each is disabled
        // individually, so the menu manager starts with all of them hidden.
        menuManager.disabledObjects[0] = menus.pauseMenu;
        menuManager.disabledObjects[1] = menus.highScoreMenu;
        menuManager.disabledObjects[2] = menus.penaltyPauseMenu;
        menuManager.disabledObjects[3] = menus.gamePlayMenu;
        menuManager.disabledObjects[4] = menus.videoForCoinsMenu;
        menuManager.DisableObject(menus.pauseMenu);
        menuManager.DisableObject(menus.highScoreMenu);
        menuManager.DisableObject(menus.penaltyPauseMenu);
        menuManager.DisableObject(menus.gamePlayMenu);
        menuManager.DisableObject(menus.videoForCoinsMenu);

        /*Initialize game world to level six*/

        games.game1.SetActive(false);   /*Game1*/
        games.game2.SetActive(false);   /*Game2*/
        games.game3.SetActive(false);   /*Game3*/
        games.game4.SetActive(false);   /*Game4*/
        games.game5.SetActive(false);   /*Game5*/
        games.game6.SetActive(false);   /*Game6*/
        games.gameTA.SetActive(false);  /*GameTA*/

        // All seven game roots were switched off above, so exactly one is enabled here: level 0
        // picks game1 to game6 by world2GameNumberInLevel[0], level 1 enables gameTA only when
        // world2GameNumberInLevel[1] is 1, and any other value leaves no game root active.
        if (GeneralSettings.world2CurrentLevel == 0)
        {
            switch (GeneralSettings.world2GameNumberInLevel[0])
            {
                case 1:
                    if (!games.game1.activeSelf) games.game1.SetActive(true);
                    break;
                case 2:
                    if (!games.game2.activeSelf) games.game2.SetActive(true); break;
                case 3:
                    if (!games.game3.activeSelf) games.game3.SetActive(true); break;
                case 4:
                    if (!games.game4.activeSelf) games.game4.SetActive(true); break;
                case 5:
                    if (!games.game5.activeSelf) games.game5.SetActive(true); break;
                case 6:
                    if (!games.game6.activeSelf) games.game6.SetActive(true); break;
            }
        }
        else if (GeneralSettings.world2CurrentLevel == 1)
        {
            switch (GeneralSettings.world2GameNumberInLevel[1])
            {
                case 1:
                    if (!games.gameTA.activeSelf) games.gameTA.SetActive(true); break;//GameTA
            }

        }
        // Invoke calls StartGame by name after startGameTime seconds, so renaming StartGame
        // without updating this string silently stops the level from starting.
        Invoke("StartGame", startGameTime);

        // Only enables the hint button when coins suffice; it never disables it, so the button
        // keeps whatever state the scene gave it otherwise.
        CheckCoinsForHint();

        // Swaps menu music for in-game music; the pause and coin-video paths swap it back the
        // other way.
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
    }

    /// <summary>
    /// StartGame with play time or countdown time
    /// Set Variables.startGame = true
    /// </summary>
    private void StartGame()
    {
        menuManager.ShowMenu(menus.gamePlayMenu);
        // Setting this flag is what lets Update run the game logic and keeps the timer loops
        // running.
        Variables.startGame = true;
        combos.comboFull.fillAmount = 0f;
        // Clears every multiplier and empties the bar so scoring starts at 1x.
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        // Clears the count-up clock; timeInt is not reset here, so the countdown keeps whatever
        // Awake set.
        playTime = 0;
        seconds = 0;
        minutes = 0;

        //Game stuff
        switch (GeneralSettings.world2CurrentLevel)
        {
            // Level 0 counts up from zero, level 1 counts down from timeInt; any other level
            // starts no timer.
            case 0:
                StartCoroutine(Playtimer());
                break;
            case 1:
                // minutes is 0 at this point, so the first frame reads 00:30, matching timeInt's
                // starting value from Awake.
                timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);
                StartCoroutine(CountdownTimer());
                break;

        }
    }

    // Update is called once per frame
    private void Update()
    {
        // While paused, in a menu or before StartGame, the flag is false, so hints, the
        // wrong-answer window and the penalty check are all frozen; only the Escape check below
        // still runs.
        if (Variables.startGame)
        {
            /*if timer to Hint*/
            HintBtnInactivity();

            /*Disable hint 1.5f seconds*/
            DisableHintAfterSeconds();

            /*Wrong answers*/
            if (isWrongAnswer)
                timerForWrongAnswers -= Time.deltaTime;

            // While no window is open the timer sits at 0, so this runs every frame and keeps the
            // count at zero; the count can only grow while a two-second window is still open.
            if (timerForWrongAnswers <= 0f)
            {
                timerForWrongAnswers = 0;
                numberOfWrongAnswers = 0;
                isWrongAnswer = false;
            }

            //Pause menu - 5 wrong answers
            PauseGameOnFiveWrongAnswers();
        }

        //Pause menu - manual pause key Escape
        PauseGameOnBackspace();
    }

    /// <summary>
    /// Checked every frame, even while paused, so Escape can close the pause menu; GetKeyUp fires
    /// once per release, so one press never both pauses and resumes.
    /// </summary>
    private void PauseGameOnBackspace()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape toggles: during play it pauses, otherwise it resumes from the pause menu, and
            // closes the video menu by resuming; the intro, the penalty and the end ignore it.
            if (Variables.startGame)
                PauseGame();
            else if (menus.pauseMenu.activeSelf || menus.videoForCoinsMenu.activeSelf)
                ResumeGame();
        }
    }

    /// <summary>
    /// Play timer
    /// </summary>
    /// <returns></returns>
    private IEnumerator Playtimer()
    {
        // The flag is rechecked only after each one-second wait, so PauseGame and BuyCoins also
        // stop this loop with StopAllCoroutines rather than relying on the flag.
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1);
            playTime++;
            // Worked example: playTime 125 gives seconds 125 % 60 = 5 and minutes (125 / 60) % 60
            // = 2, shown as 02:05. Minutes wrap at 60, so 3600 s shows 00:00.
            seconds = playTime % 60;
            minutes = (playTime / 60) % 60;
            timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }

    /// <summary>
    /// Countdown timer
    /// </summary>
    /// <returns></returns>
    private IEnumerator CountdownTimer()
    {
        // Same loop shape as Playtimer, but it counts timeInt down. Resuming starts a new copy
        // that continues from the current timeInt.
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1);

            if (timeInt > 0)
            {
                // The clock sound plays on the ticks where timeInt is 5, 4, 3, 2 and 1 before the
                // decrement, so five ticks in all.
                if (timeInt <= 5 && timeInt > 0)
                {
                    SoundManager.Instance.ClockPlay();
                }
                timeInt--;
                // Example: timeInt 30 becomes 29, giving seconds 29 and minutes 0, shown as 00:29.
                seconds = timeInt % 60;
                minutes = (timeInt / 60) % 60;
                timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }
            else
            {
                // Once timeInt is 0 the loop does not end; every further second it rewrites 00:00
                // and replays the end sounds, until startGame turns false or the coroutine is
                // stopped.
                timeText.text = string.Format("{0:00}:{1:00}", minutes, timeInt);
                SoundManager.Instance.ClockPlayStop();
                SoundManager.Instance.ClockEndPlay();
            }
        }
    }

    /// <summary>
    /// Check for messages if hint button is available
    /// </summary>
    private void HintBtnInactivity()
    {
        // Three branches, checked in order. While no hint is shown and coins cover a hint, the
        // 10-second idle timer runs down. When it drops below zero, the button animation and sound
        // play once and the timer restarts, so the reminder repeats about every 10 s. If a hint is
        // showing or coins are short, the timer is held at 10.
        if (hints.hintInactivityTime >= 0 && !hints.hintOn && (GeneralSettings.coins >= GeneralSettings.coinsForHint))
        {
            hints.hintInactivityTime -= Time.deltaTime;
        }
        else if (!hints.hintOn && (GeneralSettings.coins >= GeneralSettings.coinsForHint))
        {
            // Plays the default clip of the legacy Animation component on the button holder.
            hints.buttonHintAnimHolder.animation.Play();
            SoundManager.Instance.SoundHintInactivity();
            hints.hintInactivityTime = 10f;
        }
        else if (hints.hintOn || (GeneralSettings.coins < GeneralSettings.coinsForHint))
        {
            hints.hintInactivityTime = 10f;
        }
    }

    /// <summary>
    /// Disable children(Hints)
    /// </summary>
    private void DisableHintAfterSeconds()
    {
        // A shown hint stays visible for hintDisableTime seconds of active play; the countdown
        // pauses with Update whenever startGame is false.
        if (hints.hintOn)
        {
            hints.hintDisableTime -= Time.deltaTime;
            if (hints.hintDisableTime <= 0)
            {
                // hintOn is known to be true inside this block, so toggling it always turns it
                // off.
                hints.hintOn = !hints.hintOn;

                // FindGameObjectsWithTag returns only active objects, which are exactly the hint
                // arrows currently on screen.
                GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
                for (int i = 0; i < hintsArray.Length; i++)
                {
                    hintsArray[i].SetActive(false);
                }
                hints.hintInactivityTime = 10f;
                hints.hintDisableTime = 1.5f;
                // HintTheObject disabled the button when it showed the hint; this turns it back on
                // only if coins still cover another hint.
                CheckCoinsForHint();
            }
        }
    }

    /// <summary>
    /// Disable menu when animator close
    /// </summary>
    /// <param name="animator"></param>
    /// <returns></returns>
    public IEnumerator WaitForAnimation(Animator animator)
    {
        // Yields at least one frame so the animator has entered the menu's state, then waits until
        // layer 0's normalizedTime reaches 1, meaning its current state has played through once,
        // before hiding the game.
        do
        {
            yield return null;
        } while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1);


        // Disable hidden objects parent game
        switch (GeneralSettings.world2CurrentLevel)
        {
            // Disables the same game root that Awake enabled, chosen by the same level and
            // game-number lookup; ResumeGame and the coin-video handlers turn it back on.
            case 0:
                switch (GeneralSettings.world2GameNumberInLevel[0])
                {
                    case 1:
                        if (games.game1.activeSelf) games.game1.SetActive(false); break;
                    case 2:
                        if (games.game2.activeSelf) games.game2.SetActive(false); break;
                    case 3:
                        if (games.game3.activeSelf) games.game3.SetActive(false); break;
                    case 4:
                        if (games.game4.activeSelf) games.game4.SetActive(false); break;
                    case 5:
                        if (games.game5.activeSelf) games.game5.SetActive(false); break;
                    case 6:
                        if (games.game6.activeSelf) games.game6.SetActive(false); break;
                }
                break;
            case 1:
                switch (GeneralSettings.world2GameNumberInLevel[1])
                {
                    case 1: if (games.gameTA.activeSelf) games.gameTA.SetActive(false); break;
                }

                break;
        }

        // This stops every coroutine on this component, including WaitForPauseMenuToClose if a
        // resume is still waiting; PauseGame already stopped the timer loop.
        StopAllCoroutines();
        ResetCombo();
        DisableHint();
        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }

    /// <summary>
    /// Show pause menu
    /// Set Variables.pauseOn = true
    /// Set Variables.startGame = false
    /// </summary>
    public void PauseGame()
    {
        // The order matters. The menu is shown before the flags change. StopAllCoroutines then
        // ends the timer loop and any pending resume wait. Only after that is WaitForAnimation
        // started, because starting it first would stop it immediately.
        menuManager.ShowMenu(menus.pauseMenu);
        Variables.startGame = false;
        Variables.pauseOn = true;
        // playTime and timeInt are kept, so a later resume continues the clock from where it
        // stopped.
        StopAllCoroutines();
        // The game root stays visible until the pause menu's opening animation has played through;
        // only then does WaitForAnimation hide it.
        StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));

        //Unity Ads - Banner
        BannerAndInterstital.Instance.ShowBanner();
    }

    /// <summary>
    /// Resume Game 
    /// close pause menu
    /// </summary>
    public void ResumeGame()
    {
        // The game root is re-enabled at once, but startGame stays false until
        // WaitForPauseMenuToClose sees both the pause and penalty menus inactive, so the timer and
        // Update logic resume only after the menu is gone.
        menuManager.ShowMenu(menus.gamePlayMenu);
        StartCoroutine(WaitForPauseMenuToClose());
        //Game stuff
        switch (GeneralSettings.world2CurrentLevel)
        {
            // Mirrors Awake's choice of game root for the current level and game number; an
            // unmatched number re-enables nothing.
            case 0:
                switch (GeneralSettings.world2GameNumberInLevel[0])
                {
                    //Start Game1
                    case 1:
                        if (!games.game1.activeSelf) games.game1.SetActive(true);
                        break;
                    //Start Game2
                    case 2:
                        if (!games.game2.activeSelf) games.game2.SetActive(true);
                        break;
                    //Start Game3
                    case 3:
                        if (!games.game3.activeSelf) games.game3.SetActive(true);
                        break;
                    //Start Game4
                    case 4:
                        if (!games.game4.activeSelf) games.game4.SetActive(true);
                        break;
                    //Start Game5
                    case 5:
                        if (!games.game5.activeSelf) games.game5.SetActive(true);
                        break;
                    //Start Game6
                    case 6:
                        if (!games.game6.activeSelf) games.game6.SetActive(true);
                        break;
                }
                break;
            case 1:
                switch (GeneralSettings.world2GameNumberInLevel[1])
                {
                    //Start GameTA
                    case 1:
                        if (!games.gameTA.activeSelf) games.gameTA.SetActive(true);

                        break;
                }

                break;
        }

        // Restores in-game music and hides the banner shown by PauseGame.
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();

        //Unity Ads - Hide Banner
        BannerAndInterstital.Instance.HideBanner();
    }

    /// <summary>
    /// Wait for pause menu to close
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitForPauseMenuToClose()
    {
        // Polls once per frame and continues only when neither pauseMenu nor penaltyPauseMenu is
        // active, so a penalty pause also holds the game until its menu closes.
        do
        {
            yield return null;
        } while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);

        // Both flags change together, so Update and the new timer loop see an unpaused game from
        // the same frame on.
        Variables.startGame = true;
        Variables.pauseOn = false;

        switch (GeneralSettings.world2CurrentLevel)
        {
            case 0:
                // PauseGame stopped the timer loops, so a fresh coroutine is needed;
                // playTime, timeInt and the timer text keep their values, so the clock continues
                // rather than restarting.
                StartCoroutine(Playtimer());
                break;
            case 1:
                StartCoroutine(CountdownTimer());
                break;
        }

    }

    /// <summary>
    /// Change the object in list
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void ChangeObjectInList(string key, string value)
    {
        // Slots are checked in order 1 to 4, and only the first slot whose text equals value is
        // replaced. If no slot matches, nothing changes and no entry leaves the dictionary.
        if (items.item1text.text.Equals(value))
        {
            SetAndRemoveText(items.item1text, items.item1AnimHolder);
        }
        else if (items.item2text.text.Equals(value))
        {
            SetAndRemoveText(items.item2text, items.item2AnimHolder);
        }
        else if (items.item3text.text.Equals(value))
        {
            SetAndRemoveText(items.item3text, items.item3AnimHolder);
        }
        else if (items.item4text.text.Equals(value))
        {
            SetAndRemoveText(items.item4text, items.item4AnimHolder);
        }
    }

    /// <summary>
    /// Fills a found item's slot with the next queued name, or clears it when the queue is empty.
    /// The slot text is read from First() before EnableCollider removes that same entry, so this
    /// order is required: swapping the two calls would show the item after the one whose collider
    /// was enabled.
    /// </summary>
    private void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
    {
        /*Set text, play animation, enable collider*/
        if (hiddenObjectsDictionary.Count > 0)
        {
            // Shows the value, not the key, of the next entry; EnableCollider matches on the key.
            itemText.text = hiddenObjectsDictionary.First().Value;
            itemAnimationHolder.animation.Play("ItemsAnimation");
        }
        else
        {
            itemText.text = string.Empty;
            itemAnimationHolder.animation.Play("ItemsDisapearAnimation");
        }
        // On an empty dictionary, EnableCollider does nothing, so the clear-and-disappear path
        // enables no collider.
        EnableCollider();
    }

    /// <summary>
    /// Makes the next queued item clickable by enabling the 2D collider on its scene object, then
    /// removes that entry. The object is found by name through GameObject.Find, which searches
    /// active objects only.
    /// </summary>
    public void EnableCollider()
    {
        if (hiddenObjectsDictionary.Count > 0)
        {
            // Each known key maps to one fixed object name; for example a first key of "Key"
            // enables Object_3's collider. A key not listed here enables nothing.
            switch (hiddenObjectsDictionary.First().Key)
            {
                case "Cherries":
                    GameObject.Find("Object_1").collider2D.enabled = true;
                    break;
                case "Faucet":
                    GameObject.Find("Object_2").collider2D.enabled = true;
                    break;
                case "Key":
                    GameObject.Find("Object_3").collider2D.enabled = true;
                    break;
                case "Rabbit":
                    GameObject.Find("Object_4").collider2D.enabled = true;
                    break;
                case "Lion":
                    GameObject.Find("Object_5").collider2D.enabled = true;
                    break;
                case "Parrot":
                    GameObject.Find("Object_6").collider2D.enabled = true;
                    break;
                case "Sunflower":
                    GameObject.Find("Object_7").collider2D.enabled = true;
                    break;
                case "Fountain Pen":
                    GameObject.Find("Object_8").collider2D.enabled = true;
                    break;
                case "Gift Box":
                    GameObject.Find("Object_9").collider2D.enabled = true;
                    break;
                case "Corn":
                    GameObject.Find("Object_10").collider2D.enabled = true;
                    break;
                case "Fried Egg":
                    GameObject.Find("Object_11").collider2D.enabled = true;
                    break;
                case "Oranges":
                    GameObject.Find("Object_12").collider2D.enabled = true;
                    break;
                case "Binoculars":
                    GameObject.Find("Object_13").collider2D.enabled = true;
                    break;
                case "Red Pepper":
                    GameObject.Find("Object_14").collider2D.enabled = true;
                    break;
                case "Butterfly":
                    GameObject.Find("Object_15").collider2D.enabled = true;
                    break;
                case "Knife":
                    GameObject.Find("Object_16").collider2D.enabled = true;
                    break;
                case "White Roses":
                    GameObject.Find("Object_17").collider2D.enabled = true;
                    break;
                case "Baseball Glove":
                    GameObject.Find("Object_18").collider2D.enabled = true;
                    break;
                case "Cat":
                    GameObject.Find("Object_19").collider2D.enabled = true;
                    break;
                case "Hamburger":
                    GameObject.Find("Object_20").collider2D.enabled = true;
                    break;
                case "Rope":
                    GameObject.Find("Object_21").collider2D.enabled = true;
                    break;
                case "Trumpet":
                    GameObject.Find("Object_22").collider2D.enabled = true;
                    break;
                case "Watermelon":
                    GameObject.Find("Object_23").collider2D.enabled = true;
                    break;
                case "Clock":
                    GameObject.Find("Object_24").collider2D.enabled = true;
                    break;
                case "Crystal Glass":
                    GameObject.Find("Object_25").collider2D.enabled = true;
                    break;
                case "Shovel":
                    GameObject.Find("Object_26").collider2D.enabled = true;
                    break;
                case "Mushroom":
                    GameObject.Find("Object_27").collider2D.enabled = true;
                    break;
                case "Pottery Jar":
                    GameObject.Find("Object_28").collider2D.enabled = true;
                    break;
                case "Angel":
                    GameObject.Find("Object_29").collider2D.enabled = true;
                    break;
                case "Chess Piece":
                    GameObject.Find("Object_30").collider2D.enabled = true;
                    break;
                case "Accordion":
                    GameObject.Find("Object_31").collider2D.enabled = true;
                    break;
                case "Can":
                    GameObject.Find("Object_32").collider2D.enabled = true;
                    break;
                case "Ribbon":
                    GameObject.Find("Object_33").collider2D.enabled = true;
                    break;
                case "Slice of Toast":
                    GameObject.Find("Object_34").collider2D.enabled = true;
                    break;
                case "Crow":
                    GameObject.Find("Object_35").collider2D.enabled = true;
                    break;
                case "Ice Cream":
                    GameObject.Find("Object_36").collider2D.enabled = true;
                    break;
                case "Ladybug":
                    GameObject.Find("Object_37").collider2D.enabled = true;
                    break;
                case "Pears":
                    GameObject.Find("Object_38").collider2D.enabled = true;
                    break;
                case "Wine":
                    GameObject.Find("Object_39").collider2D.enabled = true;
                    break;
                case "Bananas":
                    GameObject.Find("Object_40").collider2D.enabled = true;
                    break;
                case "Pineapple":
                    GameObject.Find("Object_41").collider2D.enabled = true;
                    break;
                case "Necktie":
                    GameObject.Find("Object_42").collider2D.enabled = true;
                    break;


            }
            // Runs whether or not a case matched, so each call consumes exactly one entry.
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
        }
    }

    /// <summary>
    /// Calculate score
    /// Set pointsSum
    /// </summary>
    /// <param name="pointsPerObject"></param>
    public void AddScore(int pointsPerObject)
    {
        // The flags are checked from 2x upward and the first true one sets the multiplier.
        // Example: pointsPerObject 10 with combo3x adds 30; with no flag set it adds 10.
        if (combos.combo2x)
        {
            pointsSum += 2 * pointsPerObject;
        }
        else if (combos.combo3x)
        {
            pointsSum += 3 * pointsPerObject;
        }
        else if (combos.combo4x)
        {
            pointsSum += 4 * pointsPerObject;
        }
        else if (combos.combo5x)
        {
            pointsSum += 5 * pointsPerObject;
        }
        else if (combos.combo6x)
        {
            pointsSum += 6 * pointsPerObject;
        }
        else
        {
            pointsSum += 1 * pointsPerObject;
        }
        // Copies the running total into the shared settings after every addition, so other code
        // reading world2PointsSum sees the latest score.
        GeneralSettings.world2PointsSum = pointsSum;
    }
    /// <summary>
    /// Combo 2x up to 6x
    /// Set combo2x, combo3x, combo4x, combo5x and combo6x
    /// </summary>
    public void FillCombo()
    {
        // Steps the multiplier up on each find. An empty bar starts 2x. A bar that is draining but
        // not empty, with a flag set, moves to the next multiplier and refills. 6x refills and
        // stays at 6x. Example: a find at 0 s gives 2x; another at 1.5 s, with the bar at 0.5,
        // gives 3x. A bar still exactly full matches no branch, so a second find in the same frame
        // changes nothing.
        if (numberOfHiddenObjects > 0)
        {
            //Combo 2x
            if (combos.comboFull.fillAmount == 0)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = true;
            }
            //Combo 3x
            else if (combos.comboFull.fillAmount < 1 && combos.combo2x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = false;
                combos.combo3x = true;
            }
            //Combo 4x
            else if (combos.comboFull.fillAmount < 1 && combos.combo3x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = false;
                combos.combo4x = true;
            }
            //Combo 5x
            else if (combos.comboFull.fillAmount < 1 && combos.combo4x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = combos.combo4x = false;
                combos.combo5x = true;
            }
            //Combo 6x
            else if (combos.comboFull.fillAmount < 1 && combos.combo5x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
            //Combo 6x stays
            else if (combos.comboFull.fillAmount < 1 && combos.combo6x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
        }
        // The correct-find sound and the hint idle reset happen even when numberOfHiddenObjects is
        // zero and the combo is left alone.
        SoundManager.Instance.SoundCorrectPlay();
        hints.hintInactivityTime = 10f;
    }

    /// <summary>
    /// Combo bar empties in 3 seconds
    /// Decrement combo if a combo is active
    /// Set all combos to false if fillAmount = 0
    /// </summary>
    public void ComboByTime()
    {
        /*Combo 2x if true*/
        if (combos.combo2x)
        {
            // Drains one third of the bar per second, so a full bar empties in 3 s. The rate holds
            // only if this runs once per frame; at 60 fps each call removes about 0.0056.
            combos.comboFull.fillAmount -= (1 / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                // When the bar is empty, every flag is cleared, so the next FillCombo starts again
                // at 2x.
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        /*Combo 3x if true*/
        else if (combos.combo3x)
        {
            // Each branch also clears the lower flags, so after this call only the active
            // multiplier's flag and those above it can remain set.
            combos.combo2x = false;
            combos.comboFull.fillAmount -= (1 / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        /*Combo 4x if true*/
        else if (combos.combo4x)
        {
            combos.combo2x = combos.combo3x = false;
            combos.comboFull.fillAmount -= (1 / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }

        }
        /*Combo 5x if true*/
        else if (combos.combo5x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = false;
            combos.comboFull.fillAmount -= (1 / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }

        }
        /*Combo 6x if true*/
        else if (combos.combo6x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
            combos.comboFull.fillAmount -= (1 / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }

        }
        /*No combo active*/
        else
        {
            // With no flag set the bar is not drained, and combo6x is not touched in this branch.
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
        }
    }

    /// <summary>
    /// Add wrong answers
    /// Show wrong answer marker at mouse position
    /// Reset combo
    /// </summary>
    public void WrongAnswer()
    {
        // Each call opens a fresh two-second window and counts one wrong tap; Update closes the
        // window and clears the count when it expires.
        isWrongAnswer = true;
        timerForWrongAnswers = 2f;
        if (timerForWrongAnswers >= 0)
        {
            numberOfWrongAnswers++;
        }

        /*Get mouse position*/
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // The ray's origin is used as the world position under the cursor; only x and y are kept,
        // and z is fixed at 20 for the marker.
        Vector3 mousePos = ray.origin;

        GameObject obj = WrongAnswerObjectPooler.instance.GetPooledObject();

        // An empty pool ends the method here: the tap is already counted, but no marker, sound,
        // combo reset or hint reset happens.
        if (obj == null)
        {
            return;
        }

        obj.transform.position = new Vector3(mousePos.x, mousePos.y, 20f);
        obj.transform.rotation = transform.rotation;
        obj.SetActive(true);
        SoundManager.Instance.SoundWrongPlay();
        // A wrong tap drops any multiplier and hides a showing hint, which also re-enables the
        // hint button.
        ResetCombo();
        DisableHint();
    }

    /// <summary>
    /// Reset wrong answers
    /// Find object array with tag "WrongAnswer"
    /// Loop for every element in array and disable it
    /// </summary>
    public void ResetWrongAnswers()
    {
        // Acts only when some wrong taps are counted. Markers left on screen after Update has
        // already cleared the count are therefore not hidden by this call.
        if (numberOfWrongAnswers > 0)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0;
            isWrongAnswer = false;
            // Only active markers are returned, which are the ones currently shown.
            GameObject[] wrongArray = GameObject.FindGameObjectsWithTag("WrongAnswer");
            if (wrongArray != null)
            {
                for (int i = 0; i < wrongArray.Length; i++)
                {
                    wrongArray[i].SetActive(false);
                }
            }
            else
            {
                Debug.LogWarning("wrongArray is null: " + wrongArray);
            }
        }
    }

    public void PauseGameOnFiveWrongAnswers()
    {
        // Clears the count, window and flag first, so Update does not fire the penalty again on
        // the next frame.
        if (numberOfWrongAnswers >= 5)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0;
            isWrongAnswer = false;
            // PauseGame sets the flags, stops the coroutines and starts WaitForAnimation; its
            // pause menu is then hidden and replaced by the penalty menu.
            PauseGame();

            if (menus.pauseMenu.activeSelf)
                menus.pauseMenu.SetActive(false);

            menuManager.ShowMenu(menus.penaltyPauseMenu);
            // SendMessage calls the method named Start on the penalty menu's script by name,
            // running its setup again each time the penalty is shown.
            scripts.penaltyPauseMenuScript.SendMessage("Start");
        }
    }

    /// <summary>
    /// Set combo2x, combo3x, combo4x, combo5x, combo6x to false and empty the combo bar
    /// </summary>
    public void ResetCombo()
    {
        // Clears all five flags and empties the bar, so the next FillCombo begins at 2x.
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        combos.comboFull.fillAmount = 0;
    }

    /* ************ Hint ************************** */
    /// <summary>
    /// Check coins and buy object to show hidden object
    /// </summary>
    public void Hint()
    {
        // Does nothing paid while a hint is already showing, so a second click cannot spend coins
        // twice; the combo reset and click sound below still run.
        if (!hints.hintOn)
        {
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                //loose coins
                GeneralSettings.coins -= GeneralSettings.coinsForHint;
                PlayerPrefs.SetInt("coins", GeneralSettings.coins);
                PlayerPrefs.Save();

                //loose coins animation
                hints.lostCoinsAnimator.Play(hints.lostCoinsState, -1, 0f);

                //Hint the object
                HintTheObject();
            }
            else
            {
                Debug.LogWarning("coins<: ");

                /*Buy more coins*/
                BuyCoins();

            }
        }

        /*Disable combo*/
        ResetCombo();

        SoundManager.Instance.SoundClickPlay();
    }

    /// <summary>
    /// Find active objects inside hiddenObjects and spawn arrow indicator
    /// </summary>
    private void HintTheObject()
    {
        // Points at the first child of HiddenObjects, in child order, whose 2D collider is
        // enabled; EnableCollider turns those colliders on as items become current.
        GameObject hiddenObjects = GameObject.Find("HiddenObjects");
        if (hiddenObjects != null)
        {

            int hidObjectsCount = hiddenObjects.transform.childCount;
            for (int i = 0; i < hidObjectsCount; i++)
            {
                if (hiddenObjects.transform.GetChild(i).collider2D.enabled)
                {
                    GameObject obj = HintObjectPooler.instance.GetPooledObject();

                    // An empty hint pool ends the search without setting hintOn, so no hint timer
                    // starts.
                    if (obj == null)
                    {
                        return;
                    }

                    // Setting hintOn starts the 1.5 s countdown in DisableHintAfterSeconds and
                    // holds the idle reminder.
                    hints.hintOn = true;
                    obj.transform.position = new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x, hiddenObjects.transform.GetChild(i).transform.position.y, 20f);
                    obj.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;
                    obj.SetActive(true);

                    /*Disable button after click*/
                    if (obj.activeInHierarchy)
                    {
                        DisableBtnHint();
                    }
                    // Only one arrow is placed per hint, on the first matching child.
                    break;/*Stop the loop after instantiate*/
                }
            }
        }
        else
        {
            Debug.LogWarning("hiddenObjects is null: " + hiddenObjects);
        }
    }

    /// <summary>
    /// Disable the hint after 1.5 seconds
    /// Or call it from other script
    /// </summary>
    public void DisableHint()
    {
        // Resets both hint timers and hides every active hint arrow. Unlike CheckCoinsForHint, it
        // re-enables the button regardless of coins; a click with too few coins then goes to
        // BuyCoins.
        hints.hintOn = false;
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;
        GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
        if (hintsArray != null)
        {
            for (int i = 0; i < hintsArray.Length; i++)
            {
                hintsArray[i].SetActive(false);
            }
            //Enable btnHint
            EnableBtnHint();
        }
        else
        {
            Debug.LogWarning("hintsArray is null: " + hintsArray);
        }
    }

    /// <summary>
    /// Enable [btnHint] if coins >= coinsForHint
    /// </summary>
    private void CheckCoinsForHint()
    {
        // With too few coins the button is left in its current state.
        if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            EnableBtnHint();
        }
    }

    private void EnableBtnHint()
    {
        hints.btnHint.interactable = true;
    }

    private void DisableBtnHint()
    {
        hints.btnHint.interactable = false;
    }
    /* ************ Hint End ************************** */

    /// <summary>
    /// Pause the game 
    /// Set menu[videoForCoinsMenu active]
    /// </summary>
    private void BuyCoins()
    {
        // Works like PauseGame, but it shows the coin-video menu and hides the game root at once
        // instead of after an animation. Only UnityException is caught, and it is logged.
        try
        {
            menuManager.ShowMenu(menus.videoForCoinsMenu);

            Variables.startGame = false;
            Variables.pauseOn = true;
            // Ends the running timer loop; VideoForCoinsYes and VideoForCoinsNo each start a new
            // one.
            StopAllCoroutines();

            // Disable hidden objects parent game
            switch (GeneralSettings.world2CurrentLevel)
            {
                case 0:
                    switch (GeneralSettings.world2GameNumberInLevel[0])
                    {
                        case 1:
                            if (games.game1.activeSelf) games.game1.SetActive(false); break;
                        case 2:
                            if (games.game2.activeSelf) games.game2.SetActive(false); break;
                        case 3:
                            if (games.game3.activeSelf) games.game3.SetActive(false); break;
                        case 4:
                            if (games.game4.activeSelf) games.game4.SetActive(false); break;
                        case 5:
                            if (games.game5.activeSelf) games.game5.SetActive(false); break;
                        case 6:
                            if (games.game6.activeSelf) games.game6.SetActive(false); break;
                    }
                    break;
                case 1:
                    switch (GeneralSettings.world2GameNumberInLevel[1])
                    {
                        case 1: if (games.gameTA.activeSelf) games.gameTA.SetActive(false); break;
                    }

                    break;
            }

            // Clears the multiplier and any showing hint before the menu takes over.
            ResetCombo();
            DisableHint();
            SoundManager.Instance.BackgroundMusicStop();
            SoundManager.Instance.BackgroundMenuMusicPlay();
            SoundManager.Instance.SoundClickPlay();
        }
        catch (UnityException ex)
        {
            Debug.LogError("ex.Message: " + ex.Message);
        }
    }

    /// <summary>
    /// Button[videoForCoinsYes] click and 
    /// call UnityAds->WatcUnityAdsVideoForCoins
    /// Set Variables.startGame = true
    /// Set Variables.pauseOn = false
    /// Set menu[gamePlayMenu] active
    /// </summary>
    public void VideoForCoinsYes()
    {
        //Watch video for coins
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();
        // The ad call comes first; the flags, game root and timer are then restored exactly as in
        // VideoForCoinsNo.
        Variables.startGame = true;
        Variables.pauseOn = false;

        // Enable hidden objects parent game 
        switch (GeneralSettings.world2CurrentLevel)
        {
            case 0:
                switch (GeneralSettings.world2GameNumberInLevel[0])
                {
                    case 1:
                        if (!games.game1.activeSelf) games.game1.SetActive(true); break;
                    case 2:
                        if (!games.game2.activeSelf) games.game2.SetActive(true); break;
                    case 3:
                        if (!games.game3.activeSelf) games.game3.SetActive(true); break;
                    case 4:
                        if (!games.game4.activeSelf) games.game4.SetActive(true); break;
                    case 5:
                        if (!games.game5.activeSelf) games.game5.SetActive(true); break;
                    case 6:
                        if (!games.game6.activeSelf) games.game6.SetActive(true); break;
                }
                // BuyCoins stopped the earlier loop, so the new timer is the only one.
                StartCoroutine(Playtimer());
                break;
            case 1:
                switch (GeneralSettings.world2GameNumberInLevel[1])
                {
                    case 1:
                        if (!games.gameTA.activeSelf) games.gameTA.SetActive(true);
                        break;
                }
                // The countdown restarts from the current timeInt, so the time left before the
                // coin menu is kept.
                StartCoroutine(CountdownTimer());
                break;
        }

        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
        SoundManager.Instance.SoundClickPlay();
        // The gameplay menu is shown last, after the game root and timer are already restored.
        menuManager.ShowMenu(menus.gamePlayMenu);
    }

    /// <summary>
    /// Button[videoForCoinsNo] click 
    /// Set Variables.startGame = true
    /// Set Variables.pauseOn = false
    /// Set menu[gamePlayMenu] active
    /// </summary>
    public void VideoForCoinsNo()
    {
        // Resumes straight away, without waiting on any menu, because startGame is set here
        // directly rather than through WaitForPauseMenuToClose.
        Variables.startGame = true;
        Variables.pauseOn = false;

        // Enable hidden objects parent game
        switch (GeneralSettings.world2CurrentLevel)
        {
            case 0:
                switch (GeneralSettings.world2GameNumberInLevel[0])
                {
                    case 1:
                        if (!games.game1.activeSelf) games.game1.SetActive(true); break;
                    case 2:
                        if (!games.game2.activeSelf) games.game2.SetActive(true); break;
                    case 3:
                        if (!games.game3.activeSelf) games.game3.SetActive(true); break;
                    case 4:
                        if (!games.game4.activeSelf) games.game4.SetActive(true); break;
                    case 5:
                        if (!games.game5.activeSelf) games.game5.SetActive(true); break;
                    case 6:
                        if (!games.game6.activeSelf) games.game6.SetActive(true); break;
                }
                // playTime was kept through the coin menu, so the clock continues from where
                // BuyCoins stopped it.
                StartCoroutine(Playtimer());
                break;
            case 1:
                switch (GeneralSettings.world2GameNumberInLevel[1])
                {
                    case 1:
                        if (!games.gameTA.activeSelf) games.gameTA.SetActive(true);
                        break;
                }
                StartCoroutine(CountdownTimer());
                break;
        }

        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
        SoundManager.Instance.SoundClickPlay();
        menuManager.ShowMenu(menus.gamePlayMenu);
    }


    /// <summary>
    /// Checkout if you hit the object with the ray
    /// If hit, then 
    /// return tranform name of the collider 
    /// </summary>
    /// <returns></returns>
    public string RaycastFunct2D(Vector3 v)
    {
        // Converts the screen point to world space, dropping z, and casts a zero-length ray, which
        // hits a collider lying under that point. Disabled colliders are never hit, so an item
        // whose collider EnableCollider has not turned on returns an empty string, as does a tap
        // on nothing.
        Vector2 touchPos = Camera.main.ScreenToWorldPoint(v);
        RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);
        if (hit.collider != null)
        {
            return hit.transform.name;
        }
        return string.Empty;
    }
}
