/*
 * Runs one round of a hidden-object game for levels 3 and 4. Awake resets score, hint and
 * wrong-answer state, hides every menu and game root, activates the one game chosen by
 * GeneralSettings.gameNumberInLevel and schedules StartGame. StartGame sets the shared
 * Variables.startGame flag, which gates Update and keeps the timer coroutine looping: level 3
 * counts play time up, level 4 counts timeInt down. The pause, penalty and video-for-coins paths
 * clear that flag, stop every coroutine and hide the game, and the matching resume paths set it
 * again and start a new timer. AddScore, FillCombo, ComboByTime, WrongAnswer, Hint and
 * ChangeObjectInList are public entry points this class does not call itself; they share the combo
 * flags, hint timers and the hiddenObjectsDictionary queue.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;

/// <summary>
/// Unity calls Awake once, Update every frame and the coroutines between frames, all on one thread,
/// so the shared fields below change only between those callbacks and never concurrently.
/// </summary>
public class GameControllerLevelThree : MonoBehaviour
{
    #region Class References
    /// <summary>
    /// Holders for scene objects, assigned from outside the class. Awake dereferences items,
    /// bingos, hints, menuManager, menus and games with no null check, so every one must be set
    /// before the scene starts.
    /// </summary>
    public ScriptsL8 scripts;
    public ItemsL8 items;
    public CombosL8 combos;
    public GamesL8 games;
    public MenusL8 menus;
    public HintL8 hints;
    public BingoL8 bingos;
    public MenuManager menuManager;
    #endregion Class References

    #region Level3 Variables
    /// <summary>
    /// Running score. AddScore adds to it and copies the total into GeneralSettings.pointsSum, so
    /// the two stay equal after each call.
    /// </summary>
    [HideInInspector]
    public int pointsSum;
    /// <summary>
    /// Seconds elapsed in a level-3 round. Only StartGame zeroes it, so a pause and resume keeps
    /// counting from the value it had.
    /// </summary>
    private int playTime;
    /// <summary>
    /// Display fields shared by both timers. Playtimer derives them from playTime and
    /// CountdownTimer from timeInt.
    /// </summary>
    private int minutes, seconds;
    public Text timeText;

    // separate item textandholder
    private GameObject item1, item2, item3, item4;
    private Text item1text, item2text, item3text, item4text;

    /// <summary>
    /// Zeroed in Awake. FillCombo advances the multiplier only while this is above zero.
    /// </summary>
    [HideInInspector]
    public int numberOfHiddenObjects;

    /// <summary>
    /// Queue of objects waiting to take a freed list slot. The key is matched in EnableCollider to
    /// choose which scene object becomes tappable, and the value is the text written into the slot;
    /// only the first entry is consumed at a time.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, string> hiddenObjectsDictionary;

    [HideInInspector]
    public float startGameTime;

    // timerForWrongAnswers and wrongAnswer primarly for 5 wrongs and pause
    [HideInInspector]
    public float timerForWrongAnswers;
    /// <summary>
    /// While true, Update drains timerForWrongAnswers. When it reaches zero the streak count is
    /// cleared, so five wrong taps lead to a penalty only if each lands within 2 seconds of the one
    /// before; a gap of 2.5 seconds after the third wrong tap resets the count to 0.
    /// </summary>
    private bool isWrongAnswer;
    [HideInInspector]
    public int numberOfWrongAnswers;

    /// <summary>
    /// Remaining seconds of the level-4 countdown, exposed through TimeInt. Awake sets it to 30 and
    /// StartGame does not reset it, so resuming continues from what is left.
    /// </summary>
    private int timeInt;
    #endregion Level3 Variables

    #region Level3 Methods
    public int TimeInt
    {
        get { return timeInt; }
        set { timeInt = value; }
    }

    /// <summary>
    /// Prepares the round before any Start runs: saves the level, clears state, registers and hides
    /// the menus, shows one game root, then schedules StartGame and switches music.
    /// </summary>
    void Awake()
    {
        // The current level is written to PlayerPrefs and flushed to disk at once.
        PlayerPrefs.SetInt("level", GeneralSettings.currentLevel);
        PlayerPrefs.Save();
        print("game in level " + GeneralSettings.currentLevel + ": " + GeneralSettings.gameNumberInLevel[GeneralSettings.currentLevel]);
        // Delay in seconds that the Invoke below waits before play begins.
        startGameTime = 1.25f;
        pointsSum = numberOfHiddenObjects = 0;
        // All four list slots start empty; ChangeObjectInList fills a slot only when its text
        // matches the value it is given.
        items.item1text.text = items.item4text.text = items.item3text.text = items.item2text.text = string.Empty;
        numberOfWrongAnswers = 0;
        // Animator state hashes are computed once here so the animators can be driven by integer
        // instead of by name.
        bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");
        timeInt = 30;
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;
        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");
        // The five menus are registered with menuManager and then each is disabled through it, so
        // no menu covers the game before StartGame shows the gameplay menu.
        menuManager.disabledObjects = new GameObject[5];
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
        // Every game root is deactivated first so that at most one is active after the switch; a
        // game number outside the cases leaves none shown.
        games.game1.SetActive(false);
        games.game2.SetActive(false);
        games.game3.SetActive(false);
        games.game4.SetActive(false);
        games.game5.SetActive(false);
        games.game6.SetActive(false);
        games.gameTA.SetActive(false);
        // Level 3 picks one of six game roots and level 4 has only the single gameTA root. The
        // same selection is repeated in WaitForAnimation, ResumeGame, BuyCoins, VideoForCoinsYes
        // and VideoForCoinsNo, so any new game must be added to all of them.
        if (GeneralSettings.currentLevel == 3)
        {
            switch (GeneralSettings.gameNumberInLevel[3])
            {
                case 1:
                    if (!games.game1.activeSelf) { games.game1.SetActive(true); }
                    break;
                case 2:
                    if (!games.game2.activeSelf) { games.game2.SetActive(true); }
                    break;
                case 3:
                    if (!games.game3.activeSelf) { games.game3.SetActive(true); }
                    break;
                case 4:
                    if (!games.game4.activeSelf) { games.game4.SetActive(true); }
                    break;
                case 5:
                    if (!games.game5.activeSelf) { games.game5.SetActive(true); }
                    break;
                case 6:
                    if (!games.game6.activeSelf) { games.game6.SetActive(true); }
                    break;
            }
        }
        else if (GeneralSettings.currentLevel == 4)
        {
            switch (GeneralSettings.gameNumberInLevel[4])
            {
                case 1:
                    if (!games.gameTA.activeSelf) { games.gameTA.SetActive(true); }
                    break;
            }
        }

        // Invoke finds StartGame by its name string, so renaming that method silently stops the
        // round from starting; it fires after 1.25 seconds.
        Invoke("StartGame", startGameTime);
        // Turns the hint button on when coins suffice; if they do not, the button keeps the
        // interactable state it already had.
        CheckCoinsForHint();
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
    }
    #region START GAME
    /// <summary>
    /// Begins play after the intro delay: shows the gameplay menu, sets the flag that Update and
    /// the timers depend on, clears the combo and starts the level's timer.
    /// </summary>
    void StartGame()
    {
        menuManager.ShowMenu(menus.gamePlayMenu);
        Variables.startGame = true;
        // An empty bar with no multiplier flag set is the state FillCombo reads as "no combo yet".
        combos.comboFull.fillAmount = 0f;
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        playTime = 0;
        seconds = 0;
        minutes = 0;


        // Level 3 counts elapsed time up from 00:00. Level 4 first shows 00:30 and then counts
        // down from timeInt, one second per tick.
        if (GeneralSettings.currentLevel == 3)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 4)
        {
            timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);
            StartCoroutine(CountdownTimer());
        }
    }
    #endregion START GAME

    /// <summary>
    /// Hint timing and the wrong-answer streak run only while play is active, but Escape is checked
    /// every frame so it can also resume from a menu.
    /// </summary>
    void Update()
    {
        if (Variables.startGame)
        {
            HintBtnInactivity();
            DisableHintAfterSeconds();

            // timerForWrongAnswers is still 0 when no wrong tap has happened, so the block below
            // runs each frame and keeps the streak at zero until WrongAnswer sets a 2-second
            // window.
            if (isWrongAnswer)
                timerForWrongAnswers -= Time.deltaTime;

            if (timerForWrongAnswers <= 0)
            {
                timerForWrongAnswers = 0;
                numberOfWrongAnswers = 0;
                isWrongAnswer = false;
            }

            // Checked after the window test, so a fifth wrong tap that arrives within the window
            // triggers the penalty on this frame.
            PauseGameOnFiveWrongAnswers();
        }

        PauseGameOnBackspace();
    }

    #region PAUSE GAME ON BACKSPACE
    void PauseGameOnBackspace()
    {
        // Escape (the Android back button) pauses running play, and resumes it from the pause menu
        // or the video-for-coins menu; the intro, the penalty and the end of the level ignore it.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Play running means pause; otherwise only the pause menu or the video-for-coins menu
            // being open leads to resume.
            if (Variables.startGame)
            { PauseGame(); }
            else if (menus.pauseMenu.activeSelf || menus.videoForCoinsMenu.activeSelf)
            { ResumeGame(); }
        }
    }
    #endregion PAUSE GAME ON BACKSPACE

    #region START TIMER
    /// <summary>
    /// Waits one second, increments playTime and redraws the clock. Example: playTime 125 gives
    /// seconds 125 % 60 = 5 and minutes 2, shown as 02:05. Minutes wrap at 60, so 3600 seconds
    /// shows 00:00.
    /// </summary>
    IEnumerator Playtimer()
    {
        // The flag is read only after each one-second wait, so clearing startGame ends the loop at
        // its next tick; the pause paths also stop it outright with StopAllCoroutines.
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1);
            playTime++;
            seconds = playTime % 60;
            minutes = (playTime / 60) % 60;
            timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
        yield break;
    }
    #endregion START TIMER

    #region START DOWN TIMER
    /// <summary>
    /// Each second the remaining time drops by one and the clock is redrawn. Example: timeInt 30
    /// becomes 29 and shows 00:29; timeInt 75 would show 01:15.
    /// </summary>
    IEnumerator CountdownTimer()
    {
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1);
            if (timeInt > 0)
            {
                // The clock sound plays on the ticks where timeInt is 5 down to 1 before the
                // decrement, so it accompanies the displays 00:04 through 00:00.
                if (timeInt <= 5 && timeInt > 0)
                {
                    SoundManager.Instance.ClockPlay();
                }
                timeInt--;
                seconds = timeInt % 60;
                minutes = (timeInt / 60) % 60;
                timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }
            else
            {
                // Once time is out the loop keeps running while startGame stays true, redrawing
                // 00:00 and replaying the end sound every second until something clears the flag.
                timeText.text = string.Format("{0:00}:{1:00}", minutes, timeInt);
                SoundManager.Instance.ClockPlayStop();
                SoundManager.Instance.ClockEndPlay();
            }
        }
        yield break;
    }
    #endregion START DOWN TIMER

    #region HINT ACTIVITY

    #region START INACTIVITY
    /// <summary>
    /// Nudges the player toward the hint button. While a hint is affordable and none is showing,
    /// the 10-second counter drains each frame; the first frame it is below zero plays the button
    /// animation and sound and refills it to 10. FillCombo also refills it, so the nudge comes only
    /// after 10 seconds without a correct find.
    /// </summary>
    void HintBtnInactivity()
    {
        if (hints.hintInactivityTime >= 0 && !hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime -= Time.deltaTime;
        }
        else if (!hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            // Plays the default clip of the button holder's Animation component.
            hints.buttonHintAnimHolder.animation.Play();
            SoundManager.Instance.SoundHintInactivity();
            hints.hintInactivityTime = 10f;
        }
        else if (hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint)
        {
            // A visible hint or too few coins holds the counter at 10, so the countdown restarts
            // in full once a hint becomes affordable again.
            hints.hintInactivityTime = 10f;
        }
    }
    #endregion START INACTIVITY

    // hide hint after seconds
    #region STOP ACTIVITY
    void DisableHintAfterSeconds()
    {
        // Keeps a shown hint on screen for 1.5 seconds, then hides every active object tagged
        // Hint, restores both timers to their defaults and re-enables the button only if coins
        // still cover another hint.
        if (hints.hintOn)
        {
            hints.hintDisableTime -= Time.deltaTime;

            if (hints.hintDisableTime <= 0f)
            {
                // Inside this branch hintOn is true, so the toggle always sets it to false.
                hints.hintOn = !hints.hintOn;
                GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
                for (int i = 0; i < hintsArray.Length; i++)
                {
                    hintsArray[i].SetActive(false);
                }
                hints.hintInactivityTime = 10f;
                hints.hintDisableTime = 1.5f;
                CheckCoinsForHint();
            }
        }
    }
    #endregion STOP ACTIVITY

    #endregion HINT ACTIVITY

    #region ANIMATION FOR WIN & LOSE
    /// <summary>
    /// Polls once per frame until the current state on layer 0 has played through (normalizedTime 1
    /// or more), then hides the active game root and resets the round state. The do-while waits at
    /// least one frame, so the first check sees the animator after the menu was shown.
    /// </summary>
    public IEnumerator WaitForAnimation(Animator animator)
    {
        do
        {
            //Skip frame and come back in the next Update.
            yield return null;
        }
        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f);
        if (GeneralSettings.currentLevel == 3)
        {
            switch (GeneralSettings.gameNumberInLevel[3])
            {
                case 1:
                    if (games.game1.activeSelf) { games.game1.SetActive(false); }
                    break;
                case 2:
                    if (games.game2.activeSelf) { games.game2.SetActive(false); }
                    break;
                case 3:
                    if (games.game3.activeSelf) { games.game3.SetActive(false); }
                    break;
                case 4:
                    if (games.game4.activeSelf) { games.game4.SetActive(false); }
                    break;
                case 5:
                    if (games.game5.activeSelf) { games.game5.SetActive(false); }
                    break;
                case 6:
                    if (games.game6.activeSelf) { games.game6.SetActive(false); }
                    break;
            }
        }
        else if (GeneralSettings.currentLevel == 4)
        {
            switch (GeneralSettings.gameNumberInLevel[4])
            {
                case 1:
                    if (games.gameTA.activeSelf) { games.gameTA.SetActive(false); }
                    break;
            }
        }

        // Stops every coroutine on this behaviour, including this coroutine itself. PauseGame
        // already stopped the timer, so resuming has to start a fresh one, which
        // WaitForPauseMenuToClose does once the pause menus are gone.
        StopAllCoroutines();
        // Combo and hint are cleared so nothing carries over into the resumed round, and menu
        // music replaces the game music.
        ResetCombo();
        DisableHint();
        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }
    #endregion ANIMATION FOR WIN & LOSE

    #region PAUSE GAME
    /// <summary>
    /// Shows the pause menu and stops play at once; hiding the game waits for the menu's animation.
    /// </summary>
    public void PauseGame()
    {
        menuManager.ShowMenu(menus.pauseMenu);
        Variables.startGame = false;
        Variables.pauseOn = true;
        // The running timer stops at once. The game objects are hidden only after the pause menu
        // animation finishes, inside WaitForAnimation.
        StopAllCoroutines();
        StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));
        // A banner ad is shown while paused; ResumeGame hides it again.
        BannerAndInterstital.Instance.ShowBanner();
    }
    #endregion PAUSE GAME

    #region RESUME GAME
    /// <summary>
    /// The gameplay menu and game root come back immediately, but play flags and the timer are
    /// restored only by WaitForPauseMenuToClose once both pause menus are inactive.
    /// </summary>
    public void ResumeGame()
    {
        menuManager.ShowMenu(menus.gamePlayMenu);
        StartCoroutine(WaitForPauseMenuToClose());

        if (GeneralSettings.currentLevel == 3)
        {
            switch (GeneralSettings.gameNumberInLevel[3])
            {
                case 1:
                    if (!games.game1.activeSelf) { games.game1.SetActive(true); }
                    break;
                case 2:
                    if (!games.game2.activeSelf) { games.game2.SetActive(true); }
                    break;
                case 3:
                    if (!games.game3.activeSelf) { games.game3.SetActive(true); }
                    break;
                case 4:
                    if (!games.game4.activeSelf) { games.game4.SetActive(true); }
                    break;
                case 5:
                    if (!games.game5.activeSelf) { games.game5.SetActive(true); }
                    break;
                case 6:
                    if (!games.game6.activeSelf) { games.game6.SetActive(true); }
                    break;
            }
        }
        else if (GeneralSettings.currentLevel == 4)
        {
            switch (GeneralSettings.gameNumberInLevel[4])
            {
                case 1:
                    if (!games.gameTA.activeSelf) { games.gameTA.SetActive(true); }
                    break;
            }
        }
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
        BannerAndInterstital.Instance.HideBanner();
    }
    #endregion RESUME GAME

    #region WAIT FOR PAUSE MENU TO CLOSE
    /// <summary>
    /// Checks every frame, for as long as it takes, until neither the pause menu nor the penalty
    /// menu is active. Checking the penalty menu too keeps play from restarting while a penalty is
    /// still showing.
    /// </summary>
    IEnumerator WaitForPauseMenuToClose()
    {
        do
        {
            yield return null;
        } while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf); // Wait until the pause menus are closed

        // Play restarts before the timer so the new coroutine's while test passes on its first
        // tick.
        Variables.startGame = true;
        Variables.pauseOn = false;

        if (GeneralSettings.currentLevel == 3)
        { StartCoroutine(Playtimer()); }
        else
        if (GeneralSettings.currentLevel == 4)
        {
            StartCoroutine(CountdownTimer());
        }
    }
    #endregion WAIT FOR PAUSE MENU TO CLOSE

    #region CHANGE OBJECT IN LIST TO BE HIDDEN
    /// <summary>
    /// Refills the first of the four slots whose text equals value; if no slot matches, nothing
    /// changes and the queue is not touched. Checks run in slot order 1 to 4.
    /// </summary>
    public void ChangeObjectInList(string key, string value)
    {
        // check which text item has the value (animal)
        if (items.item1text.text.Equals(value))
        { SetAndRemoveText(items.item1text, items.item1AnimHolder); }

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
    /// Gives a freed slot the next queued object, or empties it when the queue is empty. The slot
    /// text is read from the first entry before EnableCollider removes that same entry, so the text
    /// shown and the collider switched on belong to one object. Example: first entry ("Spoon",
    /// "Spoon") sets the text to Spoon, enables Object_5's collider and removes Spoon from the
    /// queue.
    /// </summary>
    private void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
    {
        if (hiddenObjectsDictionary.Count > 0)
        {
            itemText.text = hiddenObjectsDictionary.First().Value;   // get item in dictionary
            // The clip names passed to Play must exist on that Animation component.
            itemAnimationHolder.animation.Play("ItemsAnimation");
        }
        else
        {
            itemText.text = string.Empty;
            itemAnimationHolder.animation.Play("ItemsDisapearAnimation");
        }
        EnableCollider();
    }
    /// <summary>
    /// Enable collider on hidden objects based on added dictionary after answering right
    /// </summary>
    public void EnableCollider()
    {
        // Makes the first queued object tappable by enabling the Collider2D on its scene object,
        // named Object_1 to Object_42 by label. The named object must be active and carry a
        // Collider2D, or the chained call throws.
        if (hiddenObjectsDictionary.Count > 0)
        {
            // A key with no matching case enables nothing, yet it is still removed below.
            switch (hiddenObjectsDictionary.First().Key)
            {
                case "Bow Tie":
                    GameObject.Find("Object_1").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Grape":
                    GameObject.Find("Object_2").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Padlock":
                    GameObject.Find("Object_3").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pocket Watch":
                    GameObject.Find("Object_4").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Spoon":
                    GameObject.Find("Object_5").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Christmas Ornament":
                    GameObject.Find("Object_6").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Dart":
                    GameObject.Find("Object_7").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pipe":
                    GameObject.Find("Object_8").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Blue Bottle":
                    GameObject.Find("Object_9").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Bell":
                    GameObject.Find("Object_10").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Butterfly":
                    GameObject.Find("Object_11").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Wrench":
                    GameObject.Find("Object_12").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Paintbrush":
                    GameObject.Find("Object_13").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Goblet":
                    GameObject.Find("Object_14").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Glass":
                    GameObject.Find("Object_15").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Shuttlecock":
                    GameObject.Find("Object_16").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Cameo":
                    GameObject.Find("Object_17").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Gnome":
                    GameObject.Find("Object_18").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Apples":
                    GameObject.Find("Object_19").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pea Pod":
                    GameObject.Find("Object_20").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Shaving Brush":
                    GameObject.Find("Object_21").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Angel Statue":
                    GameObject.Find("Object_22").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Hamburger":
                    GameObject.Find("Object_23").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Frog":
                    GameObject.Find("Object_24").GetComponent<Collider2D>().enabled = true;
                    break;
                case "White Roses":
                    GameObject.Find("Object_25").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Golden Flower":
                    GameObject.Find("Object_26").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Kiwi":
                    GameObject.Find("Object_27").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Cactus":
                    GameObject.Find("Object_28").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Crown":
                    GameObject.Find("Object_29").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Daisy":
                    GameObject.Find("Object_30").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Acorns":
                    GameObject.Find("Object_31").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Key":
                    GameObject.Find("Object_32").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Hairpin":
                    GameObject.Find("Object_33").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Gift Box":
                    GameObject.Find("Object_34").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Ring":
                    GameObject.Find("Object_35").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Peel":
                    GameObject.Find("Object_36").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Cherries":
                    GameObject.Find("Object_37").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Rabbits":
                    GameObject.Find("Object_38").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Flower Pot":
                    GameObject.Find("Object_39").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pear":
                    GameObject.Find("Object_40").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pineapple":
                    GameObject.Find("Object_41").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Hand Fan":
                    GameObject.Find("Object_42").GetComponent<Collider2D>().enabled = true;
                    break;
            }
            // Removal follows the switch, so each call consumes exactly one entry whenever the
            // queue is not empty.
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key); //Remove it so we dont Enable the same collider for same object
        }
    }
    #endregion CHANGE OBJECT IN LIST TO BE HIDDEN

    #region ADD SCORE
    /// <summary>
    /// Applies the multiplier of the first combo flag found, checked from 2x to 6x, falling back to
    /// 1x. Example: combo3x set and 10 points per object adds 30 to pointsSum.
    /// </summary>
    public void AddScore(int pointsPerObject)
    {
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
        GeneralSettings.pointsSum = pointsSum;
    }
    #endregion ADD SCORE

    #region FILL COMBO
    /// <summary>
    /// Each correct find refills the bar to 1 and steps the multiplier from none to 2x, 3x, 4x, 5x,
    /// then 6x, where it stays. A step needs the bar below 1, meaning it has drained since the last
    /// fill. Example: first find sets 2x; at a drain of one third per second, the next find within
    /// 3 seconds gives 3x, while after 3 seconds the flags clear and the next find starts again at
    /// 2x.
    /// </summary>
    public void FillCombo()
    {
        // The correct-answer sound and the reset of the hint nudge happen on every call, even when
        // no combo step is taken.
        if (numberOfHiddenObjects > 0)
        {
            if (combos.comboFull.fillAmount == 0)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo2x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = false;
                combos.combo3x = true;

            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo3x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = false;
                combos.combo4x = true;

            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo4x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = false;
                combos.combo5x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo5x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo6x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
        }
        SoundManager.Instance.SoundCorrectPlay();
        hints.hintInactivityTime = 10f;
    }
    #endregion FILL COMBO

    #region COMBO BY TIME
    /// <summary>
    /// Meant to run each frame: drains the bar by one third per second, so a full bar empties in
    /// about 3 seconds, and clears every multiplier flag when it hits zero. Image.fillAmount is
    /// clamped to 0..1, so the bar stops at 0.
    /// </summary>
    public void ComboByTime()
    {
        if (combos.combo2x)
        {
            combos.comboFull.fillAmount -= 0.333333333f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo3x)
        {
            combos.combo2x = false;
            combos.comboFull.fillAmount -= 0.333333333f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo4x)
        {
            combos.combo2x = combos.combo3x = false;
            combos.comboFull.fillAmount -= 0.333333333f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo5x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = false;
            combos.comboFull.fillAmount -= 0.333333333f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo6x)
        {
            combos.combo2x = combos.combo3x =combos.combo4x = combos.combo5x = false;
            combos.comboFull.fillAmount -= 0.333333333f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x =combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else
        {
            // With no multiplier active the bar is not drained.
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
        }
    }
    #endregion COMBO BY TIME

    #region WRONGS ANSWERS
    /// <summary>
    /// Records a wrong tap: opens a fresh 2-second streak window, counts it, drops a pooled marker
    /// at the tapped point, plays the wrong sound and clears both combo and hint.
    /// </summary>
    public void WrongAnswer()
    {
        isWrongAnswer = true;
        timerForWrongAnswers = 2;
        if (timerForWrongAnswers >= 0)
            numberOfWrongAnswers++;
        // wrong answer:
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Only x and y of the ray origin are used; the marker is placed at depth 20 and copies
        // this object's rotation.
        Vector3 pos = ray.origin;
        GameObject wrongPointer = WrongAnswerObjectPooler.instance.GetPooledObject();
        // If the pool has no free marker the method returns here, so the sound, combo reset and
        // hint removal are skipped for that tap, though the streak was already counted.
        if (wrongPointer == null)
        { return; }
        wrongPointer.transform.position = new Vector3(pos.x, pos.y, 20f);
        wrongPointer.transform.rotation = transform.rotation;
        wrongPointer.SetActive(true);

        SoundManager.Instance.SoundWrongPlay();
        ResetCombo();
        DisableHint();
    }
    /// <summary>
    /// Clears the streak and hides every active object tagged WrongAnswer, but only when at least
    /// one wrong tap is counted.
    /// </summary>
    public void ResetWrongAnswers()
    {
        if (numberOfWrongAnswers > 0)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0;
            isWrongAnswer = false;
            GameObject[] wrongArray = GameObject.FindGameObjectsWithTag("WrongAnswer");
            if (wrongArray != null)
            {
                for (int i = 0; i < wrongArray.Length; i++) { wrongArray[i].SetActive(false); }
            }
            else { Debug.LogWarning("wrongArray is null: " + wrongArray); }
        }
    }
    /// <summary>
    /// Runs from Update. At five wrong taps it clears the streak, pauses through PauseGame
    /// (stopping the timer and the hint logic), then swaps the pause menu for the penalty menu.
    /// </summary>
    public void PauseGameOnFiveWrongAnswers()
    {
        if (numberOfWrongAnswers >= 5)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0;
            isWrongAnswer = false;
            PauseGame();
            if (menus.pauseMenu.activeSelf)
                menus.pauseMenu.SetActive(false);
            menuManager.ShowMenu(menus.penaltyPauseMenu);
            // SendMessage calls the method named Start on the script objects of the penalty menu's
            // GameObject, so its setup reruns each time a penalty begins.
            scripts.penaltyPauseMenuScript.SendMessage("Start");
        }
    }
    #endregion WRONGS ANSWERS

    #region RESET COMBO
    /// <summary>
    /// No flags with an empty bar is the starting state FillCombo checks for.
    /// </summary>
    public void ResetCombo()
    {
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        combos.comboFull.fillAmount = 0f;
    }
    #endregion RESET COMBO

    #region HINT & DISABLE HINT
    /// <summary>
    /// If no hint is showing, spends coinsForHint coins and shows a hint, or opens the
    /// video-for-coins menu when coins fall short. Example: 12 coins with a price of 5 leaves 7,
    /// saved to PlayerPrefs right away. The combo is cleared on every tap, hint shown or not.
    /// </summary>
    public void Hint()
    {
        if (!hints.hintOn)
        {
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                GeneralSettings.coins -= GeneralSettings.coinsForHint;
                PlayerPrefs.SetInt("coins", GeneralSettings.coins);
                PlayerPrefs.Save();
                // Layer -1 lets the animator choose the layer holding the state, and time 0
                // restarts it so each purchase replays the animation from the beginning.
                hints.lostCoinsAnimator.Play(hints.lostCoinsState, -1, 0f);
                HintTheObject();
            }
            else
            {
                Debug.LogWarning("coins<: ");
                BuyCoins();
            }
        }
        ResetCombo();
        SoundManager.Instance.SoundClickPlay();
    }
    /// <summary>
    /// Marks the first child of HiddenObjects whose Collider2D is enabled, enabled colliders
    /// standing for objects the player can still find. Every child must have a Collider2D or the
    /// check throws; if none is enabled, no hint appears.
    /// </summary>
    void HintTheObject()
    {
        GameObject hiddenObjects = GameObject.Find("HiddenObjects");
        if (hiddenObjects != null)
        {
            int childCount = hiddenObjects.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                if (hiddenObjects.transform.GetChild(i).GetComponent<Collider2D>().enabled) //chodzi O TO czy child juz nie jest znaleziony to daj hint
                {
                    GameObject hintObject = HintObjectPooler.instance.GetPooledObject();
                    // With no free pooled hint marker the method returns with hintOn still false.
                    if (hintObject == null)
                    { return; }
                    hints.hintOn = true;
                    hintObject.transform.position = new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x, hiddenObjects.transform.GetChild(i).transform.position.y, 20f);
                    hintObject.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;
                    hintObject.SetActive(true);
                    // The button is turned off while the hint is visible; DisableHintAfterSeconds
                    // or DisableHint turns it back on.
                    if (hintObject.activeInHierarchy)
                    { DisableBtnHint(); }
                    break; //break z for <<
                }
            }
        }
        else
        { Debug.LogWarning("hiddenObjects is null: " + hiddenObjects); }
    }
    /// <summary>
    /// Removes a hint at once rather than after the 1.5-second display, and restores both timers.
    /// Unlike CheckCoinsForHint, it turns the button on regardless of the coin count.
    /// </summary>
    public void DisableHint()
    {
        hints.hintOn = false;
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;
        GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
        if (hintsArray != null)
        {
            for (int i = 0; i < hintsArray.Length; i++) { hintsArray[i].SetActive(false); }
            EnableBtnHint();
        }
        else { Debug.LogWarning("hintsArray is null: " + hintsArray); }
    }
    /// <summary>
    /// Only ever switches the button on; with too few coins it leaves the current state alone.
    /// </summary>
    void CheckCoinsForHint()
    {
        if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            EnableBtnHint();

        }
    }
    void EnableBtnHint()
    {
        hints.btnHint.interactable = true;
    }
    void DisableBtnHint()
    {
        hints.btnHint.interactable = false;
    }
    #endregion HINT & DISABLE HINT

    #region BUY COINS
    /// <summary>
    /// Pauses play and hides the active game behind the video-for-coins menu. The running timer
    /// is stopped here.
    /// </summary>
    void BuyCoins()
    {
        // Only UnityException is caught and logged; other exceptions, such as a null reference
        // from an unassigned holder, propagate to the caller.
        try
        {
            // Play stops before the game is hidden, so Update no longer runs hint or wrong-answer
            // logic while the menu is up.
            menuManager.ShowMenu(menus.videoForCoinsMenu);
            Variables.startGame = false;
            Variables.pauseOn = true;
            StopAllCoroutines();

            if (GeneralSettings.currentLevel == 3)
            {
                switch (GeneralSettings.gameNumberInLevel[3])
                {
                    case 1:
                        if (games.game1.activeSelf) { games.game1.SetActive(false); }
                        break;
                    case 2:
                        if (games.game2.activeSelf) { games.game2.SetActive(false); }
                        break;
                    case 3:
                        if (games.game3.activeSelf) { games.game3.SetActive(false); }
                        break;
                    case 4:
                        if (games.game4.activeSelf) { games.game4.SetActive(false); }
                        break;
                    case 5:
                        if (games.game5.activeSelf) { games.game5.SetActive(false); }
                        break;
                    case 6:
                        if (games.game6.activeSelf) { games.game6.SetActive(false); }
                        break;
                }
            }
            else if (GeneralSettings.currentLevel == 4)
            {
                switch (GeneralSettings.gameNumberInLevel[4])
                {
                    case 1:
                        if (games.gameTA.activeSelf) { games.gameTA.SetActive(false); }
                        break;
                }
            }
            // DisableHint leaves the hint button interactable even though coins are short.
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
    /// Play resumes right after the ad call without waiting for the ad to finish. A new timer
    /// coroutine starts here, as BuyCoins stopped the old one.
    /// </summary>
    public void VideoForCoinsYes()
    {
        // gained in method
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();
        // Both flags are set before the timer starts so the coroutine's loop test passes; level 3
        // restarts Playtimer and level 4 restarts CountdownTimer.
        Variables.startGame = true;
        Variables.pauseOn = false;

        if (GeneralSettings.currentLevel == 3)
        {
            switch (GeneralSettings.gameNumberInLevel[3])
            {
                case 1:
                    if (!games.game1.activeSelf) { games.game1.SetActive(true); }
                    break;
                case 2:
                    if (!games.game2.activeSelf) { games.game2.SetActive(true); }
                    break;
                case 3:
                    if (!games.game3.activeSelf) { games.game3.SetActive(true); }
                    break;
                case 4:
                    if (!games.game4.activeSelf) { games.game4.SetActive(true); }
                    break;
                case 5:
                    if (!games.game5.activeSelf) { games.game5.SetActive(true); }
                    break;
                case 6:
                    if (!games.game6.activeSelf) { games.game6.SetActive(true); }
                    break;
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 4)
        {
            switch (GeneralSettings.gameNumberInLevel[4])
            {
                case 1:
                    if (!games.gameTA.activeSelf) { games.gameTA.SetActive(true); }
                    break;
            }
            StartCoroutine(CountdownTimer());
        }
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
        SoundManager.Instance.SoundClickPlay();
        // The gameplay menu is shown last, after the game root and music have been restored.
        menuManager.ShowMenu(menus.gamePlayMenu);
    }
    /// <summary>
    /// Ad's closed without earning you a coin.
    /// </summary>
    public void VideoForCoinsNo()
    {
        // Same restore path as VideoForCoinsYes without the ad call: flags set, game root shown,
        // level timer restarted, game music on.
        Variables.startGame = true;
        Variables.pauseOn = false;
        if (GeneralSettings.currentLevel == 3)
        {
            switch (GeneralSettings.gameNumberInLevel[3])
            {
                case 1:
                    if (!games.game1.activeSelf) { games.game1.SetActive(true); }
                    break;
                case 2:
                    if (!games.game2.activeSelf) { games.game2.SetActive(true); }
                    break;
                case 3:
                    if (!games.game3.activeSelf) { games.game3.SetActive(true); }
                    break;
                case 4:
                    if (!games.game4.activeSelf) { games.game4.SetActive(true); }
                    break;
                case 5:
                    if (!games.game5.activeSelf) { games.game5.SetActive(true); }
                    break;
                case 6:
                    if (!games.game6.activeSelf) { games.game6.SetActive(true); }
                    break;
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 4)
        {
            switch (GeneralSettings.gameNumberInLevel[4])
            {
                case 1:
                    if (!games.gameTA.activeSelf) { games.gameTA.SetActive(true); }
                    break;
            }
            StartCoroutine(CountdownTimer());
        }
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
        SoundManager.Instance.SoundClickPlay();
        menuManager.ShowMenu(menus.gamePlayMenu);
    }
    #endregion BUY COINS
    /// <summary>
    /// Returns the name of the 2D object under the given screen position, or an empty string.
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public string RaycastFunct2D(Vector3 v)
    {
        // Converts the screen point to world space and casts a ray with zero direction, which
        // tests only the colliders under that point; disabled colliders are not hit, so only
        // objects made tappable by EnableCollider or enabled in the scene can be returned.
        Vector2 worldPoint = Camera.main.ScreenToWorldPoint(v);
        RaycastHit2D hit = Physics2D.Raycast(worldPoint, Vector2.zero);
        if (hit.collider != null)
        {
            return hit.transform.name;
        }
        return string.Empty;
    }
    #endregion Level3 Methods
}
