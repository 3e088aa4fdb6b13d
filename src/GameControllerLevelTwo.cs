/*
 * Runs one play session of the hidden-object mini-games: Awake resets state, hides the in-game
 * menus, activates the single mini-game that GeneralSettings selects for the current level and
 * schedules StartGame after a short delay. StartGame raises the shared Variables.startGame flag,
 * which gates Update's per-frame hint timers and wrong-answer window, and starts either a count-up
 * clock for level one or a 30-second countdown for level two. The pause, penalty and
 * video-for-coins paths clear that flag, stop the timer coroutine and hide the mini-game, and the
 * resume paths reactivate the mini-game and start a fresh timer coroutine. The public methods for
 * scoring, combos, misses, hints and clicks share hiddenObjectsDictionary, which works as a queue
 * that feeds the four item slots and switches on the collider of the next object to find.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameControllerLevelTwo : MonoBehaviour {

    /// <summary>
    /// Inspector-assigned groups of scene references that the whole class reaches through. Awake
    /// already dereferences most of them, so they must be assigned in the scene before it loads.
    /// </summary>
    public ScriptsL8 scripts;
    public ItemsL8 items;
    public CombosL8 combos;
    public GamesL8 games;
    public MenusL8 menus;
    public HintL8 hints;
    public BingoL8 bingos;
    public MenuManager menuManager;

    #region variables

    #region time variables

    /// <summary>
    /// Seconds counted up by Playtimer in level one. minutes and seconds are derived from it, or
    /// from timeInt in level two, and only feed the timeText display.
    /// </summary>
    private int playTime = 0;
    private int minutes = 0;
    private int seconds = 0;
    /// <summary>
    /// Shows mm:ss for both the count-up clock and the countdown.
    /// </summary>
    public Text timeText;

    #endregion

    #region variables for hidden items

    private GameObject item1;
    private GameObject item2;
    private GameObject item3;
    private GameObject item4;

    private Text item1text;
    private Text item2text;
    private Text item3text;
    private Text item4text;

    /// <summary>
    /// Running score. AddScore adds to it and copies the total into GeneralSettings.pointsSum after
    /// each call.
    /// </summary>
    [HideInInspector]
    public int pointsSum;

    /// <summary>
    /// Set to 0 in Awake. FillCombo only advances the combo while this is above zero.
    /// </summary>
    [HideInInspector]
    public int numberOfHiddenObjects;

    /// <summary>
    /// Queue of objects still to be found. The key chooses which Object_N collider EnableCollider
    /// switches on, and the value is the text shown in an item slot. It is never created here, so
    /// it must be filled before ChangeObjectInList or EnableCollider run.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, string> hiddenObjectsDictionary;
    #endregion

    // how much to wait and then start the game
    [HideInInspector]
    public float startGameTime;

    // wrong answers and penalty
    [HideInInspector]
    public float timerForWrongAnswers = 0;
    /// <summary>
    /// True from a miss until the 2-second window in Update runs out. Update only counts
    /// timerForWrongAnswers down while it is true.
    /// </summary>
    private bool isWrongAnswer = false;
    /// <summary>
    /// Misses within the current window. Update clears it when the window expires, and reaching 5
    /// triggers the penalty pause.
    /// </summary>
    [HideInInspector]
    public int numberOfWrongAnswers = 0;

    #region variables level two

    // countdown timer
    private int timeInt;
    /// <summary>
    /// Public access to the countdown value. CountdownTimer reads and lowers the backing field
    /// directly.
    /// </summary>
    public int TimeInt 
    { 
        get 
        { 
            return timeInt;
        }
        set 
        { 
            timeInt = value;
        } 
    }

    #endregion

    
    #endregion


    #region before game starts

    /// <summary>
    /// Runs once on load. It stores the level in PlayerPrefs, resets score and slot texts, sets the
    /// countdown and hint timings, hides all five in-game menus, activates the selected mini-game
    /// and schedules StartGame. Play stays off until StartGame runs.
    /// </summary>
    private void Awake()
    {
        print("GeneralSettings.currentLevel: " + GeneralSettings.currentLevel);
        // Saved at once, so the chosen level is persisted as soon as the scene loads.
        PlayerPrefs.SetInt("level", GeneralSettings.currentLevel);
        PlayerPrefs.Save();

        // which game in second level should be shown
        print("game in level " + GeneralSettings.currentLevel + ": " + GeneralSettings.gameNumberInLevel[GeneralSettings.currentLevel]);

        #region references variables

        // Delay in seconds before StartGame. It is read by the Invoke call at the end of Awake.
        startGameTime = 1.25f;

        pointsSum = numberOfHiddenObjects = 0;
        // Empties all four item slots. They stay blank until ChangeObjectInList fills them.
        items.item1text.text = items.item4text.text = items.item3text.text = items.item2text.text = string.Empty;

        numberOfWrongAnswers = 0;

        // References for animations
        bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");
        // Level two countdown length in seconds. CountdownTimer lowers it by one per second, and
        // nothing outside Awake resets it, so a paused countdown continues from where it stopped.
        timeInt = 30;

        // Hints
        hints.hintDisableTime = 1.5f;
        // An arrow stays 1.5 s, and the hint button pulses after 10 s without a hint.
        // HintBtnInactivity, DisableHintAfterSeconds and DisableHint write the same literal values
        // again, so a change here must be repeated there.
        hints.hintInactivityTime = 10f;
        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

        // set all PauseMenus to active false
        menuManager.disabledObjects = new GameObject[5];
        menuManager.disabledObjects[0] = menus.pauseMenu;
        menuManager.disabledObjects[1] = menus.highScoreMenu;
        menuManager.disabledObjects[2] = menus.penaltyPauseMenu;
        menuManager.disabledObjects[3] = menus.gamePlayMenu;
        menuManager.disabledObjects[4] = menus.videoForCoinsMenu;


        // Every menu starts hidden. StartGame later shows the gameplay menu.
        menuManager.DisableObject(menus.pauseMenu);
        menuManager.DisableObject(menus.highScoreMenu);
        menuManager.DisableObject(menus.penaltyPauseMenu);
        menuManager.DisableObject(menus.gamePlayMenu);
        menuManager.DisableObject(menus.videoForCoinsMenu);



        #endregion

        #region set games active

        // Every mini-game root is hidden first, so at most the selected one is active afterwards.
        // A game number that matches no case leaves all of them hidden.
        games.game1.SetActive(false);
        games.game2.SetActive(false);
        games.game3.SetActive(false);
        games.game4.SetActive(false);
        games.game5.SetActive(false);
        games.game6.SetActive(false);
        games.gameTA.SetActive(false);

        // Make the selected game active
        if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_ONE)
        {
            // Level one picks among game1 to game6 by the stored game number. The same switch is
            // repeated in WaitForAnimation, ResumeGame, BuyCoins and both video handlers, so a new
            // game must be added to each of them.
            switch (GeneralSettings.gameNumberInLevel[(int)Constants.LEVELS.LEVEL_ONE])
            {
                case (int)Constants.LEVEL_ONE_GAMES.GAME_ONE:
                    if (!games.game1.activeSelf)
                        games.game1.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_TWO:
                    if (!games.game2.activeSelf)
                        games.game2.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_THREE:
                    if (!games.game3.activeSelf)
                        games.game3.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_FOUR:
                    if (!games.game4.activeSelf)
                        games.game4.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_FIVE:
                    if (!games.game5.activeSelf)
                        games.game5.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_SIX:
                    if (!games.game6.activeSelf)
                        games.game6.SetActive(true);

                    break;
            }
        }
        else if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_TWO)
        {
            // Level two has a single case, and it activates gameTA.
            switch (GeneralSettings.gameNumberInLevel[(int)Constants.LEVELS.LEVEL_TWO])
            {
                case (int)Constants.LEVEL_TWO_GAMES.GAME_ONE:
                    if (!games.gameTA.activeSelf)
                        games.gameTA.SetActive(true);

                    break;
            }

        }

        #endregion

        // finaly we can start the game
        Invoke("StartGame", startGameTime);

        // Enables the hint button only if the player already holds enough coins. Otherwise the
        // button keeps its current state.
        CheckCoinsForHint();

        // Swaps menu music for in-game music at load, before the intro delay ends.
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();

    }

    /// <summary>
    /// Called once through Invoke from Awake. It shows the gameplay menu, raises startGame, clears
    /// the combo and the clock fields, and starts the timer coroutine that matches the current
    /// level.
    /// </summary>
    private void StartGame()
    {
        // ENABLE PlayMenuInGame
        menuManager.ShowMenu(menus.gamePlayMenu);

        // Until this flag is true, Update only listens for Escape, so the hint timers and the
        // wrong-answer window stay idle during the intro delay.
        Variables.startGame = true;

        #region combo

        // An empty bar with no flags means 1x scoring, and the first FillCombo will start at 2x.
        combos.comboFull.fillAmount = 0f;
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;

        #endregion

        // Clears the clock fields that both timer coroutines share.
        playTime = 0;
        seconds = 0;
        minutes = 0;

        // level 1 game-play start
        if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_ONE)
        {
            StartCoroutine(Playtimer());
        }
        // level 2 game-play start
        else if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_TWO)
        {
            // Seeds the display before the first tick. minutes is 0 here and 30 is written as a
            // literal, which gives 00:30. CountdownTimer writes the first real value one second
            // later.
            timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);

            StartCoroutine(CountdownTimer());

        }
    }

    #endregion

    #region update

    /// <summary>
    /// Runs every frame. While play is on, it advances the hint timers and the wrong-answer window
    /// and checks for the penalty. Escape is checked in every state.
    /// </summary>
    void Update()
    {
        // update only if game is being played
        if (Variables.startGame)
        {
            HintBtnInactivity();
            DisableHintAfterSeconds();

            // wrong answers tiemr
            if (isWrongAnswer)
            {
                // Counts the window down in real frame time.
                timerForWrongAnswers -= Time.deltaTime;
            }
            // This is also true while no window is open, so the counters are cleared every frame
            // until the next WrongAnswer sets the timer to 2. Example: misses at 0, 1.5, 3.0, 4.2
            // and 5.9 s each restart the window, so the count reaches 5. A gap of more than 2 s
            // drops the count back to 0.
            if (timerForWrongAnswers <= 0)
            {
                timerForWrongAnswers = 0;
                numberOfWrongAnswers = 0;
                isWrongAnswer = false;
            }

            // startGame is false right after this pauses the game, so on later frames Update skips
            // the check until play resumes.
            PauseGameOnFiveWrongAnswers();
        }

        PauseGameOnBackspace();
    }

    #endregion

    #region pause game on backspace- use keyboard

    /// <summary>
    /// Escape toggles between pause and resume. It is checked even when play is stopped, so on the
    /// video offer it also resumes the game; the intro, the penalty and the level's end ignore it.
    /// </summary>
    private void PauseGameOnBackspace()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Variables.startGame)
            {
                PauseGame();
            }
            else if (menus.pauseMenu.activeSelf || menus.videoForCoinsMenu.activeSelf)
            {
                ResumeGame();
            }
        }
    }

    #endregion

    #region game-play and play time

    /// <summary>
    /// Level one clock. While startGame is true it ticks once per second and counts playTime up.
    /// Example: playTime 125 gives seconds 5 and minutes 2, shown as 02:05. Minutes wrap at 60, so
    /// 3600 shows 00:00. Stopping and restarting the coroutine keeps playTime, because only
    /// StartGame zeroes it.
    /// </summary>
    IEnumerator Playtimer()
    {
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1f);
            playTime++;
            // Both values come from the total each tick, so no separate carry is needed.
            seconds = playTime % 60;
            minutes = (playTime / 60) % 60;

            timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }

    /// <summary>
    /// Level two clock. Once per second it lowers timeInt by one and redraws mm:ss. The clock sound
    /// plays on the ticks where timeInt is 5 down to 1, before the decrement, so it sounds five
    /// times. After timeInt reaches 0 the loop keeps running while startGame is true. Each later
    /// tick rewrites the display and calls ClockPlayStop and ClockEndPlay.
    /// </summary>
    IEnumerator CountdownTimer()
    {
        // level 2
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1f);
            if (timeInt > 0)
            {
                // Example: on the tick where timeInt is 5 the sound plays, and then 00:04 is
                // shown.
                if (timeInt <= 5 && timeInt > 0)
                {
                    SoundManager.Instance.ClockPlay();
                }
                timeInt--;

                // Example: timeInt 29 gives seconds 29 and minutes 0, shown as 00:29.
                seconds = timeInt % 60;
                minutes = (timeInt / 60) % 60;

                timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }
            else
            {
                // timeInt is 0 here and minutes still holds its last value, so a 30-second start
                // reads 00:00.
                timeText.text = string.Format("{0:00}:{1:00}", minutes, timeInt);
                SoundManager.Instance.ClockPlayStop();
                SoundManager.Instance.ClockEndPlay();
            }

        }
    }

    #endregion

    #region hint

    /// <summary>
    /// Pulses the hint button after 10 s without a hint, as long as the player can afford one. With
    /// enough coins and no arrow shown, hintInactivityTime falls each frame. On the first frame it
    /// is below 0, the second branch plays the animation and sound and sets it back to 10, so the
    /// pulse repeats about every 10 s.
    /// </summary>
    private void HintBtnInactivity()
    {
        // if time is not 0 and hint is not active and player has required count of coins
        if (hints.hintInactivityTime >= 0f && !hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime -= Time.deltaTime;
        }
        // if time is 0 and hint is not active and player has required count of coins
        else if (!hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.buttonHintAnimHolder.animation.Play();
            SoundManager.Instance.SoundHintInactivity();
            hints.hintInactivityTime = 10f;
        }
        // else if player has not required count of coins or hint is active
        else if (hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint)
        {
            // A shown arrow or too few coins keeps the timer pinned at 10, so the wait starts
            // fresh once both conditions clear.
            hints.hintInactivityTime = 10f;
        }
    }

    #endregion

    // After a specified time hintDisableTime--> disable hint
    private void DisableHintAfterSeconds()
    {
        // Counts only while an arrow is shown, which HintTheObject signals through hintOn. After
        // 1.5 s it hides the arrows, resets both hint timers and re-enables the button only if the
        // coins still cover another hint.
        if (hints.hintOn)
        {
            hints.hintDisableTime -= Time.deltaTime;
            if (hints.hintDisableTime <= 0f)
            {
                // hintOn is true inside this block, so the toggle sets it false.
                hints.hintOn = !hints.hintOn;
                // FindGameObjectsWithTag returns only active objects, which here are the arrows
                // currently shown.
                GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
                for (int i = 0; i < hintsArray.Length; i++)
                {
                    hintsArray[i].SetActive(false);
                }

                // reset
                hints.hintInactivityTime = 10f;
                hints.hintDisableTime = 1.5f;

                CheckCoinsForHint();
            }
        }
    }



    #region wait for animation and disable this view
    /// <summary>
    /// Waits until the first layer of the given animator has played through once, then hides the
    /// active mini-game and stops every coroutine on this behaviour. PauseGame already stopped the
    /// play clock or the countdown, which WaitForPauseMenuToClose starts again.
    /// </summary>
    public IEnumerator WaitForAnimation(Animator animator)
    {
        // The do-while yields at least one frame before normalizedTime is read. The loop ends once
        // layer 0's current state has played through once, at a normalizedTime of 1 or more.
        do
        {
            yield return null;
        } while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1);

        // Hides the running mini-game behind the pause menu. ResumeGame shows it again with the
        // matching switch.
        if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_ONE)
        {
            switch (GeneralSettings.gameNumberInLevel[(int)Constants.LEVELS.LEVEL_ONE])
            {
                case (int)Constants.LEVEL_ONE_GAMES.GAME_ONE:
                    if (games.game1.activeSelf)
                        games.game1.SetActive(false);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_TWO:
                    if (games.game2.activeSelf)
                        games.game2.SetActive(false);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_THREE:
                    if (games.game3.activeSelf)
                        games.game3.SetActive(false);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_FOUR:
                    if (games.game4.activeSelf)
                        games.game4.SetActive(false);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_FIVE:
                    if (games.game5.activeSelf)
                        games.game5.SetActive(false);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_SIX:
                    if (games.game6.activeSelf)
                        games.game6.SetActive(false);

                    break;
            }

        }
        else if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_TWO)
        {
            switch (GeneralSettings.gameNumberInLevel[(int)Constants.LEVELS.LEVEL_TWO])
            {
                case (int)Constants.LEVEL_TWO_GAMES.GAME_ONE:
                    if (games.gameTA.activeSelf)
                        games.gameTA.SetActive(false);
                    break;
            }
        }

        // Also ends any timer coroutine. The resume paths start a new one.
        StopAllCoroutines();

        // Clears the multiplier and any arrow, so a pause always ends the current combo.
        // DisableHint also makes the hint button interactable again.
        ResetCombo();
        DisableHint();

        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }
    #endregion

    #region pause and resume game
    /// <summary>
    /// Shared by Escape and the five-miss penalty. It shows the pause menu, clears startGame so
    /// Update stops hint and wrong-answer processing, and starts WaitForAnimation to hide the
    /// mini-game once the menu's animation has played.
    /// </summary>
    public void PauseGame()
    {
        menuManager.ShowMenu(menus.pauseMenu);

        // pauseOn is cleared again by WaitForPauseMenuToClose or by the video handlers.
        Variables.startGame = false;
        Variables.pauseOn = true;

        // Stops the play clock or the countdown at once.
        StopAllCoroutines();
        // This must come after StopAllCoroutines, or the new coroutine would be stopped as well.
        StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));

        // Show banner on pause
        BannerAndInterstital.Instance.ShowBanner();
    }

    /// <summary>
    /// Shows the gameplay menu, reactivates the selected mini-game and restores the music at once.
    /// startGame and the timer wait for WaitForPauseMenuToClose, which needs both the pause menu
    /// and the penalty menu to be inactive.
    /// </summary>
    public void ResumeGame()
    {
        // show game menu
        menuManager.ShowMenu(menus.gamePlayMenu);



        // Play restarts from this coroutine and not here. A penalty menu that is still open
        // therefore holds the game paused even after this call.
        StartCoroutine(WaitForPauseMenuToClose());

        #region set games active
        // Make the selected game active
        if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_ONE)
        {
            switch (GeneralSettings.gameNumberInLevel[(int)Constants.LEVELS.LEVEL_ONE])
            {
                case (int)Constants.LEVEL_ONE_GAMES.GAME_ONE:
                    if (!games.game1.activeSelf)
                        games.game1.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_TWO:
                    if (!games.game2.activeSelf)
                        games.game2.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_THREE:
                    if (!games.game3.activeSelf)
                        games.game3.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_FOUR:
                    if (!games.game4.activeSelf)
                        games.game4.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_FIVE:
                    if (!games.game5.activeSelf)
                        games.game5.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_SIX:
                    if (!games.game6.activeSelf)
                        games.game6.SetActive(true);

                    break;
            }
        }
        else if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_TWO)
        {
            switch (GeneralSettings.gameNumberInLevel[(int)Constants.LEVELS.LEVEL_TWO])
            {
                case (int)Constants.LEVEL_TWO_GAMES.GAME_ONE:
                    if (!games.gameTA.activeSelf)
                        games.gameTA.SetActive(true);

                    break;
            }
        }

        #endregion

        // Reverses the music swap done by WaitForAnimation and BuyCoins.
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();

        // hide banner after pause
        BannerAndInterstital.Instance.HideBanner();
    }

    /// <summary>
    /// Polls once per frame until neither the pause menu nor the penalty menu is active, then
    /// restores play.
    /// </summary>
    IEnumerator WaitForPauseMenuToClose()
    {
        do
        {
            yield return null;
        } while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);

        // StartCoroutine is called again on resume because PauseGame stopped the earlier timer
        // coroutine.
        Variables.startGame = true;
        Variables.pauseOn = false;

        // Only levels one and two restart a timer. Any other level resumes with no clock running.
        if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_ONE)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_TWO)
        {
            StartCoroutine(CountdownTimer());
        }
    }

    #endregion

    // called from game scripts
    public void ChangeObjectInList(string key, string value)
    {
        // remove first object and change or add to list second one
        if (items.item1text.text.Equals(value))
        {
            // Compares value with each slot's text in order and updates only the first match. If
            // no slot shows that text, nothing changes and the queue does not advance. Example:
            // the slots show A, B, C and D, and the found object's value is C, so slot 3 takes the
            // next queued text while the others stay.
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
    /// Refills one slot from the queue. If entries remain, the slot shows the first entry's value
    /// and plays ItemsAnimation. Otherwise the slot is blanked and plays ItemsDisapearAnimation.
    /// The text must be read before EnableCollider removes that entry, or the slot would show the
    /// entry after the one whose collider was enabled.
    /// </summary>
    private void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
    {
        if (hiddenObjectsDictionary.Count > 0)
        {
            itemText.text = hiddenObjectsDictionary.First().Value;

            itemAnimationHolder.animation.Play("ItemsAnimation");
        }
        else
        {
            itemText.text = string.Empty;

            itemAnimationHolder.animation.Play("ItemsDisapearAnimation");
        }

        // Switches on the collider of the same entry just shown, then drops it from the queue.
        EnableCollider();
    }

    /// <summary>
    /// Makes the first queued object clickable by enabling the 2D collider on its scene object,
    /// then removes that entry. Keys map by name to Object_1 through Object_42. A key with no case
    /// enables nothing but is still removed. Nothing happens when the queue is empty.
    /// </summary>
    public void EnableCollider()
    {
        if (hiddenObjectsDictionary.Count > 0)
        {
            Debug.Log("count>0 so enabling colliders");
            // GameObject.Find only finds active objects, so each Object_N must be active in the
            // scene or the collider2D access fails.
            switch (hiddenObjectsDictionary.First().Key)
            {
                case "Hot Air Balloon":
                    GameObject.Find("Object_1").collider2D.enabled = true;
                    break;

                case "Dart Board":
                    GameObject.Find("Object_2").collider2D.enabled = true;
                    break;

                case "Giraffe":
                    GameObject.Find("Object_3").collider2D.enabled = true;
                    break;

                case "Hand Fan":
                    GameObject.Find("Object_4").collider2D.enabled = true;
                    break;

                case "Bottle of Milk":
                    GameObject.Find("Object_5").collider2D.enabled = true;
                    break;

                case "Money Bag":
                    GameObject.Find("Object_6").collider2D.enabled = true;
                    break;

                case "Ribbon":
                    GameObject.Find("Object_7").collider2D.enabled = true;
                    break;

                case "Horn":
                    GameObject.Find("Object_8").collider2D.enabled = true;
                    break;

                case "Bunny":
                    GameObject.Find("Object_9").collider2D.enabled = true;
                    break;

                case "Globe":
                    GameObject.Find("Object_10").collider2D.enabled = true;
                    break;

                case "Buddha":
                    GameObject.Find("Object_11").collider2D.enabled = true;
                    break;

                case "Watermelon":
                    GameObject.Find("Object_12").collider2D.enabled = true;
                    break;

                case "Angels":
                    GameObject.Find("Object_13").collider2D.enabled = true;
                    break;

                case "Spade":
                    GameObject.Find("Object_14").collider2D.enabled = true;
                    break;

                case "Clipboard":
                    GameObject.Find("Object_15").collider2D.enabled = true;
                    break;

                case "Orange Juice":
                    GameObject.Find("Object_16").collider2D.enabled = true;
                    break;

                case "Padlock":
                    GameObject.Find("Object_17").collider2D.enabled = true;
                    break;

                case "Fork":
                    GameObject.Find("Object_18").collider2D.enabled = true;
                    break;

                case "Pea Pod":
                    GameObject.Find("Object_19").collider2D.enabled = true;
                    break;

                case "Pear":
                    GameObject.Find("Object_20").collider2D.enabled = true;
                    break;

                case "Butterfly":
                    GameObject.Find("Object_21").collider2D.enabled = true;
                    break;

                case "Wreath":
                    GameObject.Find("Object_22").collider2D.enabled = true;
                    break;

                case "Soft Pretzel":
                    GameObject.Find("Object_23").collider2D.enabled = true;
                    break;

                case "Santa Claus":
                    GameObject.Find("Object_24").collider2D.enabled = true;
                    break;

                case "Accordion":
                    GameObject.Find("Object_25").collider2D.enabled = true;
                    break;

                case "Cannon":
                    GameObject.Find("Object_26").collider2D.enabled = true;
                    break;

                case "Yellow Rose":
                    GameObject.Find("Object_27").collider2D.enabled = true;
                    break;

                case "Goblet":
                    GameObject.Find("Object_28").collider2D.enabled = true;
                    break;

                case "Truck":
                    GameObject.Find("Object_29").collider2D.enabled = true;
                    break;

                case "Hibiscus":
                    GameObject.Find("Object_30").collider2D.enabled = true;
                    break;

                case "Pitchfork":
                    GameObject.Find("Object_31").collider2D.enabled = true;
                    break;

                case "Sewing Machine":
                    GameObject.Find("Object_32").collider2D.enabled = true;
                    break;

                case "Tricycle":
                    GameObject.Find("Object_33").collider2D.enabled = true;
                    break;

                case "Gift Box":
                    GameObject.Find("Object_34").collider2D.enabled = true;
                    break;

                case "Mandolin":
                    GameObject.Find("Object_35").collider2D.enabled = true;
                    break;

                case "Fan":
                    GameObject.Find("Object_36").collider2D.enabled = true;
                    break;

                case "Twine":
                    GameObject.Find("Object_37").collider2D.enabled = true;
                    break;

                case "Harp":
                    GameObject.Find("Object_38").collider2D.enabled = true;
                    break;

                case "Mushroom":
                    GameObject.Find("Object_39").collider2D.enabled = true;
                    break;

                case "Gerberas":
                    GameObject.Find("Object_40").collider2D.enabled = true;
                    break;

                case "Chinese Vase":
                    GameObject.Find("Object_41").collider2D.enabled = true;
                    break;

                case "Gnome":
                    GameObject.Find("Object_42").collider2D.enabled = true;
                    break;
            }
            // remove object from dictionary
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
        }
    }

    #region add score and sum

    /// <summary>
    /// Only the first set flag in the order 2x, 3x, 4x, 5x, 6x applies. Example: with combo3x set
    /// and pointsPerObject 10, pointsSum grows by 30. With no flag set, it grows by 10.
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

        // The copy is refreshed after every addition.
        GeneralSettings.pointsSum = pointsSum;
    }

    #endregion

    #region combo methods

    /// <summary>
    /// Advances the multiplier on a correct find. An empty bar starts 2x, and a find while the bar
    /// is partly drained steps up one level, refilling the bar each time. At 6x it stays at 6x.
    /// Example: a find at 0 s gives 2x and a full bar. ComboByTime drains a third per second, so a
    /// find at 2 s, with the bar near 0.33, gives 3x.
    /// </summary>
    public void FillCombo()
    {
        // combo isn't activated
        if (numberOfHiddenObjects > 0)
        {
            // A bar that is exactly full matches none of these branches, so a second find in the
            // same frame changes nothing.
            if (combos.comboFull.fillAmount == 0)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = true;

            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo2x == true)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = false;
                combos.combo3x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo3x == true)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = false;
                combos.combo4x = true;


            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo4x == true)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = combos.combo4x = false;
                combos.combo5x = true;


            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo5x == true)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;


            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo6x == true)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }

        }

        // The correct sound plays even when numberOfHiddenObjects is 0 and the combo is left
        // alone.
        SoundManager.Instance.SoundCorrectPlay();
    }

    /// <summary>
    /// Drains the bar by a third of its length per second of Time.deltaTime, so a full bar lasts 3
    /// s. That rate holds only if this is called once per frame. Each branch also clears the lower
    /// flags.
    /// </summary>
    public void ComboByTime()
    {
        if (combos.combo2x)
        {
            // Once the bar reaches 0, every flag is cleared and scoring falls back to 1x.
            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo3x)
        {
            combos.combo2x = false;
            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo4x)
        {
            combos.combo2x = combos.combo3x = false;
            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo5x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = false;
            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo6x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
        }
    }

    /// <summary>
    /// Handles a miss. It opens or restarts the 2-second window, counts the miss, shows a pooled
    /// wrong mark at the pointer, plays the wrong sound and clears the combo and any arrow. Update
    /// turns the count into a penalty pause once it reaches 5.
    /// </summary>
    public void WrongAnswer()
    {
        // timer for wrong answers, 5 wrong answers in 2 seconds will pause game
        isWrongAnswer = true;
        // Each miss resets the window to a full 2 s. Five misses, each less than 2 s after the
        // previous one, trigger the penalty even if all five together take longer.
        timerForWrongAnswers = 2;
        if (timerForWrongAnswers >= 0)
        {
            numberOfWrongAnswers++;
        }


        //run wrong mark
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // The ray origin is the pointer's world position. Only x and y are used, and z is fixed at
        // 20.
        Vector3 pos = ray.origin;

        //get the next wrong mark
        GameObject wrong = WrongAnswerObjectPooler.instance.GetPooledObject();

        // if there are no wrongs in the pool, go back
        if (wrong == null) return;

        //position the wrong mark
        wrong.transform.position = new Vector3(pos.x, pos.y, 20f);
        // and the rotation
        wrong.transform.rotation = transform.rotation;

        //set it to active
        wrong.SetActive(true);

        // An empty pool returns before this point, which skips this sound and the combo and hint
        // resets. The miss has already been counted by then.
        SoundManager.Instance.SoundWrongPlay();

        // combo --> zero
        ResetCombo();

        // deactivate hints
        DisableHint();

    }

    /// <summary>
    /// Resets wrong answers if no pause or game is finised.
    /// </summary>
    public void ResetWrongAnswers()
    {
        // Does nothing when no miss is counted. Otherwise it closes the window and hides every
        // active WrongAnswer-tagged mark.
        if (numberOfWrongAnswers > 0)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0;
            isWrongAnswer = false;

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

    /// <summary>
    /// Called every frame from Update while play is on. At 5 misses it clears the window, runs the
    /// normal pause, which stops the timer and queues WaitForAnimation, and then swaps the pause
    /// menu for the penalty menu.
    /// </summary>
    public void PauseGameOnFiveWrongAnswers()
    {
        // five wrong answers in 2 seconds will pause this game
        if (numberOfWrongAnswers >= 5)
        {
            // Cleared first, so the count cannot trigger the penalty again on a later frame.
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0;
            isWrongAnswer = false;

            PauseGame();
            // Hiding the pause menu leaves only the penalty menu visible. A later resume still
            // waits for both menus to be inactive.
            if (menus.pauseMenu.activeSelf)
            {
                menus.pauseMenu.SetActive(false);
            }

            menuManager.ShowMenu(menus.penaltyPauseMenu);
            // Invokes the penalty script's Start method by name, so its code there runs again on
            // each penalty.
            scripts.penaltyPauseMenuScript.SendMessage("Start");
        }
    }

    /// <summary>
    /// Returns to 1x scoring with an empty bar. With fillAmount at 0, the next FillCombo starts at
    /// 2x.
    /// </summary>
    public void ResetCombo()
    {
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        combos.comboFull.fillAmount = 0f;
    }
    #endregion

    #region hints methods

    /// <summary>
    /// clicked hint button
    /// </summary>
    public void Hint()
    {
        // A press while an arrow is already shown only resets the combo and plays the click.
        if (!hints.hintOn)
        {
            // if player has coins, spend them and show the arrow.
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                // Example: coins 25 and coinsForHint 10 leave 15, which is saved to PlayerPrefs at
                // once.
                GeneralSettings.coins -= GeneralSettings.coinsForHint;
                PlayerPrefs.SetInt("coins", GeneralSettings.coins);
                PlayerPrefs.Save();

                // Plays the lost-coins state from its start even if it was mid-play. Layer -1 lets
                // the animator find the layer that holds that state.
                hints.lostCoinsAnimator.Play(hints.lostCoinsState, -1, 0f);

                // hint the found object
                HintTheObject();
            }
            else
            {
                // Without enough coins, the press opens the video-for-coins offer instead.
                Debug.LogWarning("coins<: ");
                BuyCoins();
            }
        }

        // Every press ends the current combo, whether or not a hint was bought.
        ResetCombo();
        SoundManager.Instance.SoundClickPlay();
    }

    // level one
    private void HintTheObject()
    {
        // find all enabled objects and apply the hint 
        GameObject hiddenObjects = GameObject.Find("HiddenObjects");
        // Points an arrow at the first child of HiddenObjects whose 2D collider is enabled, which
        // is an object that EnableCollider made clickable. The break places only one arrow per
        // hint. If no child is enabled or the pool is empty, hintOn stays false and no arrow
        // shows.
        if (hiddenObjects != null)
        {
            int childCount = hiddenObjects.transform.childCount;

            for (int i = 0; i < childCount; i++)
            {
                if (hiddenObjects.transform.GetChild(i).collider2D.enabled == true)
                {
                    //get the next arrow
                    GameObject hint = HintObjectPooler.instance.GetPooledObject();

                    // if there are no hints in the pool, go back
                    if (hint == null) return;

                    //run arrow
                    hints.hintOn = true;

                    //position the arrow
                    hint.transform.position = new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x, hiddenObjects.transform.GetChild(i).transform.position.y, 20f);

                    // and the rotation
                    hint.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;

                    //set it to active
                    hint.SetActive(true);
                    // The button is disabled only once the arrow is live. DisableHintAfterSeconds
                    // or DisableHint make it interactable again.
                    if (hint.activeInHierarchy)
                    {
                        DisableBtnHint();
                    }
                    break;
                }
            }
        }
        else
        {
            Debug.LogWarning("hiddenObjects is null: " + hiddenObjects);
        }
    }

    /// <summary>
    /// disable hint after second
    /// </summary>
    public void DisableHint()
    {
        // Immediate version of the timed hide in DisableHintAfterSeconds. It clears hintOn,
        // restores both timers to their Awake values and hides active arrows. Unlike that path, it
        // re-enables the button whatever the coin count.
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

            EnableBtnHint();
        }
        else
        {
            Debug.LogWarning("hintsArray is null: " + hintsArray);
        }
    }

    /// <summary>
    /// Only ever enables the button. With too few coins, it leaves the button as it is.
    /// </summary>
    private void CheckCoinsForHint()
    {
        if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            // if player has coins for hint, make hint btn active
            EnableBtnHint();
        }
    }

    // disable and enable hint
    private void EnableBtnHint()
    {
        hints.btnHint.interactable = true;
    }

    private void DisableBtnHint()
    {
        hints.btnHint.interactable = false;
    }
    #endregion

    #region furher level two related

    // go to menu where buying coins
    private void BuyCoins()
    {
        // Pauses play, stops the timer and hides the active mini-game while the video-for-coins
        // offer is shown. It ends with ResetCombo and DisableHint.
        try
        {
            // ENABLE BuyCoins
            menuManager.ShowMenu(menus.videoForCoinsMenu);
            // This is the same stop as PauseGame, but the mini-game is hidden at once instead of
            // after an animation, and no restart coroutine is queued. Play resumes through
            // VideoForCoinsYes, VideoForCoinsNo, or Escape through ResumeGame.
            Variables.startGame = false;
            Variables.pauseOn = true;
            // Ends the running timer. The video handlers start a new one, and playTime and timeInt
            // keep their values.
            StopAllCoroutines();

            #region set games inactive
            // Make the selected game inactive
            if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_ONE)
            {
                switch (GeneralSettings.gameNumberInLevel[(int)Constants.LEVELS.LEVEL_ONE])
                {
                    case (int)Constants.LEVEL_ONE_GAMES.GAME_ONE:
                        if (games.game1.activeSelf)
                            games.game1.SetActive(false);

                        break;
                    case (int)Constants.LEVEL_ONE_GAMES.GAME_TWO:
                        if (games.game2.activeSelf)
                            games.game2.SetActive(false);

                        break;
                    case (int)Constants.LEVEL_ONE_GAMES.GAME_THREE:
                        if (games.game3.activeSelf)
                            games.game3.SetActive(false);

                        break;
                    case (int)Constants.LEVEL_ONE_GAMES.GAME_FOUR:
                        if (games.game4.activeSelf)
                            games.game4.SetActive(false);

                        break;
                    case (int)Constants.LEVEL_ONE_GAMES.GAME_FIVE:
                        if (games.game5.activeSelf)
                            games.game5.SetActive(false);

                        break;
                    case (int)Constants.LEVEL_ONE_GAMES.GAME_SIX:
                        if (games.game6.activeSelf)
                            games.game6.SetActive(false);

                        break;
                }
            }
            else if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_TWO)
            {
                switch (GeneralSettings.gameNumberInLevel[(int)Constants.LEVELS.LEVEL_TWO])
                {
                    case (int)Constants.LEVEL_TWO_GAMES.GAME_ONE:
                        if (games.gameTA.activeSelf)
                            games.gameTA.SetActive(false);
                        break;
                }

            }

            #endregion

            ResetCombo();
            DisableHint();

            SoundManager.Instance.BackgroundMusicStop();
            SoundManager.Instance.BackgroundMenuMusicPlay();
            SoundManager.Instance.SoundClickPlay();
        }
        catch (UnityException ex)
        {
            // Only UnityException is caught. Steps that ran before the failing call stay applied.
            Debug.LogError("ex.Message: " + ex.Message);
        }
    }

    // If player select YES
    public void VideoForCoinsYes()
    {
        // Starts the rewarded ad, then restores play the same way as VideoForCoinsNo. It raises
        // startGame, reactivates the selected mini-game, restarts the level's timer coroutine and
        // shows the gameplay menu. Unlike ResumeGame, it does not wait for any menu to close.
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();

        // start 
        Variables.startGame = true;
        Variables.pauseOn = false;
        // start game play
        if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_ONE)
        {
            #region set games active
            // Make the selected game active
            switch (GeneralSettings.gameNumberInLevel[(int)Constants.LEVELS.LEVEL_ONE])
            {
                case (int)Constants.LEVEL_ONE_GAMES.GAME_ONE:
                    if (!games.game1.activeSelf)
                        games.game1.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_TWO:
                    if (!games.game2.activeSelf)
                        games.game2.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_THREE:
                    if (!games.game3.activeSelf)
                        games.game3.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_FOUR:
                    if (!games.game4.activeSelf)
                        games.game4.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_FIVE:
                    if (!games.game5.activeSelf)
                        games.game5.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_SIX:
                    if (!games.game6.activeSelf)
                        games.game6.SetActive(true);

                    break;
            }

            #endregion

            // playTime was kept, so the level one clock continues from where BuyCoins stopped it.
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_TWO)
        {
            switch (GeneralSettings.gameNumberInLevel[(int)Constants.LEVELS.LEVEL_TWO])
            {
                case (int)Constants.LEVEL_TWO_GAMES.GAME_ONE:
                    if (!games.gameTA.activeSelf)
                        games.gameTA.SetActive(true);

                    break;
            }

            // timeInt was kept, so the countdown continues from its remaining value.
            StartCoroutine(CountdownTimer());
        }

        // play sounds

        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
        SoundManager.Instance.SoundClickPlay();

        // ENABLE PlayMenuInGame
        menuManager.ShowMenu(menus.gamePlayMenu);
    }

    // If player select NO
    public void VideoForCoinsNo()
    {
        // start 
        Variables.startGame = true;
        // Declining restores play at once, with no coin change in this method.
        Variables.pauseOn = false;
        // start game play
        if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_ONE)
        {
            #region set games active
            // Make the selected game active
            switch (GeneralSettings.gameNumberInLevel[(int)Constants.LEVELS.LEVEL_ONE])
            {
                case (int)Constants.LEVEL_ONE_GAMES.GAME_ONE:
                    if (!games.game1.activeSelf)
                        games.game1.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_TWO:
                    if (!games.game2.activeSelf)
                        games.game2.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_THREE:
                    if (!games.game3.activeSelf)
                        games.game3.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_FOUR:
                    if (!games.game4.activeSelf)
                        games.game4.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_FIVE:
                    if (!games.game5.activeSelf)
                        games.game5.SetActive(true);

                    break;
                case (int)Constants.LEVEL_ONE_GAMES.GAME_SIX:
                    if (!games.game6.activeSelf)
                        games.game6.SetActive(true);

                    break;
            }

            #endregion

            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == (int)Constants.LEVELS.LEVEL_TWO)
        {
            switch (GeneralSettings.gameNumberInLevel[(int)Constants.LEVELS.LEVEL_TWO])
            {
                case (int)Constants.LEVEL_TWO_GAMES.GAME_ONE:
                    if (!games.gameTA.activeSelf)
                        games.gameTA.SetActive(true);

                    break;
            }

            // Restarts the countdown from its remaining value, as VideoForCoinsYes does.
            StartCoroutine(CountdownTimer());
        }

        // play sounds

        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
        SoundManager.Instance.SoundClickPlay();

        // ENABLE PlayMenuInGame
        menuManager.ShowMenu(menus.gamePlayMenu);
    }

    // if player clicked object ray is used
    public string RaycastFunct2D(Vector3 v)
    {
        // Converts a screen position to world space. The z component is dropped when it is
        // assigned to a Vector2.
        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(v);

        // A zero-length 2D ray hits whichever enabled collider contains the point. Objects whose
        // collider EnableCollider has not switched on cannot be picked.
        RaycastHit2D hit = Physics2D.Raycast(mousePosition, Vector2.zero);
        if (hit.collider != null)
        {
            return hit.transform.name;
        }

        // An empty string means nothing with an enabled collider lies under the point.
        return string.Empty;
    }
    #endregion
}
