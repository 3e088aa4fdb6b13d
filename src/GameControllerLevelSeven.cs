/*
 * Runs one hidden-object round for world 2, levels 2 and 3. Awake hides every menu and game,
 * switches on the one game chosen by GeneralSettings.world2GameNumberInLevel, and schedules
 * StartGame, which starts a count-up clock for level 2 or a 30-second countdown for level 3. Found
 * objects pass through ChangeObjectInList, SetAndRemoveText and EnableCollider, which refill the
 * four item slots from hiddenObjectsDictionary and enable the collider of the next object, while
 * AddScore and FillCombo turn finds into points with a multiplier of up to 6x. Variables.startGame
 * is the shared switch: Update, both timer coroutines and the Escape handling check it. PauseGame,
 * BuyCoins and the five-wrong-answers penalty clear it, while StartGame, WaitForPauseMenuToClose
 * and the two video choices set it again. Paying coins for a hint places one pooled marker on the
 * first findable object, and DisableHintAfterSeconds removes it after 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every public reference must be set in the inspector, because Awake reads items, menus, games,
/// hints and bingos straight away. GeneralSettings.world2CurrentLevel decides which of the two
/// level paths each method takes, and any other level value leaves every game object hidden and
/// starts no timer.
/// </summary>
public class GameControllerLevelSeven : MonoBehaviour
{
    // PUBLIC FIELDS
    public ScriptsL7 scripts;
    public ItemsL7 items;
    public CombosL7 combos;
    public GamesL7 games;
    public MenusL7 menus;
    public HintL8 hints;
    public BingoL8 bingos;
    public MenuManager menuManager;

    /// <summary>
    /// Seconds of play counted up by Playtimer. StartGame zeroes it but pausing does not, so a
    /// resumed level-2 clock carries on from where it stopped.
    /// </summary>
    private int playTime;
    /// <summary>
    /// Display parts shared by both timers; each tick recomputes them from playTime or timeInt
    /// before writing timeText.
    /// </summary>
    private int minutes;
    private int seconds;
    public Text timeText;

    /// <summary>
    /// Running score for this level. AddScore adds to it and copies it into
    /// GeneralSettings.world2PointsSum after every find.
    /// </summary>
    [HideInInspector]
    public int pointsSum;
    /// <summary>
    /// Zeroed in Awake. FillCombo only advances the combo while this is above zero, so the combo
    /// stays off until other code raises it.
    /// </summary>
    [HideInInspector]
    public int numberOfHiddenObjects;
    /// <summary>
    /// Queue of objects still to show. Each key is matched against the names in EnableCollider, and
    /// each value is the label written into an item slot; entries are read with First() and removed
    /// one at a time.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, string> hiddenObjectsDictionary;
    /// <summary>
    /// Delay in seconds between Awake and StartGame, set to 1.25 in Awake.
    /// </summary>
    [HideInInspector]
    public float startGameTime;
    /// <summary>
    /// Seconds left in the wrong-answer window. WrongAnswer sets it to 2, Update drains it, and
    /// when it reaches zero the wrong-answer count is cleared.
    /// </summary>
    [HideInInspector]
    public float timerForWrongAnswers;
    /// <summary>
    /// Lets Update drain timerForWrongAnswers only after a wrong answer.
    /// </summary>
    private bool isWrongAnswer;
    /// <summary>
    /// Wrong taps made with no gap longer than the 2-second window between them; reaching 5
    /// triggers the penalty pause.
    /// </summary>
    [HideInInspector]
    public int numberOfWrongAnswers;

    // PRIVATE METHODS
    private void Awake()
    {
        //Save Current Level//
        PlayerPrefs.SetInt("world2Level", GeneralSettings.world2CurrentLevel);
        PlayerPrefs.SetInt("world", GeneralSettings.currentWorld);
        // Writes both values to disk now rather than only at a normal quit.
        PlayerPrefs.Save();

        // Reads the game number for the current level; the same lookup picks the game in every
        // show and hide switch in this class.
        print("game in level " + GeneralSettings.world2CurrentLevel + ": " + GeneralSettings.world2GameNumberInLevel[GeneralSettings.world2CurrentLevel]);

        //Delay Before Game Starts//
        startGameTime = 1.25f;

        //Reset Points//
        pointsSum = numberOfHiddenObjects = 0;

        //Clear All 4 Objects Text//
        items.item1text.text = items.item2text.text = items.item3text.text = items.item4text.text = string.Empty;

        //Reset Timer For Wrong Answers//
        timerForWrongAnswers = 0.0f;

        //Reset Wrong Answers//
        numberOfWrongAnswers = 0;

        // The hash only matches a state if this layer and state path matches the Animator's names
        // exactly.
        bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");

        // Countdown length in seconds for level 3. It is set only here, so once the countdown
        // reaches zero it stays there for the rest of the scene unless TimeInt is set from
        // outside.
        timeInt = 30;

        // Hint marker lifetime and idle delay in seconds. The other hint methods reset them to
        // these same 1.5 and 10 values, so a change must be made in each of those places.
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10.0f;

        // Hash of the coin-loss state that Hint plays from its start on hints.lostCoinsAnimator.
        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

        // Menus //
        menuManager.disabledObjects = new GameObject[5];
        // The same five menus are handed to menuManager as an array and then hidden one by one, so
        // the round starts with none of them shown.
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

        // GAMES //
        games.game1.SetActive(false);
        // Together with the line above, this switches every game object off, so at most one,
        // chosen below, is active; an unlisted game number leaves none active.
        games.game2.SetActive(false);
        games.game3.SetActive(false);
        games.game4.SetActive(false);
        games.game5.SetActive(false);
        games.game6.SetActive(false);
        games.gameTA.SetActive(false);

        //World 2 Level 2//        
        if (GeneralSettings.world2CurrentLevel == 2)
        {
            // Game numbers 1 to 6 map to game1 to game6. This switch is repeated in ResumeGame,
            // VideoForCoinsYes and VideoForCoinsNo, and in hiding form in WaitForAnimation and
            // BuyCoins, so a new game needs a case in each of them.
            switch (GeneralSettings.world2GameNumberInLevel[2])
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

        //World 2 Level 3//
        else if (GeneralSettings.world2CurrentLevel == 3)
        {
            // Level 3 has a single game, gameTA, for game number 1.
            switch (GeneralSettings.world2GameNumberInLevel[3])
            {
                case 1:
                    if (!games.gameTA.activeSelf) { games.gameTA.SetActive(true); }
                    break;
            }
        }

        //Invoke Start Game Level//
        Invoke("StartGame", startGameTime);

        //hints
        CheckCoinsForHint();

        // The Invoke above calls StartGame by its name as a string after startGameTime seconds, so
        // renaming StartGame breaks the call without a compile error. CheckCoinsForHint only
        // enables the hint button and never disables it.
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
    }
    /// <summary>
    /// Runs once, after the Awake delay. It sets Variables.startGame, which Update and the timers
    /// wait on, and zeroes the combo and the clock so the level begins at 00:00 with no multiplier.
    /// </summary>
    private void StartGame()
    {
        // Show Game Play Menu//
        menuManager.ShowMenu(menus.gamePlayMenu);

        //Let Game Level Start//
        Variables.startGame = true;

        //Reset Combo//
        combos.comboFull.fillAmount = 0.0f;
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;

        //Reset Timers//
        playTime = seconds = minutes = 0;

        //World 2 Level 2//
        if (GeneralSettings.world2CurrentLevel == 2)
        {
            //Start Game Timer Play Time//
            StartCoroutine(Playtimer());
        }
        //World 2 Level 3//
        else if (GeneralSettings.world2CurrentLevel == 3)
        {
            // Shows 00:30 before the first tick, with minutes just zeroed and 30 written as a
            // literal seconds value.
            timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);
            //Start Game Timer Play Time//
            StartCoroutine(CountdownTimer());
        }
    }

    /// <summary>
    /// Runs every frame. The hint timers and the wrong-answer window only advance while
    /// Variables.startGame is true, so they freeze during the start delay and any pause; the Escape
    /// check runs regardless.
    /// </summary>
    private void Update()
    {
        // Start Game Here//
        if (Variables.startGame)
        {
            HintBtnInactivity();

            DisableHintAfterSeconds();

            // The window only drains after a wrong answer. When no wrong answer is pending the
            // timer is already 0, so the block below keeps the count at zero every frame.
            if (isWrongAnswer) { timerForWrongAnswers -= Time.deltaTime; }

            // Example: wrong taps at 0.0 and 1.5 seconds give a count of 2, the window then ends
            // at 3.5 and the count drops to 0, so a tap at 4.0 starts again at 1.
            if (timerForWrongAnswers <= 0.0f)
            {
                timerForWrongAnswers = 0.0f;
                numberOfWrongAnswers = 0;

                isWrongAnswer = false;
            }

            // The count can only reach 5 while every gap between wrong taps stays under 2 seconds.
            PauseGameOnFiveWrongAnswers();
        }

        PauseGameOnBackspace();
    }

    /// <summary>
    /// Escape toggles between pause and resume. Variables.startGame is also false during the start
    /// delay, the penalty and the end, so Escape resumes only from the pause or video menu.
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

    /// <summary>
    /// Each loop waits one second and ticks once. PauseGame and BuyCoins stop it, and resuming
    /// starts a new one.
    /// </summary>
    private IEnumerator Playtimer()
    {
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1);
            playTime++;
            // Example: playTime 125 gives seconds 5 and minutes 2, shown as 02:05. Minutes wrap at
            // 60, so 3600 seconds shows 00:00.
            seconds = playTime % 60;
            minutes = (playTime / 60) % 60;
            timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }

    //FINDING HIDDEN OBJECTS TIMER AND TEXT SETUP//

    private int timeInt;
    /// <summary>
    /// Exposes the level-3 countdown so other code can read or change the seconds left; a change
    /// takes effect at the next tick.
    /// </summary>
    public int TimeInt
    {
        get { return timeInt; }
        set { timeInt = value; }
    }

    /// <summary>
    /// Counts timeInt down once per second while Variables.startGame holds. After zero the loop
    /// keeps running and repeats the end sounds every second until the flag drops or the coroutines
    /// are stopped.
    /// </summary>
    private IEnumerator CountdownTimer()
    {
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1);
            if (timeInt > 0)
            {
                // The clock sound plays before the decrement on the ticks from 5 down to 1, so
                // five times. Example: timeInt 5 plays the clock, becomes 4 and shows 00:04.
                if ( (timeInt <= 5 ) && (timeInt > 0) )
                {
                    SoundManager.Instance.ClockPlay();
                }

                timeInt--;
                // With a larger TimeInt, 75 after the decrement shows 01:15.
                seconds = timeInt % 60;
                minutes = (timeInt / 60) % 60;
                timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }
            else
            {
                // timeInt is 0 here, so this shows the minutes left from the previous tick
                // followed by 00.
                timeText.text = string.Format("{0:00}:{1:00}", minutes, timeInt);
                // Stops any clock sound still playing, then plays the end sound; both repeat on
                // every later tick while the loop runs.
                SoundManager.Instance.ClockPlayStop();
                SoundManager.Instance.ClockEndPlay();
            }
        }
    }

    /// <summary>
    /// Drives the idle nudge on the hint button through three exclusive cases, once per frame from
    /// Update.
    /// </summary>
    private void HintBtnInactivity()
    {
        // if hint not used for 10 seconds play hint button animation //
        if (hints.hintInactivityTime >= 0.0f && !hints.hintOn && (GeneralSettings.coins >= GeneralSettings.coinsForHint) )
        {
            // Drains while the timer is not negative, so the nudge fires on the first frame after
            // it dips below 0, about 10 seconds after the last reset.
            hints.hintInactivityTime -= Time.deltaTime;
        }
        // if enough coins play hint animation //
        else if (!hints.hintOn && (GeneralSettings.coins >= GeneralSettings.coinsForHint) )
        {
            // Reached only when the timer is negative, no hint is shown and coins suffice.
            // Resetting to 10 makes the nudge repeat about every 10 idle seconds.
            hints.buttonHintAnimHolder.animation.Play();

            SoundManager.Instance.SoundHintInactivity();

            hints.hintInactivityTime = 10.0f; //set timer back for another 10 seconds
        }
        // reset hint timer //
        else if (hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint)
        {
            // Holds the timer at 10 while a hint is shown or coins fall short, so the idle count
            // starts fresh once both clear. FillCombo also resets it, so each find restarts the
            // idle count.
            hints.hintInactivityTime = 10.0f;
        }
    }

    /// <summary>
    /// Ends a paid hint 1.5 seconds after it appears, measured only in unpaused frames because it
    /// runs from Update.
    /// </summary>
    private void DisableHintAfterSeconds()
    {
        if (hints.hintOn)
        {
            hints.hintDisableTime -= Time.deltaTime;
            if (hints.hintDisableTime <= 0.0f)
            {
                // hintOn is true inside this block, so the toggle always sets it to false.
                hints.hintOn = !hints.hintOn;

                // FindGameObjectsWithTag returns only active objects, so every shown object tagged
                // Hint is switched off here.
                var hintsArray = GameObject.FindGameObjectsWithTag("Hint");
                for (int i = 0; i < hintsArray.Length; i++)
                {
                    hintsArray[i].SetActive(false);
                }

                //Reset Hint Inactivity//        
                hints.hintInactivityTime = 10.0f;
                //Reset Hint Timer//        
                hints.hintDisableTime = 1.5f;
                //Check Coins For Hint//
                CheckCoinsForHint();
            }
        }
    }

    /// <summary>
    /// Waits until layer 0 of the animator reaches the end of its current state, then hides the
    /// game and stops the coroutines on this object; PauseGame already stopped the level timer.
    /// The loop yields at least one frame before checking, so the animator has begun its new state.
    /// </summary>
    public IEnumerator WaitForAnimation(Animator animator)
    {
        // Plays Between //
        do
        {
            yield return null;
        }
        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f);

        //World 2 Level 2//        
        if (GeneralSettings.world2CurrentLevel == 2)
        {
            // Hides the same game that Awake or ResumeGame switched on, using the same game-number
            // lookup.
            switch (GeneralSettings.world2GameNumberInLevel[2])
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
        //World 2 Level 3//
        else if (GeneralSettings.world2CurrentLevel == 3)
        {
            switch (GeneralSettings.world2GameNumberInLevel[3])
            {
                case 1:
                    if (games.gameTA.activeSelf) { games.gameTA.SetActive(false); }
                    break;
            }
        }
        //Stop Coroutines//        
        StopAllCoroutines();
        //Reset Combo//
        ResetCombo();
        // The combo was reset on the line above. DisableHint also clears any hint marker and makes
        // the hint button interactable whatever the coin count.
        DisableHint();

        // Switches to menu music and plays a click only once the pause animation has finished.
        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }

    //
    //ITEMS LIST AND TEXT SETUP
    //

    public void ChangeObjectInList(string key, string value)
    {
        // Fills the first of the four item slots whose text equals value. Slots are checked 1 to
        // 4, so if two slots show the same text only the lower one is replaced; if none matches,
        // nothing changes and the dictionary is not advanced.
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
    /// Refills one slot with the next queued label, or empties it when the queue is exhausted, then
    /// calls EnableCollider. EnableCollider activates and removes that same first entry, so the
    /// label shown and the object made findable stay paired.
    /// </summary>
    private void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
    {
        if (hiddenObjectsDictionary.Count > 0)
        {
            itemText.text = hiddenObjectsDictionary.First().Value;
            // Plays the named clip on the holder's legacy Animation component; if no clip has that
            // name, nothing plays.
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
    /// Enables the collider of the scene object paired with the first dictionary key, then removes
    /// that entry, so each call moves the queue forward by one. An empty dictionary leaves
    /// everything unchanged.
    /// </summary>
    public void EnableCollider()
    {
        //Any Hidden Objects Left//        
        if (hiddenObjectsDictionary.Count > 0)
        {
            #region Enable Hidden Objects

            // Each label maps to a numbered scene object, from Butterfly to Object_1 through
            // Dragon to Object_42. An unlisted key enables nothing but is still removed below.
            switch (hiddenObjectsDictionary.First().Key)
            {
                case "Butterfly":
                    // GameObject.Find searches active objects by name, so the target object must
                    // be active when this runs.
                    GameObject.Find("Object_1").collider2D.enabled = true;
                    break;
                case "Ribbon":
                    GameObject.Find("Object_2").collider2D.enabled = true;
                    break;
                case "Yellow Rose":
                    GameObject.Find("Object_3").collider2D.enabled = true;
                    break;
                case "Crow":
                    GameObject.Find("Object_4").collider2D.enabled = true;
                    break;
                case "Giraffe":
                    GameObject.Find("Object_5").collider2D.enabled = true;
                    break;
                case "Golf Clubs":
                    GameObject.Find("Object_6").collider2D.enabled = true;
                    break;
                case "Pineapple":
                    GameObject.Find("Object_7").collider2D.enabled = true;
                    break;
                case "Daisy":
                    GameObject.Find("Object_8").collider2D.enabled = true;
                    break;
                case "Lipstick":
                    GameObject.Find("Object_9").collider2D.enabled = true;
                    break;
                case "Desk Globe":
                    GameObject.Find("Object_10").collider2D.enabled = true;
                    break;
                case "Buddha":
                    GameObject.Find("Object_11").collider2D.enabled = true;
                    break;
                case "Truck":
                    GameObject.Find("Object_12").collider2D.enabled = true;
                    break;
                case "Rabbit":
                    GameObject.Find("Object_13").collider2D.enabled = true;
                    break;
                case "Pigeon":
                    GameObject.Find("Object_14").collider2D.enabled = true;
                    break;
                case "Twine":
                    GameObject.Find("Object_15").collider2D.enabled = true;
                    break;
                case "Sneakers":
                    GameObject.Find("Object_16").collider2D.enabled = true;
                    break;
                case "Shaving Brush":
                    GameObject.Find("Object_17").collider2D.enabled = true;
                    break;
                case "Wrench":
                    GameObject.Find("Object_18").collider2D.enabled = true;
                    break;
                case "Ladle":
                    GameObject.Find("Object_19").collider2D.enabled = true;
                    break;
                case "Accordion":
                    GameObject.Find("Object_20").collider2D.enabled = true;
                    break;
                case "Hand Fan":
                    GameObject.Find("Object_21").collider2D.enabled = true;
                    break;
                case "Bananas":
                    GameObject.Find("Object_22").collider2D.enabled = true;
                    break;
                case "Penguin":
                    GameObject.Find("Object_23").collider2D.enabled = true;
                    break;
                case "Guitar":
                    GameObject.Find("Object_24").collider2D.enabled = true;
                    break;
                case "Wine":
                    GameObject.Find("Object_25").collider2D.enabled = true;
                    break;
                case "Vase":
                    GameObject.Find("Object_26").collider2D.enabled = true;
                    break;
                case "Ship":
                    GameObject.Find("Object_27").collider2D.enabled = true;
                    break;
                case "Scroll":
                    GameObject.Find("Object_28").collider2D.enabled = true;
                    break;
                case "Pear":
                    GameObject.Find("Object_29").collider2D.enabled = true;
                    break;
                case "Harp":
                    GameObject.Find("Object_30").collider2D.enabled = true;
                    break;
                case "Cannon":
                    GameObject.Find("Object_31").collider2D.enabled = true;
                    break;
                case "Nest":
                    GameObject.Find("Object_32").collider2D.enabled = true;
                    break;
                case "Trophy":
                    GameObject.Find("Object_33").collider2D.enabled = true;
                    break;
                case "Crystal Glass":
                    GameObject.Find("Object_34").collider2D.enabled = true;
                    break;
                case "Bowling Ball":
                    GameObject.Find("Object_35").collider2D.enabled = true;
                    break;
                case "Hamburger":
                    GameObject.Find("Object_36").collider2D.enabled = true;
                    break;
                case "Mushroom":
                    GameObject.Find("Object_37").collider2D.enabled = true;
                    break;
                case "Perfume":
                    GameObject.Find("Object_38").collider2D.enabled = true;
                    break;
                case "Bottle":
                    GameObject.Find("Object_39").collider2D.enabled = true;
                    break;
                case "Croissant":
                    GameObject.Find("Object_40").collider2D.enabled = true;
                    break;
                case "Clipboard":
                    GameObject.Find("Object_41").collider2D.enabled = true;
                    break;
                case "Dragon":
                    GameObject.Find("Object_42").collider2D.enabled = true;
                    break;
            }

            // The entry is removed only after the switch, so First() here, in the switch and in
            // SetAndRemoveText all refer to the same entry.
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
            #endregion
        }
    }

    /// <summary>
    /// Adds points for one find, multiplied by the active combo level. Example: 10 points with
    /// combo4x adds 40, and with no combo flag set it adds 10.
    /// </summary>
    public void AddScore(int pointsPerObject)
    {
        // Add score with multicontrol //
        if (combos.combo2x)
        {
            // The first set flag wins, checked from 2x upward.
            pointsSum += (2 * pointsPerObject);
        }
        else if (combos.combo3x)
        {
            pointsSum += (3 * pointsPerObject);
        }
        else if (combos.combo4x)
        {
            pointsSum += (4 * pointsPerObject);
        }
        else if (combos.combo5x)
        {
            pointsSum += (5 * pointsPerObject);
        }
        else if (combos.combo6x)
        {
            pointsSum += (6 * pointsPerObject);
        }
        else
        {
            pointsSum += (1 * pointsPerObject);
        }

        //Save Points
        GeneralSettings.world2PointsSum = pointsSum;
    }

    //
    // Combo System//
    //
    public void FillCombo()
    {
        // Each find refills the bar to 1 and steps the multiplier up one level, but only if the
        // bar has drained at least a little since the last find; a find while the bar is still
        // exactly 1 matches no branch and leaves the level unchanged. Example: a first find at
        // fill 0 sets 2x, and a second find at fill 0.6 moves to 3x.
        if (numberOfHiddenObjects > 0)
        {
            // An empty bar means no combo, so a find here starts the combo at 2x.
            if (combos.comboFull.fillAmount == 0.0f)
            {
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = true;
            }
            else if (combos.comboFull.fillAmount < 1.0f && combos.combo2x)
            {
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = false;
                combos.combo3x = true;
            }
            else if (combos.comboFull.fillAmount < 1.0f && combos.combo3x)
            {
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = combos.combo3x = false;
                combos.combo4x = true;
            }
            else if (combos.comboFull.fillAmount < 1.0f && combos.combo4x)
            {
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = combos.combo3x = combos.combo4x = false;
                combos.combo5x = true;
            }
            else if (combos.comboFull.fillAmount < 1.0f && combos.combo5x)
            {
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
            else if (combos.comboFull.fillAmount < 1.0f && combos.combo6x)
            {
                // 6x is the top level, so a find while at 6x only refills the bar.
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
        }        
        // The correct sound and the idle-timer reset happen on every call, even when
        // numberOfHiddenObjects is 0 and the combo is left alone.
        SoundManager.Instance.SoundCorrectPlay();

        hints.hintInactivityTime = 10.0f;
    }
    /// <summary>
    /// Drains the combo bar at one third per second, so a full bar empties in 3 seconds, and clears
    /// every flag once the fill reaches 0. At 60 frames per second each call removes about 0.0056,
    /// so it has to be called every frame for the combo to run out over time.
    /// </summary>
    public void ComboByTime()
    {
        // 3 * 1/3fillAmount = 1;
        // 3 * 0.3333334fillAmount = 1;

        if (combos.combo2x)
        {
            combos.comboFull.fillAmount -= 1.0f / 3.0f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo3x)
        {
            combos.combo2x = false;
            combos.comboFull.fillAmount -= 1.0f / 3.0f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo4x)
        {
            combos.combo2x = combos.combo3x = false;
            combos.comboFull.fillAmount -= 1.0f / 3.0f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo5x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = false;
            combos.comboFull.fillAmount -= 1.0f / 3.0f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo6x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
            combos.comboFull.fillAmount -= 1.0f / 3.0f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x =combos.combo6x = false;
            }
        }
        else
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
        }
    }

    //
    // Wrong Answers With Penalty System //
    //
    public void WrongAnswer()
    {
        // Each wrong tap opens the window, or restarts it at the full 2 seconds, and is counted.
        isWrongAnswer = true;

        timerForWrongAnswers = 2.0f;
        if (timerForWrongAnswers >= 0.0f) { numberOfWrongAnswers++; }

        // The ray origin lies at the mouse position on the camera's near plane; only its x and y
        // are used, with z fixed at 20 for the marker.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 pos = ray.origin;

        //Wrong Answers Pooling//
        GameObject wrongObject = WrongAnswerObjectPooler.instance.GetPooledObject();
        // With no free pooled marker the method returns here: the tap has already been counted,
        // but the sound, the combo reset and the hint reset are skipped.
        if (wrongObject == null) { return; }
        wrongObject.transform.position = new Vector3(pos.x, pos.y, 20.0f);
        wrongObject.transform.rotation = transform.rotation;
        wrongObject.SetActive(true);

        SoundManager.Instance.SoundWrongPlay();

        // Reset Combo And Button Hint //        
        ResetCombo();
        // A wrong tap costs the combo and removes any active hint marker.
        DisableHint();
    }
    /// <summary>
    /// Clears the count and the window and hides every active object tagged WrongAnswer, but only
    /// when at least one wrong tap is counted; with a count of 0 the markers are left as they are.
    /// </summary>
    public void ResetWrongAnswers()
    {
        if (numberOfWrongAnswers > 0)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0.0f;

            isWrongAnswer = false;

            var wrongArray = GameObject.FindGameObjectsWithTag("WrongAnswer");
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
    /// The counters are zeroed before pausing so that the penalty fires once for each fifth tap.
    /// </summary>
    public void PauseGameOnFiveWrongAnswers()
    {
        if (numberOfWrongAnswers >= 5)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0.0f;
            isWrongAnswer = false;

            // PauseGame opens the pause menu and starts WaitForAnimation on its Animator. The
            // pause menu is then hidden so that only the penalty menu shows.
            PauseGame();

            //Pause Menu and Penalty Menu two seconds penality //
            if (menus.pauseMenu.activeSelf)
            {
                menus.pauseMenu.SetActive(false);
            }

            menuManager.ShowMenu(menus.penaltyPauseMenu);
            // SendMessage calls a method named Start on the penalty script's GameObject so that it
            // runs again on each penalty; RequireReceiver logs an error if no component there has
            // that method.
            scripts.penaltyPauseMenuScript.SendMessage("Start", SendMessageOptions.RequireReceiver);
        }
    }

    //
    // Buttons Area //
    //
    public void PauseGame()
    {
        // Show Pause Menu //
        menuManager.ShowMenu(menus.pauseMenu);

        // Pause Game //
        Variables.startGame = false;
        // With startGame cleared on the line above, Update stops its hint and wrong-answer logic.
        // StopAllCoroutines ends the running level timer at once.
        Variables.pauseOn = true;
        StopAllCoroutines();

        // Started after StopAllCoroutines so that it is not stopped by it; it hides the game once
        // the pause menu's animation completes.
        StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));

        // Show Banner //
        BannerAndInterstital.Instance.ShowBanner();
    }

    /// <summary>
    /// The game object is shown straight away, but the play flags and the timer are only restored
    /// by WaitForPauseMenuToClose, once both the pause and penalty menus are inactive.
    /// </summary>
    public void ResumeGame()
    {
        // Show Game Play Menu //
        menuManager.ShowMenu(menus.gamePlayMenu);

        // Paused All Actions In Game //
        StartCoroutine(WaitForPauseMenuToClose());

        //World 2 Level 2//        
        if (GeneralSettings.world2CurrentLevel == 2)
        {            
            switch (GeneralSettings.world2GameNumberInLevel[2])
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
        //World 2 Level 3//
        else if (GeneralSettings.world2CurrentLevel == 3)
        {
            switch (GeneralSettings.world2GameNumberInLevel[3])
            {
                case 1:
                    if (!games.gameTA.activeSelf) { games.gameTA.SetActive(true); }
                    break;
            }
        }

        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();

        // Hide Banner //
        BannerAndInterstital.Instance.HideBanner();
    }
    /// <summary>
    /// Polls once per frame; the first yield makes at least one frame pass even if both menus are
    /// already closed.
    /// </summary>
    private IEnumerator WaitForPauseMenuToClose()
    {
        // Pause Menu And Penalty Plays Between //

        do
        {
            yield return null;
        }
        while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);

        // Can Play //
        Variables.startGame = true;
        // Restarts the timer that matches the level. playTime was not zeroed, so the level-2 clock
        // carries on, and the level-3 countdown resumes from the remaining timeInt.
        Variables.pauseOn = false;

        //World 2 Level 2//        
        if (GeneralSettings.world2CurrentLevel == 2)
        {
            StartCoroutine(Playtimer());
        }
        //World 2 Level 3//
        else if (GeneralSettings.world2CurrentLevel == 3)
        {
            StartCoroutine(CountdownTimer());
        }
    }
    /// <summary>
    /// Clears all five multiplier flags and empties the bar, so the next FillCombo starts again at
    /// 2x.
    /// </summary>
    public void ResetCombo()
    {
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        combos.comboFull.fillAmount = 0.0f;
    }

    /// <summary>
    /// Returns the name of the object under screen point v, or an empty string. A zero-direction
    /// Physics2D.Raycast only hits colliders that contain the start point, and disabled colliders
    /// are not hit, so a hidden object whose collider is off cannot be returned.
    /// </summary>
    public string RaycastFunct2D(Vector3 v)
    {
        // ScreenToWorldPoint returns a Vector3, and converting it to Vector2 drops its z.
        Vector2 worldPoint = Camera.main.ScreenToWorldPoint(v);
        RaycastHit2D hitInfo = Physics2D.Raycast(worldPoint, Vector2.zero);
        if (hitInfo.collider != null)
        {
            return hitInfo.transform.name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Acts only when no hint is shown. The combo reset and the click sound below run on every
    /// press, so pressing while a hint is active still loses the combo.
    /// </summary>
    public void Hint()
    {
        // Can Hint//
        if (!hints.hintOn)
        {
            // enough coins //
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                // Example: with 25 coins and coinsForHint 10, the player keeps 15, which is saved
                // to PlayerPrefs at once.
                GeneralSettings.coins -= GeneralSettings.coinsForHint;
                PlayerPrefs.SetInt("coins", GeneralSettings.coins);
                PlayerPrefs.Save();

                // Lost Coins Animation //
                hints.lostCoinsAnimator.Play(hints.lostCoinsState, -1, 0.0f);

                // Hints//
                HintTheObject();
            }
                // not enough coins //
            else
            {
                Debug.LogWarning("coins<: ");
                // When coins fall short, the round is paused and the video-for-coins menu is
                // offered instead.
                BuyCoins();
            }
        }
        //Reset Combo//
        ResetCombo();

        SoundManager.Instance.SoundClickPlay();
    }
    /// <summary>
    /// Children of HiddenObjects are checked in hierarchy order, and the first one with an enabled
    /// 2D collider gets the marker.
    /// </summary>
    private void HintTheObject()
    {
        // It Finds All Hidden Objects And Makes A Circle //
        GameObject hiddenObjects = GameObject.Find("HiddenObjects");

        if (hiddenObjects != null)
        {
            int hiddenObjectsSize = hiddenObjects.transform.childCount;

            for (int i = 0; i < hiddenObjectsSize; i++)
            {
                if (hiddenObjects.transform.GetChild(i).collider2D.enabled)
                {
                    // Creates HintAnimation At Hidden Objects Position //
                    GameObject hintObject = HintObjectPooler.instance.GetPooledObject();
                    // Returning here on an empty pool leaves hintOn false and the button enabled.
                    if (hintObject == null) { return; }

                    // Hint On //
                    hints.hintOn = true;

                    // The marker takes the object's x, y and rotation, with z fixed at 20 like the
                    // wrong-answer markers.
                    hintObject.transform.position = new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x, hiddenObjects.transform.GetChild(i).transform.position.y, 20.0f);
                    hintObject.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;
                    hintObject.SetActive(true);

                    // Disable Hint Button //
                    if (hintObject.activeInHierarchy)
                    {
                        // The button stays disabled until DisableHint, or DisableHintAfterSeconds
                        // when coins suffice, turns it back on.
                        DisableBtnHint();
                    }
                    // break stops after the first marked object, so each hint shows one object.
                    break;
                }
            }
        }
        else { Debug.LogWarning("hiddenObjects is null: " + hiddenObjects); }
    }
    /// <summary>
    /// Cancels any hint at once, resets both hint timers to their start values and makes the button
    /// interactable whatever the coin count. WrongAnswer, WaitForAnimation and BuyCoins call it.
    /// </summary>
    public void DisableHint()
    {
        hints.hintOn = false;
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10.0f;
        var hintsArray = GameObject.FindGameObjectsWithTag("Hint");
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
    /// Only ever enables the button; when coins are short the button keeps whatever state it had.
    /// </summary>
    private void CheckCoinsForHint()
    {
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
    //
    // Buy Coins->Watch Video For Coins
    //
    private void BuyCoins()
    {
        // Pauses the round with the video menu instead of the pause menu, shows no banner and does
        // not wait on an animation: it hides the game at once, resets the combo and the hint, and
        // swaps to menu music. A UnityException from any step is logged, and the steps after it
        // are skipped.
        try
        {
            // Menus//
            menuManager.ShowMenu(menus.videoForCoinsMenu);
            Variables.startGame = false;
            Variables.pauseOn = true;
            // Stops the level timer; VideoForCoinsYes and VideoForCoinsNo start it again.
            StopAllCoroutines();

            //World 2 Level 2//        
            if (GeneralSettings.world2CurrentLevel == 2)
            {
                switch (GeneralSettings.world2GameNumberInLevel[2])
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
            //World 2 Level 3//
            else if (GeneralSettings.world2CurrentLevel == 3)
            {
                switch (GeneralSettings.world2GameNumberInLevel[3])
                {
                    case 1:
                        if (games.gameTA.activeSelf) { games.gameTA.SetActive(false); }
                        break;
                }
            }

            // Reset Combo And Hints//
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
    /// Starts the ad video and goes straight back to play. It unhides the game and starts the
    /// level's timer again, since BuyCoins stopped it.
    /// </summary>
    public void VideoForCoinsYes()
    {
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();

        Variables.startGame = true;
        Variables.pauseOn = false;

        //World 2 Level 2//        
        if (GeneralSettings.world2CurrentLevel == 2)
        {
            switch (GeneralSettings.world2GameNumberInLevel[2])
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
            // Level 2 resumes the count-up clock from the stored playTime.
            StartCoroutine(Playtimer());
        }
        //World 2 Level 3//
        else if (GeneralSettings.world2CurrentLevel == 3)
        {
            switch (GeneralSettings.world2GameNumberInLevel[3])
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

        // The gameplay menu is shown last, after the game and the timer are restored.
        menuManager.ShowMenu(menus.gamePlayMenu);
    }

    /// <summary>
    /// Declines the video and resumes play in the same way as VideoForCoinsYes, minus the ad call:
    /// it sets the flags, unhides the game, restarts the level timer and restores the game music
    /// and the gameplay menu.
    /// </summary>
    public void VideoForCoinsNo()
    {
        Variables.startGame = true;
        Variables.pauseOn = false;

        //World 2 Level 2//        
        if (GeneralSettings.world2CurrentLevel == 2)
        {
            switch (GeneralSettings.world2GameNumberInLevel[2])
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
        //World 2 Level 3//
        else if (GeneralSettings.world2CurrentLevel == 3)
        {
            switch (GeneralSettings.world2GameNumberInLevel[3])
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
}
