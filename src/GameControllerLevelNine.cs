/*
 * Runs one play session of a hidden-object level, where GeneralSettings.world2CurrentLevel (6 or
 * 7) and world2GameNumberInLevel choose which game root is shown and which clock runs: a count-up
 * clock for level 6, or a 30-second countdown for level 7. Awake resets state and schedules
 * StartGame, and from then on Update drives hint timing and the wrong-answer penalty while the
 * static Variables.startGame is true. Pausing, the video-for-coins offer and the
 * five-wrong-answers penalty all clear startGame, stop every coroutine and later start a fresh
 * clock coroutine. A found object passes through ChangeObjectInList, SetAndRemoveText and
 * EnableCollider, which use up hiddenObjectsDictionary one entry at a time, while FillCombo and
 * AddScore raise a 2x to 6x score multiplier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameControllerLevelNine : MonoBehaviour
{
    /// <summary>
    /// Scene-wired holders for scripts, item slots, combo state, game roots, menus, hints and bingo
    /// data; the rest of this class reads and writes their fields directly.
    /// </summary>
    public ScriptsL8 scripts;
    public ItemsL8 items;
    public CombosL8 combos;
    public GamesL8 games;
    public MenusL8 menus;
    public HintL8 hints;
    public BingoL8 bingos;
    public Text timeText;   
    /// <summary>
    /// playTime counts whole seconds for the level 6 clock. minutes and seconds are shared by both
    /// clocks and hold the last value shown in timeText.
    /// </summary>
    private int playTime = 0, minutes, seconds;
    private GameObject item1, item2, item3, item4;
    private Text item1text, item2text, item3text, item4text;
    [HideInInspector]
    public int pointsSum, numberOfHiddenObjects;
    [HideInInspector]
    public Dictionary<string, string> hiddenObjectsDictionary;
    [HideInInspector]
    public float startGameTime, timerForWrongAnswers;
    /// <summary>
    /// Lets Update drain timerForWrongAnswers only after a wrong answer. Once the timer reaches 0,
    /// the flag and the count are cleared.
    /// </summary>
    private bool isWrongAnswer;
    [HideInInspector]
    public int numberOfWrongAnswers;

	public MenuManager menuManager;

    private int timeInt;
    /// <summary>
    /// Seconds left on the level 7 countdown. Awake sets it to 30. Pauses do not reset it, so a
    /// resumed countdown carries on from where it stopped.
    /// </summary>
    public int TimeInt 
    {
        get { return timeInt; }
        set { timeInt = value; }
    }

    void Awake()
    {
        // Stores the current world and level in PlayerPrefs and writes them to disk at once with
        // Save.
        PlayerPrefs.SetInt("world2Level", GeneralSettings.world2CurrentLevel);
        PlayerPrefs.SetInt("world", GeneralSettings.currentWorld);
        PlayerPrefs.Save();
        print("game in level " + GeneralSettings.world2CurrentLevel
            + ": " + GeneralSettings.world2GameNumberInLevel[GeneralSettings.world2CurrentLevel]);
        // Puts the session counters in a known state before anything else runs, since several of
        // these fields are public and shared.
        startGameTime = 1.25f;
        numberOfHiddenObjects = pointsSum = 0;
        // All four item slots start empty. SetAndRemoveText fills them later.
        items.item1text.text = items.item2text.text = items.item3text.text = items.item4text.text = string.Empty;
        timerForWrongAnswers = 0;
        numberOfWrongAnswers = 0;
        // Animator.StringToHash turns a full state path into the integer id that Animator.Play and
        // state checks accept.
        bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");
        timeInt = 30;
        hints.hintDisableTime = 1.5f;
        // Ten seconds of no hint use before HintBtnInactivity plays the button's nudge animation.
        // HintBtnInactivity and DisableHintAfterSeconds reset it to 10 again and again.
        hints.hintInactivityTime = 10f;
        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

		// Gives the menu manager the same five menus that are disabled just below.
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

		// Hides all seven game roots first, so that only the one picked below ends up active.
		games.game1.SetActive(false);
        games.game2.SetActive(false);
        games.game3.SetActive(false);
        games.game4.SetActive(false);
        games.game5.SetActive(false);
        games.game6.SetActive(false);
        games.gameTA.SetActive(false);

        // Level 6 picks one of six game roots by its game number. Level 7 only knows game number
        // 1, which is gameTA. Any other level or number leaves every root hidden.
        if (GeneralSettings.world2CurrentLevel == 6)
        {
            switch (GeneralSettings.world2GameNumberInLevel[6])
            {
                case 1:
                    if(games.game1.activeSelf != true)
                        games.game1.SetActive(true);
                    break;
                case 2:
                    if(games.game2.activeSelf != true)
                        games.game2.SetActive(true);
                    break;
                case 3:
                    if(games.game3.activeSelf != true)
                        games.game3.SetActive(true);
                    break;
                case 4:
                    if(games.game4.activeSelf != true)
                        games.game4.SetActive(true);
                    break;
                case 5:
                    if(games.game5.activeSelf != true)
                        games.game5.SetActive(true);
                    break;
                case 6:
                    if(games.game6.activeSelf != true)
                        games.game6.SetActive(true);
                    break;
            }
        }
        else if (GeneralSettings.world2CurrentLevel == 7)
        {
            switch (GeneralSettings.world2GameNumberInLevel[7])
            {
                case 1:
                    if(games.gameTA.activeSelf != true)
                    { 
                         games.gameTA.SetActive(true);
                    }
                    break;
            }
        }

        // Invoke calls StartGame by name once, after 1.25 seconds. Until then startGame is false,
        // so Update skips all game logic.
        Invoke("StartGame", startGameTime);

        // Only turns the hint button on when the player can afford a hint. The button is never
        // turned off here.
        CheckCoinsForHint();

        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
    }

    private void StartGame()
    {
		// From here on the static Variables.startGame flag controls Update's game logic and keeps
		// both clock loops running.
		menuManager.ShowMenu(menus.gamePlayMenu);

        Variables.startGame = true;
        combos.comboFull.fillAmount = 0;
        // Each new session starts with no multiplier and an empty combo bar.
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        playTime = 0;
        seconds = minutes = 0;

        // Only one clock coroutine is started, and which one depends on the level. Levels other
        // than 6 and 7 get no clock.
        if (GeneralSettings.world2CurrentLevel == 6)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 7)
        {
            // Shows "00:30" right away, since minutes is 0 here and the literal 30 matches the
            // starting value of timeInt set in Awake.
            timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);
            StartCoroutine(CountdownTimer());
        }
    }

    void Update()
    {
        // Hint timing, the wrong-answer window and the penalty check run only during active play.
        // The Escape check below runs in every state.
        if (Variables.startGame)
        {
            HintBtnInactivity();
            DisableHintAfterSeconds();
            // The wrong-answer window runs in real frame time. Any wrong answer resets it to 2
            // seconds, so answers that come less than 2 seconds apart keep adding to the same
            // count.
            if (isWrongAnswer)
                timerForWrongAnswers -= Time.deltaTime;

            if (timerForWrongAnswers <= 0)
            {
                timerForWrongAnswers = 0;
                numberOfWrongAnswers = 0;
                isWrongAnswer = false;
            }
            PauseGameOnFiveWrongAnswers();
        }
        PauseGameOnBackspace();
    }

    /// <summary>
    /// Reacts to the Escape key being released. During play it pauses the game. If the pause menu
    /// or the video offer is open, it resumes instead. In any other state, such as the penalty
    /// menu, it does nothing.
    /// </summary>
    private void PauseGameOnBackspace()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Variables.startGame == true)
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
    /// Count-up clock for level 6. It ticks once a second while Variables.startGame is true, and a
    /// pause stops it. playTime is only zeroed in
    /// StartGame, so a resume continues from the paused value. Example: playTime 3725 shows
    /// "02:05", because the minutes wrap at 60.
    /// </summary>
    private IEnumerator Playtimer()
    {
        while (Variables.startGame == true)
        {
            yield return new WaitForSeconds(1f);
            playTime++;
            seconds = playTime % 60;
            minutes = (playTime / 60) % 60;
            timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }

    /// <summary>
    /// Level 7 countdown, with one tick per second while startGame is true. Example: with timeInt
    /// at 5 the clock sound plays, timeInt drops to 4 and "00:04" is shown. Once timeInt is 0, the
    /// else branch runs on every later tick for as long as startGame stays true.
    /// </summary>
    private IEnumerator CountdownTimer()
    {
        while (Variables.startGame == true)
        {
            yield return new WaitForSeconds(1f);
            if (timeInt > 0)
            {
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
                // Here timeInt is 0 and minutes keeps its last computed value, so the display
                // reads "00:00".
                timeText.text = string.Format("{0:00}:{1:00}", minutes, timeInt);
                SoundManager.Instance.ClockPlayStop();
                SoundManager.Instance.ClockEndPlay();
            }
        }
    }

    /// <summary>
    /// Counts hintInactivityTime down while no hint is showing and the player can afford one. When
    /// it goes below 0, the next frame plays the hint button animation and sound and restarts the
    /// 10-second wait. While a hint is on or coins are short, the timer is held at 10.
    /// </summary>
    void HintBtnInactivity()
    {
        if (hints.hintInactivityTime >= 0 && !hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime -= Time.deltaTime;
        }
        else if (!hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.buttonHintAnimHolder.animation.Play();
            SoundManager.Instance.SoundHintInactivity();
            hints.hintInactivityTime = 10f;
        }
        else if (hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime = 10f;
        }
    }

    /// <summary>
    /// A shown hint stays on for hintDisableTime (1.5 seconds). Then every object tagged "Hint" is
    /// hidden and both hint timers are reset. CheckCoinsForHint turns the button back on only if
    /// coins still cover another hint; HintTheObject had turned it off.
    /// </summary>
    void DisableHintAfterSeconds()
    {
        if (hints.hintOn)
        {
            hints.hintDisableTime -= Time.deltaTime;
            if (hints.hintDisableTime <= 0)
            {
                hints.hintOn = !hints.hintOn;
                GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
                for (int i = 0; i < hintsArray.Length; ++i)
                {
                    hintsArray[i].SetActive(false);
                }
                hints.hintInactivityTime = 10f;
                hints.hintDisableTime = 1.5f;
                CheckCoinsForHint();
            }
        }
    }

    /// <summary>
    /// Runs after PauseGame. The do-while yields at least one frame before the first check, then
    /// waits until layer 0 of the animator has played its current state once (normalizedTime 1).
    /// Only after that is the game root hidden and the session's combo, hint and music state torn
    /// down.
    /// </summary>
    public IEnumerator WaitForAnimation(Animator animator)
    {
        do
        {
            yield return null;
        } while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f);

        // Hides the same game root that Awake chose, using the same level and game-number rules.
        if (GeneralSettings.world2CurrentLevel == 6)
        {
            switch (GeneralSettings.world2GameNumberInLevel[6])
            {
                case 1:
                    if(games.game1.activeSelf == true)
                         games.game1.SetActive(false);
                    break;
                case 2:
                    if(games.game2.activeSelf == true)
                       games.game2.SetActive(false);
                    break;
                case 3:
                    if(games.game3.activeSelf == true)
                       games.game3.SetActive(false);
                    break;
                case 4:
                    if(games.game4.activeSelf == true)
                       games.game4.SetActive(false);
                    break;
                case 5:
                    if(games.game5.activeSelf == true)
                       games.game5.SetActive(false);
                    break;
                case 6:
                    if(games.game6.activeSelf == true)
                       games.game6.SetActive(false);
                    break;
            }
        }
        else if (GeneralSettings.world2CurrentLevel == 7)
        {
            switch (GeneralSettings.world2GameNumberInLevel[7])
            {
                case 1:
                    if (games.gameTA.activeSelf == true)
                    {
                        games.gameTA.SetActive(false);
                    }
                    break;
            }
        }

        // Stops every coroutine on this component; PauseGame already stopped the clocks. A
        // WaitForPauseMenuToClose still waiting would be stopped too.
        StopAllCoroutines();
        // The combo and hint are cleared so that a resumed game starts from an empty bar with the
        // hint button on.
        ResetCombo();
        DisableHint();
        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }

    /// <summary>
    /// The clock loops stop at once. startGame = false also stops the hint and wrong-answer logic
    /// in Update.
    /// </summary>
    public void PauseGame()
    {
		// ShowMenu is called before startGame is cleared, so the pause menu appears in the same
		// frame.
		menuManager.ShowMenu(menus.pauseMenu);

        Variables.startGame = false;
        Variables.pauseOn = true;

        // Stops the running clock and any WaitForPauseMenuToClose or WaitForAnimation left over
        // from earlier pauses, before the new WaitForAnimation starts.
        StopAllCoroutines();
        StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));
		BannerAndInterstital.Instance.ShowBanner();

	}

    /// <summary>
    /// Shows the game again and brings the game root back at once. startGame and the clock only
    /// restart in WaitForPauseMenuToClose, after the pause menus are inactive.
    /// </summary>
    public void ResumeGame()
    {
        menuManager.ShowMenu(menus.gamePlayMenu);
        // This coroutine is the only way a normal pause gets startGame back to true and restarts
        // the clock.
        StartCoroutine(WaitForPauseMenuToClose());

        if (GeneralSettings.world2CurrentLevel == 6)
        {
            switch (GeneralSettings.world2GameNumberInLevel[6])
            {
                case 1:
                    if(games.game1.activeSelf != true)
                         games.game1.SetActive(true);
                    break;
                case 2:
                    if(games.game2.activeSelf != true)
                        games.game2.SetActive(true);
                    break;
                case 3:
                    if(games.game3.activeSelf != true)
                        games.game3.SetActive(true);
                    break;
                case 4:
                    if(games.game4.activeSelf != true)
                        games.game4.SetActive(true);
                    break;
                case 5:
                    if(games.game5.activeSelf != true)
                        games.game5.SetActive(true);
                    break;
                case 6:
                    if(games.game6.activeSelf != true)
                        games.game6.SetActive(true);
                    break;
            }
        }
        else if (GeneralSettings.world2CurrentLevel == 7)
        {
            switch (GeneralSettings.world2GameNumberInLevel[7])
            {
                case 1:
                    if(games.gameTA.activeSelf != true)
                    { 
                        games.gameTA.SetActive(true);
                    }
                    break;
            }
        }

        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
		BannerAndInterstital.Instance.HideBanner();
	}

    /// <summary>
    /// Polls once per frame until both the pause menu and the penalty menu are inactive. A resume
    /// while the penalty menu is still open therefore waits for it to close. It then starts a new
    /// clock coroutine. playTime and timeInt keep their values, so the clock continues from where
    /// it stopped.
    /// </summary>
    IEnumerator WaitForPauseMenuToClose()
    {
        do
        {
            yield return null;
        } while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);

        Variables.startGame = true;
        Variables.pauseOn = false;

        if (GeneralSettings.world2CurrentLevel == 6)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 7)
        {
            StartCoroutine(CountdownTimer());
        }
    }

    /// <summary>
    /// Finds the first item slot whose text exactly equals value and refills or clears that slot.
    /// If no slot matches, nothing changes, including the dictionary.
    /// </summary>
    public void ChangeObjectInList(string key, string value)
    {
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
    /// Fills the slot with the first remaining dictionary value and plays its appear animation, or
    /// clears it with the disappear animation when the dictionary is empty. EnableCollider then
    /// enables the collider of that same first entry and removes it, so the shown text and the
    /// object that can be clicked stay paired.
    /// </summary>
    private void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
    {
        if(hiddenObjectsDictionary.Count > 0)
        {
            itemText.text = hiddenObjectsDictionary.First().Value;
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
    /// Makes the first entry's scene object clickable by enabling its 2D collider, then removes the
    /// entry. Example: key "Key" enables the collider on "Object_4". A key not listed here enables
    /// no collider, but its entry is still removed. If the dictionary is empty, nothing happens.
    /// </summary>
    public void EnableCollider()
    {
        if(hiddenObjectsDictionary.Count > 0)
        {
            switch (hiddenObjectsDictionary.First().Key)
            {
                case "Bells":
                    // GameObject.Find looks up the object by name among active objects in the
                    // scene. An enabled collider is what lets RaycastFunct2D report the object and
                    // lets HintTheObject choose it.
                    GameObject.Find("Object_1").collider2D.enabled = true;
                    break;
                case "Ladybug":
                    GameObject.Find("Object_2").collider2D.enabled = true;
                    break;
                case "Binoculars":
                    GameObject.Find("Object_3").collider2D.enabled = true;
                    break;
                case "Key":
                    GameObject.Find("Object_4").collider2D.enabled = true;
                    break;
                case "Hand Fork":
                    GameObject.Find("Object_5").collider2D.enabled = true;
                    break;
                case "Hand Fan":
                    GameObject.Find("Object_6").collider2D.enabled = true;
                    break;
                case "Christmas Ornament":
                    GameObject.Find("Object_7").collider2D.enabled = true;
                    break;
                case "Ribbon":
                    GameObject.Find("Object_8").collider2D.enabled = true;
                    break;
                case "Nest":
                    GameObject.Find("Object_9").collider2D.enabled = true;
                    break;
                case "Ceramic Jar":
                    GameObject.Find("Object_10").collider2D.enabled = true;
                    break;
                case "Padlock":
                    GameObject.Find("Object_11").collider2D.enabled = true;
                    break;
                case "Pigeon":
                    GameObject.Find("Object_12").collider2D.enabled = true;
                    break;
                case "Baseball Glove":
                    GameObject.Find("Object_13").collider2D.enabled = true;
                    break;
                case "Angel Statue":
                    GameObject.Find("Object_14").collider2D.enabled = true;
                    break;
                case "Boot":
                    GameObject.Find("Object_15").collider2D.enabled = true;
                    break;
                case "Cat Statue":
                    GameObject.Find("Object_16").collider2D.enabled = true;
                    break;
                case "Cannon":
                    GameObject.Find("Object_17").collider2D.enabled = true;
                    break;
                case "Fan":
                    GameObject.Find("Object_18").collider2D.enabled = true;
                    break;
                case "Dog":
                    GameObject.Find("Object_19").collider2D.enabled = true;
                    break;
                case "Gift Box":
                    GameObject.Find("Object_20").collider2D.enabled = true;
                    break;
                case "Watermelon":
                    GameObject.Find("Object_21").collider2D.enabled = true;
                    break;
                case "Axe":
                    GameObject.Find("Object_22").collider2D.enabled = true;
                    break;
                case "Boy":
                    GameObject.Find("Object_23").collider2D.enabled = true;
                    break;
                case "Billiard Ball":
                    GameObject.Find("Object_24").collider2D.enabled = true;
                    break;
                case "Santa Claus":
                    GameObject.Find("Object_25").collider2D.enabled = true;
                    break;
                case "Vase of Flowers":
                    GameObject.Find("Object_26").collider2D.enabled = true;
                    break;
                case "Globe":
                    GameObject.Find("Object_27").collider2D.enabled = true;
                    break;
                case "Baby Bottle":
                    GameObject.Find("Object_28").collider2D.enabled = true;
                    break;
                case "Saxophone":
                    GameObject.Find("Object_29").collider2D.enabled = true;
                    break;
                case "Red Pepper":
                    GameObject.Find("Object_30").collider2D.enabled = true;
                    break;
                case "Egyptian Bull":
                    GameObject.Find("Object_31").collider2D.enabled = true;
                    break;
                case "White Rose":
                    GameObject.Find("Object_32").collider2D.enabled = true;
                    break;
                case "Crown":
                    GameObject.Find("Object_33").collider2D.enabled = true;
                    break;
                case "Sandwich":
                    GameObject.Find("Object_34").collider2D.enabled = true;
                    break;
                case "Wrench":
                    GameObject.Find("Object_35").collider2D.enabled = true;
                    break;
                case "Newspaper":
                    GameObject.Find("Object_36").collider2D.enabled = true;
                    break;
                case "Coctail":
                    GameObject.Find("Object_37").collider2D.enabled = true;
                    break;
                case "Mushrooms":
                    GameObject.Find("Object_38").collider2D.enabled = true;
                    break;
                case "Accordion":
                    GameObject.Find("Object_39").collider2D.enabled = true;
                    break;
                case "Sewing Machine":
                    GameObject.Find("Object_40").collider2D.enabled = true;
                    break;
                case "Bouquet":
                    GameObject.Find("Object_41").collider2D.enabled = true;
                    break;
                case "Money Bag":
                    GameObject.Find("Object_42").collider2D.enabled = true;
                    break;
            }
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
        }
    }

    /// <summary>
    /// Adds pointsPerObject times the active multiplier, where the first true flag from 2x up to 6x
    /// wins and 1x is used when none is set. Example: with combo3x set and 10 points the sum grows
    /// by 30. The total is copied to GeneralSettings.world2PointsSum.
    /// </summary>
    public void AddScore(int pointsPerObject)
    {
        if (combos.combo2x == true)
        {
            pointsSum = pointsSum + (2 * pointsPerObject);
        }
        else if (combos.combo3x == true)
        {
            pointsSum = pointsSum + (3 * pointsPerObject);
        }
        else if (combos.combo4x == true)
        {
            pointsSum = pointsSum + (4 * pointsPerObject);
        }
        else if (combos.combo5x == true)
        {
            pointsSum = pointsSum + (5 * pointsPerObject);
        }
        else if (combos.combo6x == true)
        {
            pointsSum = pointsSum + (6 * pointsPerObject);
        }
        else
        {
            pointsSum = pointsSum + (1 * pointsPerObject);
        }

        GeneralSettings.world2PointsSum = pointsSum;
    }

    /// <summary>
    /// Each find refills the bar to 1 and moves the multiplier up one step, from none to 2x and on
    /// to 6x, where it stays. A step only happens when the bar has drained below 1. A second find
    /// before any drain matches no branch, so the bar and multiplier stay as they were. The sound
    /// and the hint-inactivity reset happen every time.
    /// </summary>
    public void FillCombo()
    {
        if (numberOfHiddenObjects > 0)
        {
            // Image clamps fillAmount to the range 0 to 1, so a bar drained by ComboByTime rests
            // at exactly 0 and this first branch starts a new combo.
            if (combos.comboFull.fillAmount == 0)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo2x == true)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = false;
                combos.combo3x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo3x == true)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = false;
                combos.combo4x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo4x == true)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = false;
                combos.combo5x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo5x == true)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo6x == true)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
        }
        SoundManager.Instance.SoundCorrectPlay();
        hints.hintInactivityTime = 10f;
    }

    /// <summary>
    /// Drains the combo bar at 0.33333334 per second, so a full bar empties in about 3 seconds (1 /
    /// 0.33333334). When it reaches 0, every multiplier flag is cleared. Each branch also clears
    /// the lower flags, so at most the active level stays set.
    /// </summary>
    public void ComboByTime()
    {
        if (combos.combo2x == true)
        {
            combos.comboFull.fillAmount -= 0.33333334f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo3x == true)
        {
            combos.combo2x = false;
            combos.comboFull.fillAmount -= 0.33333334f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo4x == true)
        {
            combos.combo2x = combos.combo3x = false;
            combos.comboFull.fillAmount -= 0.33333334f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo5x == true)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = false;
            combos.comboFull.fillAmount -= 0.33333334f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo6x == true)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
            combos.comboFull.fillAmount -= 0.33333334f * Time.deltaTime;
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
    /// Starts or extends the 2-second wrong-answer window and counts the miss. A pooled marker is
    /// shown at the pointer's world x and y, at z = 20. If the pool has no free object, the method
    /// returns before the sound, combo reset and hint reset.
    /// </summary>
    public void WrongAnswer()
    {
        isWrongAnswer = true;
        // Setting the window to 2 seconds on every miss means, for example, that misses at 0, 1.5,
        // 3, 4.5 and 6 seconds all count together and reach 5.
        timerForWrongAnswers = 2f;
        if (timerForWrongAnswers >= 0)
        {
            numberOfWrongAnswers++;
        }
        Ray wrongRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 wrongWorldPosition = wrongRay.origin;
        GameObject wrongObj = WrongAnswerObjectPooler.instance.GetPooledObject();
        if (wrongObj == null) return;
        wrongObj.transform.position = new Vector3(wrongWorldPosition.x, wrongWorldPosition.y, 20f);
        wrongObj.transform.rotation = transform.rotation;
        wrongObj.SetActive(true);
        SoundManager.Instance.SoundWrongPlay();
        ResetCombo();
        DisableHint();
    }

    /// <summary>
    /// Does nothing when the count is 0. Otherwise it clears the window and hides every object
    /// tagged "WrongAnswer", which is the tag carried by the shown markers.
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
                for (int i = 0; i < wrongArray.Length; ++i)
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
    /// On the fifth counted miss the counters are cleared first, so the check does not fire again
    /// on the next frame. PauseGame stops play, and then the normal pause menu is swapped for the
    /// penalty menu.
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
            {
                menus.pauseMenu.SetActive(false);
            }
			menuManager.ShowMenu(menus.penaltyPauseMenu);
            // SendMessage calls the method named Start on the penalty menu script's object each
            // time the penalty fires, not only once when Unity first starts the script.
            scripts.penaltyPauseMenuScript.SendMessage("Start");
        }
    }

    public void ResetCombo()
    {
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        combos.comboFull.fillAmount = 0;
    }

    /// <summary>
    /// With no hint showing, it spends coinsForHint and saves the new balance. Example: 25 coins
    /// and a cost of 10 leaves 15 stored under "coins". If coins are short, the video offer opens
    /// instead. The combo is reset even when a hint is already on.
    /// </summary>
    public void Hint()
    {
        if (hints.hintOn == false)
        {
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                GeneralSettings.coins -= GeneralSettings.coinsForHint;
                PlayerPrefs.SetInt("coins", GeneralSettings.coins);
                PlayerPrefs.Save();
                // Plays the lost-coins state on the first layer that has it (layer -1), starting
                // from normalized time 0, so the animation restarts on every purchase.
                hints.lostCoinsAnimator.Play(hints.lostCoinsState, -1, 0);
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
    /// Highlights the first child of "HiddenObjects" whose 2D collider is enabled, which means an
    /// object made findable by EnableCollider. One pooled hint marker is placed on it at z = 20 and
    /// the hint button is turned off. If the pool has no free object, nothing is shown and hintOn
    /// stays false.
    /// </summary>
    private void HintTheObject()
    {
        GameObject hiddenObjectsParentObj = GameObject.Find("HiddenObjects");

        if (hiddenObjectsParentObj != null)
        {
            int numberOfChildren = hiddenObjectsParentObj.transform.childCount;
            for (int i = 0; i < numberOfChildren; ++i)
            {
                if (hiddenObjectsParentObj.transform.GetChild(i).collider2D.enabled)
                {
                    GameObject hintObj = HintObjectPooler.instance.GetPooledObject();

                    if (hintObj == null) return;
                    hints.hintOn = true;
                    hintObj.transform.position = new Vector3(hiddenObjectsParentObj.transform.GetChild(i).transform.position.x,
                                              hiddenObjectsParentObj.transform.GetChild(i).transform.position.y,
                                              20f);
                    hintObj.transform.rotation = hiddenObjectsParentObj.transform.GetChild(i).transform.rotation;
                    hintObj.SetActive(true);
                    if (hintObj.activeInHierarchy)
                    {
                        DisableBtnHint();
                    }
                    break;
                }
            }
        }
        else
        {
            Debug.LogWarning("hiddenObjects is null: " + hiddenObjectsParentObj);
        }
    }

    /// <summary>
    /// Clears any showing hint and resets both hint timers. The hint button is turned back on here
    /// whatever the coin balance, unlike in CheckCoinsForHint.
    /// </summary>
    public void DisableHint()
    {
        hints.hintOn = false;
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;
        GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");

        if (hintsArray != null)
        {
            for (int i = 0; i < hintsArray.Length; ++i)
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

    /// <summary>
    /// Acts like a pause but shows the video offer instead of the pause menu. The scene is hidden
    /// at once rather than after an animation, and the running clock stops.
    /// </summary>
    private void BuyCoins()
    {
        try
        {
			menuManager.ShowMenu(menus.videoForCoinsMenu);
            // Clearing startGame and stopping coroutines freezes play and the clock. Unlike
            // PauseGame, no WaitForAnimation is started, so the game root is hidden right away
            // below.
            Variables.startGame = false;
            Variables.pauseOn = true;
            StopAllCoroutines();

            if (GeneralSettings.world2CurrentLevel == 6)
            {
                switch (GeneralSettings.world2GameNumberInLevel[6])
                {
                    case 1:
                        if (games.game1.activeSelf == true)
                            games.game1.SetActive(false);
                        break;
                    case 2:
                        if (games.game2.activeSelf == true)
                            games.game2.SetActive(false);
                        break;
                    case 3:
                        if (games.game3.activeSelf == true)
                            games.game3.SetActive(false);
                        break;
                    case 4:
                        if (games.game4.activeSelf == true)
                            games.game4.SetActive(false);
                        break;
                    case 5:
                        if (games.game5.activeSelf == true)
                            games.game5.SetActive(false);
                        break;
                    case 6:
                        if (games.game6.activeSelf == true)
                            games.game6.SetActive(false);
                        break;
                }
            }
            else if (GeneralSettings.world2CurrentLevel == 7)
            {
                switch (GeneralSettings.world2GameNumberInLevel[7])
                {
                    case 1:
                        if (games.gameTA.activeSelf == true)
                            games.gameTA.SetActive(false);
                        break;
                }
            }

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
    /// The ad request is made, then play resumes immediately and a fresh clock is started. The
    /// previous clock was stopped in BuyCoins.
    /// </summary>
    public void VideoForCoinsYes()
    {
        // VideoForCoinsNo does the same restore without this ad request.
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();
        Variables.startGame = true;
        Variables.pauseOn = false;
        if (GeneralSettings.world2CurrentLevel == 6)
        {
            switch (GeneralSettings.world2GameNumberInLevel[6])
            {
                case 1:
                    if (games.game1.activeSelf != true)
                        games.game1.SetActive(true);
                    break;
                case 2:
                    if (games.game2.activeSelf != true)
                        games.game2.SetActive(true);
                    break;
                case 3:
                    if (games.game3.activeSelf != true)
                        games.game3.SetActive(true);
                    break;
                case 4:
                    if (games.game4.activeSelf != true)
                        games.game4.SetActive(true);
                    break;
                case 5:
                    if (games.game5.activeSelf != true)
                        games.game5.SetActive(true);
                    break;
                case 6:
                    if (games.game6.activeSelf != true)
                        games.game6.SetActive(true);
                    break;
            }
            // A new Playtimer starts from the current playTime, so the count-up carries on from
            // where BuyCoins stopped it.
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 7)
        {
            switch (GeneralSettings.world2GameNumberInLevel[7])
            {
                case 1:
                    if (games.gameTA.activeSelf != true)
                        games.gameTA.SetActive(true);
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

    /// <summary>
    /// Closes the video offer without an ad. It restores the game root, sets startGame, starts the
    /// level's clock again and returns to the gameplay menu, mirroring VideoForCoinsYes.
    /// </summary>
    public void VideoForCoinsNo()
    {
        Variables.startGame = true;
        Variables.pauseOn = false;
        if (GeneralSettings.world2CurrentLevel == 6)
        {
            switch (GeneralSettings.world2GameNumberInLevel[6])
            {
                case 1:
                    if (games.game1.activeSelf != true)
                        games.game1.SetActive(true);
                    break;
                case 2:
                    if (games.game2.activeSelf != true)
                        games.game2.SetActive(true);
                    break;
                case 3:
                    if (games.game3.activeSelf != true)
                        games.game3.SetActive(true);
                    break;
                case 4:
                    if (games.game4.activeSelf != true)
                        games.game4.SetActive(true);
                    break;
                case 5:
                    if (games.game5.activeSelf != true)
                        games.game5.SetActive(true);
                    break;
                case 6:
                    if (games.game6.activeSelf != true)
                        games.game6.SetActive(true);
                    break;
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 7)
        {
            switch (GeneralSettings.world2GameNumberInLevel[7])
            {
                case 1:
                    if (games.gameTA.activeSelf != true)
                        games.gameTA.SetActive(true);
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

    /// <summary>
    /// Turns a screen position into a world point and casts a zero-length 2D ray there, which hits
    /// a collider that contains the point. Disabled colliders are not hit, so hidden objects only
    /// report their names after EnableCollider has run for them. If nothing is hit, it returns an
    /// empty string.
    /// </summary>
    public string RaycastFunct2D(Vector3 v)
    {
        Vector2 pos = Camera.main.ScreenToWorldPoint(v);
        RaycastHit2D hit2D = Physics2D.Raycast(pos, Vector2.zero);
        if (hit2D.collider != null)
        {
            return hit2D.transform.name;
        }
        return string.Empty;
    }
}
