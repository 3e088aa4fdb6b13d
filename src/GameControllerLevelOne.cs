/*
 * Runs one hidden-object round. Awake resets the round state and hides every menu and every game
 * variant except the one chosen by GeneralSettings.gameNumberInLevel[0]; after 1.25 seconds
 * StartGame shows the gameplay menu, sets Variables.startGame and starts the Playtimer coroutine.
 * While Variables.startGame is true, Update drives the clock text, the hint-button countdowns and
 * the wrong-answer window. PauseGame, BuyCoins and the five-wrong-answer penalty clear that flag
 * and stop all coroutines. ResumeGame and the two video-for-coins answers set it again and restart
 * Playtimer, ResumeGame only when GeneralSettings.currentLevel is 0. Found objects pass through
 * ChangeObjectInList and EnableCollider, while AddScore and FillCombo apply the combo multiplier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// Inspector grouping for the high-score and penalty-pause menu scripts.
/// </summary>
[System.Serializable]
public class ScriptsL7
{
	public HighScoreMenu highScoreScript;
	public PenaltyPauseMenu penaltyPauseMenuScript;
}

/// <summary>
/// Inspector grouping for four on-screen list slots. Slot N has an image, a text holding the name
/// still to be found, and an object whose Animation plays the slot's refill or disappear clip.
/// </summary>
[System.Serializable]
public class ItemsL7
{
	public Image                        item1;
	public Image                        item2;
	public Image                        item3;
	public Image                        item4;

	public Text     					item1text;
	public Text     					item2text;
	public Text							item3text;
	public Text                     	item4text;

	public GameObject                   item1AnimHolder;
	public GameObject                   item2AnimHolder;
	public GameObject                   item3AnimHolder;
    public GameObject                   item4AnimHolder;
}

/// <summary>
/// Inspector grouping for the combo bar image and its multiplier flags. The flags are hidden from
/// the Inspector because they are runtime state, not settings.
/// </summary>
[System.Serializable]
public class CombosL7
{
	public Image      					comboFull;
	[HideInInspector] public bool       combo2x;
	[HideInInspector] public bool		combo3x;
    [HideInInspector] public bool		combo4x;
    [HideInInspector] public bool		combo5x;
	[HideInInspector] public bool       combo6x;
}

/// <summary>
/// Inspector grouping for the six game variants of a level and one more game object.
/// </summary>
[System.Serializable]
public class GamesL7
{
	public GameObject game1;
	public GameObject game2;
    public GameObject game3;
	public GameObject game4;
	public GameObject game5;
	public GameObject game6;

	public GameObject gameTA;
}

/// <summary>
/// Inspector grouping for the menus that are switched through the menu manager.
/// </summary>
[System.Serializable]
public class MenusL7
{
	public GameObject							gamePlayMenu;
    public GameObject							highScoreMenu;
	public GameObject							pauseMenu;
	public GameObject							penaltyPauseMenu;
	public GameObject 							startMenu;
	public GameObject							videoForCoinsMenu;
}

public class GameControllerLevelOne : MonoBehaviour 
{
	public ScriptsL8 scripts;
	public ItemsL8 items;
	public CombosL8 combos;
	public GamesL8 games;
	public MenusL8 menus;
	public HintL8 hints;
	public BingoL8 bingos;
	public MenuManager menuManager;
	/// <summary>
	/// playTime counts whole seconds of play. Playtimer derives minutes and seconds from it, and
	/// TimeStart shows them.
	/// </summary>
	private int      playTime,
					 minutes,
					 seconds;
	public Text      timeText;

	private GameObject item1,
					   item2,
					   item3,
                       item4;
	
	private Text	item1text,
					item2text,
					item3text,
					item4text;

	/// <summary>
	/// Running score for the round. AddScore also copies it into GeneralSettings.pointsSum.
	/// </summary>
	[HideInInspector]public int pointsSum;
	
	[HideInInspector] public int numberOfHiddenObjects;
	/// <summary>
	/// Queue of objects still to be found. EnableCollider reads the key to pick a scene object, and
	/// SetAndRemoveText shows the value in a list slot.
	/// </summary>
	[HideInInspector] public Dictionary<string, string>     hiddenObjectsDictionary;
    /// <summary>
    /// Delay in seconds between Awake and the Invoke of StartGame.
    /// </summary>
    [HideInInspector] public float startGameTime;
	/// <summary>
	/// Seconds left in the wrong-answer window. WrongAnswer sets it to 2, and Update counts it down
	/// while isWrongAnswer is true.
	/// </summary>
	[HideInInspector] public float timerForWrongAnswers;
    private bool isWrongAnswer;
	[HideInInspector] public int numberOfWrongAnswers;

	void Awake()
	{

		// Stores the current level in PlayerPrefs and flushes it to disk at once.
		PlayerPrefs.SetInt("level",GeneralSettings.currentLevel);
		PlayerPrefs.Save();
		print("game in level " + GeneralSettings.currentLevel + ": " + GeneralSettings.gameNumberInLevel[GeneralSettings.currentLevel]);

		// Round state is zeroed here, before StartGame runs.
		startGameTime = 1.25f;

		//set values to 0
		pointsSum = numberOfHiddenObjects = 0;
		items.item1text.text = items.item2text.text = items.item3text.text = items.item4text.text = string.Empty;
		numberOfWrongAnswers = 0;

		// Animator state names are hashed once here so later Play calls can pass an int instead of
		// a string.
		bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");

		// Starting values for the hint timers. DisableHint and DisableHintAfterSeconds restore
		// these same values.
		hints.hintDisableTime = 1.5f;
		hints.hintInactivityTime = 10.0f;

        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

		// Gives the menu manager the five menus it manages, then hides each of them, so only the
		// start menu can remain visible while the round is loading.
		menuManager.disabledObjects = new GameObject[5]
		{
					menus.pauseMenu,
					menus.highScoreMenu,
					menus.penaltyPauseMenu,
					menus.gamePlayMenu,
					menus.videoForCoinsMenu
		};

		menuManager.DisableObject(menus.pauseMenu);
		menuManager.DisableObject(menus.highScoreMenu);
		menuManager.DisableObject(menus.penaltyPauseMenu);
		menuManager.DisableObject(menus.gamePlayMenu);
		menuManager.DisableObject(menus.videoForCoinsMenu);

		// All six variants are deactivated first, so exactly one is active after the switch. A
		// value outside 1 to 6 leaves none active.
		games.game1.SetActive(false);
		games.game2.SetActive(false);
        games.game3.SetActive(false);
		games.game4.SetActive(false);
		games.game5.SetActive(false);
		games.game6.SetActive(false);
		
		switch(GeneralSettings.gameNumberInLevel[0])
		{
			case 1: 
				games.game1.SetActive(true);
				break;

			case 2: 
				games.game2.SetActive(true);
				break;

			case 3: 
                games.game3.SetActive(true);
                break;

			case 4: 
				games.game4.SetActive(true);
				break;

			case 5: 
				games.game5.SetActive(true);
				break;

			case 6: 
				games.game6.SetActive(true);
				break;
			}

		// StartGame runs 1.25 seconds later. Until then Variables.startGame is not set here, so
		// Update does not run the clock or the timers.
		Invoke("StartGame", startGameTime); 
		// Only enables the hint button when coins suffice. It never disables the button.
		CheckCoinsForHint();
		SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
	}

	private void StartGame()
	{
		menuManager.ShowMenu(menus.gamePlayMenu);

		// reset combos;
		Variables.startGame = true;
		ResetCombo();

        // The clock restarts from 00:00 for each new round.
        playTime = 0;
        seconds = 0;
        minutes = 0;

		StartCoroutine(Playtimer());
	}

	void Update () 
	{
		// Everything inside this block stops while the round is paused. The Escape check below
		// stays outside, so Escape can still resume play.
		if(Variables.startGame)
		{
			// current time
			TimeStart();

			// disable hint on inactivity
			HintBtnInactivity();

			// disable hint on 1.5sec
			DisableHintAfterSeconds();

			// The window only counts down after a wrong answer. When it reaches zero the
			// wrong-answer count is cleared, so five mistakes trigger the penalty only if each one
			// comes less than 2 seconds after the previous one.
			if(isWrongAnswer)
			{
                timerForWrongAnswers -= Time.deltaTime;
			}	
			
			// This check also runs every frame when no wrong answer is pending. The timer is then
			// already 0, so it just keeps the count at zero.
			if(timerForWrongAnswers <= 0)
			{
				timerForWrongAnswers = 0;
				numberOfWrongAnswers = 0;
				isWrongAnswer = false;
			}

			// penalty pause on too many wrong answers
			PauseGameOnFiveWrongAnswers();
		}

	
		// pause on back key
		PauseGameOnBackspace();
	}

	/// <summary>
	/// Escape pauses a running round. When the round is not running and the pause menu or the
	/// video-for-coins menu is open, Escape resumes it instead.
	/// </summary>
	void PauseGameOnBackspace()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(Variables.startGame)
				PauseGame(); 
			else if(menus.pauseMenu.activeSelf || menus.videoForCoinsMenu.activeSelf)
				ResumeGame(); 
		}
	}

	void TimeStart()
	{
		// Writes the clock as two-digit minutes and seconds; for example, minutes 2 and seconds 5
		// give 02:05.
		timeText.text = string.Format("{0:00}:{1:00}",minutes,seconds);
	}
		
	/// <summary>
	/// Counts down 10 seconds while no hint is shown and coins cover a hint. Once the countdown
	/// goes below zero, the hint button's animation and a sound play and the countdown restarts at
	/// 10. If a hint is shown or coins are short, the countdown is held at 10.
	/// </summary>
	void HintBtnInactivity()
    {
		if(hints.hintInactivityTime >= 0.0f && !hints.hintOn && GeneralSettings.coins>=GeneralSettings.coinsForHint)
			hints.hintInactivityTime -= Time.deltaTime;
		else if(!hints.hintOn && GeneralSettings.coins>=GeneralSettings.coinsForHint)
		{
			hints.buttonHintAnimHolder.animation.Play();
			SoundManager.Instance.SoundHintInactivity();
			hints.hintInactivityTime = 10;
		}
		else if(hints.hintOn || GeneralSettings.coins<GeneralSettings.coinsForHint)
			hints.hintInactivityTime = 10;
    }

	/// <summary>
	/// A shown hint lasts 1.5 seconds of running play. The countdown does not advance while paused,
	/// because Update skips it then.
	/// </summary>
	void DisableHintAfterSeconds()
	{
		//hint disabled after 1.5sec
		if(hints.hintOn)
		{
			hints.hintDisableTime -= Time.deltaTime;

			if(hints.hintDisableTime <= 0.0f)
			{
				// Clears hintOn before the lookup. FindGameObjectsWithTag returns only active
				// objects, so this collects exactly the hint markers still on screen.
				hints.hintOn = !hints.hintOn;
				GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint"); 

                foreach(var item in hintsArray)
				{
					item.SetActive(false);
				}
				hints.hintInactivityTime = 10;
				hints.hintDisableTime = 1.5f;
				// Turns the button back on only if coins still cover another hint.
				CheckCoinsForHint();
			}
		}
	}

	/// <summary>
	/// Waits until the current state on Animator layer 0 has played through once (normalizedTime
	/// 1), and always at least one frame. After that it hides the active game variant and stops
	/// every coroutine on this behaviour; PauseGame already stopped Playtimer.
	/// </summary>
	public IEnumerator WaitForAnimation(Animator animator )
	{
 		do {
            yield return null;
            }while(animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f);

		// Hides the variant chosen in Awake so it does not show behind the pause menu.
		switch(GeneralSettings.gameNumberInLevel[0])
		{
			case 1: 
				games.game1.SetActive(false);
				break;

			case 2:
				games.game2.SetActive(false);
				break;

			case 3:
				games.game3.SetActive(false);
                break;

			case 4:
				games.game4.SetActive(false);
				break;

			case 5:
				games.game5.SetActive(false);
				break;

			case 6:
				games.game6.SetActive(false);
				break;
		}

		// Stops every coroutine on this behaviour, including this one, as its last yield-free
		// step. ResumeGame later starts the pause-close wait again.
		StopAllCoroutines();
		ResetCombo();
		DisableHint();
		SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
		SoundManager.Instance.SoundClickPlay();
	}

	public void PauseGame()
	{
		// The pause menu's Animator is handed to WaitForAnimation so the game is hidden only after
		// the menu's opening animation has played.
		menuManager.ShowMenu(menus.pauseMenu);
		Variables.startGame = false;
		Variables.pauseOn = true;
		// Stopping coroutines here ends Playtimer and any pending WaitForPauseMenuToClose, so the
		// clock freezes at its current value.
		StopAllCoroutines();
		StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));
		BannerAndInterstital.Instance.ShowBanner();
	}

	public void ResumeGame()
	{
		// Play does not restart here. WaitForPauseMenuToClose sets Variables.startGame only after
		// both the pause menu and the penalty menu are inactive.
		menuManager.ShowMenu(menus.gamePlayMenu);
		StartCoroutine(WaitForPauseMenuToClose());

		// activate appropriate game object
		if(GeneralSettings.currentLevel == 0)
		{
			switch(GeneralSettings.gameNumberInLevel[0])
			{
				case 1:
					if(!games.game1.activeSelf)
						games.game1.SetActive(true);
					break;
	
				case 2:
					if(!games.game2.activeSelf)
						games.game2.SetActive(true);
					break;

				case 3:
                    if(!games.game3.activeSelf)
                        games.game3.SetActive(true);
                    break;
                
				case 4:
					if(!games.game4.activeSelf)
						games.game4.SetActive(true);
					break;

				case 5:
					if(!games.game5.activeSelf)
						games.game5.SetActive(true);
					break;

				case 6:
					if(!games.game6.activeSelf)
						games.game6.SetActive(true);
					break;
			}
		}
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
		SoundManager.Instance.SoundClickPlay();
		BannerAndInterstital.Instance.HideBanner();
	}

	IEnumerator WaitForPauseMenuToClose()
	{
		// Polls once per frame. It keeps waiting while either menu is still active, so a closing
		// animation can finish first.
		do{yield return null;}while(menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);
		Variables.startGame = true;
		Variables.pauseOn = false;

		// if level 1 game start playtimer inside Playtimer()
		if(GeneralSettings.currentLevel == 0)
			StartCoroutine(Playtimer());
    }

	/// <summary>
	/// Counts whole seconds of play while Variables.startGame is true; PauseGame and BuyCoins stop
	/// it at once. For example, playTime 3725 gives 3725 % 60 = 5 seconds and (3725 / 60) % 60 =
	/// 62 % 60 = 2 minutes. Whole hours are dropped from the display.
	/// </summary>
	public IEnumerator Playtimer()
	{
		while(Variables.startGame)
        {
            yield return new WaitForSeconds(1);
            playTime++;
            seconds = playTime % 60;
            minutes = (playTime / 60) % 60;
		}
	}

	/// <summary>
	/// Scans the four slots in order and refills only the first one whose text equals value. If no
	/// slot matches, nothing changes and no collider is enabled.
	/// </summary>
	public void ChangeObjectInList(string key, string value)
	{
		if(items.item1text.text.Equals(value))
		{		
			SetAndRemoveText(items.item1text, items.item1AnimHolder);
		}
		else if(items.item2text.text.Equals(value))
		{
			SetAndRemoveText(items.item2text, items.item2AnimHolder);
		}
		else if(items.item3text.text.Equals(value))
		{
			SetAndRemoveText(items.item3text, items.item3AnimHolder);
		}
		else if(items.item4text.text.Equals(value))
		{
			SetAndRemoveText(items.item4text, items.item4AnimHolder);
		}
	}

	/// <summary>
	/// Refills the slot with the first pending name and plays its refill clip. With an empty queue,
	/// the slot is cleared and plays its disappear clip instead.
	/// </summary>
	void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
	{
		if(hiddenObjectsDictionary.Count > 0)
		{
			// Keys and Values of an unchanged Dictionary enumerate in matching order. The name
			// shown here therefore belongs to the key that EnableCollider then enables and
			// removes.
			itemText.text = hiddenObjectsDictionary.Values.FirstOrDefault();
			itemAnimationHolder.animation.Play("ItemsAnimation");
		}
		else
		{
			itemText.text = string.Empty;
			itemAnimationHolder.animation.Play("ItemsDisapearAnimation");
		}

		// Advances the queue. The next hidden object's collider is turned on and its entry is
		// removed, so each found object releases exactly one new one.
		EnableCollider ();
	}

	/// <summary>
	/// Maps the first queued key to the scene object of the same case (for example Coctail to
	/// Object_1, Coconuts to Object_42) and enables its Collider2D, so RaycastFunct2D can hit it.
	/// The key is then removed. A key with no case enables nothing but is still removed. An empty
	/// queue does nothing.
	/// </summary>
	public void EnableCollider()
	{
		if(hiddenObjectsDictionary.Count > 0)
		{
            switch(hiddenObjectsDictionary.Keys.FirstOrDefault())
            {
                case "Coctail":
                    GameObject.Find("Object_1").collider2D.enabled = true;
                break;
                
                case "Buddha":
                    GameObject.Find("Object_2").collider2D.enabled = true;
                break;
                
                case "Trophy":
                    GameObject.Find("Object_3").collider2D.enabled = true;
                break;
                
                case "Knight Armor":
                    GameObject.Find("Object_4").collider2D.enabled = true;
                break;
                
                case "Vase":
                    GameObject.Find("Object_5").collider2D.enabled = true;
                break;
                
                case "Tower of Pisa":
                    GameObject.Find("Object_6").collider2D.enabled = true;
                break;
                
                case "Butterfly":
                    GameObject.Find("Object_7").collider2D.enabled = true;
                break;
                
                case "Ballet Dancer":
                    GameObject.Find("Object_8").collider2D.enabled = true;
                break;
                
                case "Orange":
                    GameObject.Find("Object_9").collider2D.enabled = true;
                break;
                
                case "Wreath":
                    GameObject.Find("Object_10").collider2D.enabled = true;
                break;
                
                case "Grasshopper":
                    GameObject.Find("Object_11").collider2D.enabled = true;
                break;
                
                case "Blueberries":
                    GameObject.Find("Object_12").collider2D.enabled = true;
                break;
                
                case "Harmonica":
                    GameObject.Find("Object_13").collider2D.enabled = true;
                break;
                
                case "Red Rose":
                    GameObject.Find("Object_14").collider2D.enabled = true;
                break;
                
                case "Goblet":
                    GameObject.Find("Object_15").collider2D.enabled = true;
                break;
                
                case "Meat":
                    GameObject.Find("Object_16").collider2D.enabled = true;
                break;
                
                case "Watermelon":
                    GameObject.Find("Object_17").collider2D.enabled = true;
                break;
                
                case "Candle":
                    GameObject.Find("Object_18").collider2D.enabled = true;
                break;
                
                case "Pearl":
                    GameObject.Find("Object_19").collider2D.enabled = true;
                break;
                
                case "Hand Fan":
                    GameObject.Find("Object_20").collider2D.enabled = true;
                break;
                
                case "Pizza":
                    GameObject.Find("Object_21").collider2D.enabled = true;
                break;
                
                case "Fire Truck":
                    GameObject.Find("Object_22").collider2D.enabled = true;
                break;
                
                case "Fan":
                    GameObject.Find("Object_23").collider2D.enabled = true;
                break;
                
                case "Pears":
                    GameObject.Find("Object_24").collider2D.enabled = true;
                break;
                
                case "Horn":
                    GameObject.Find("Object_25").collider2D.enabled = true;
                break;
                
                case "Yellow Roses":
                    GameObject.Find("Object_26").collider2D.enabled = true;
                break;
                
                case "Bowlling Pin":
                    GameObject.Find("Object_27").collider2D.enabled = true;
                break;
                
                case "Balance Scale":
                    GameObject.Find("Object_28").collider2D.enabled = true;
                break;
                
                case "Lantern":
                    GameObject.Find("Object_29").collider2D.enabled = true;
                break;
                
                case "Sunflowers":
                    GameObject.Find("Object_30").collider2D.enabled = true;
                break;
                
                case "Flute":
                    GameObject.Find("Object_31").collider2D.enabled = true;
                break;
                
                case "Chess Set":
                    GameObject.Find("Object_32").collider2D.enabled = true;
                break;
                
                case "Scroll":
                    GameObject.Find("Object_33").collider2D.enabled = true;
                break;
                
                case "Wedge of Cheese":
                    GameObject.Find("Object_34").collider2D.enabled = true;
                break;
                
                case "Mushroom":
                    GameObject.Find("Object_35").collider2D.enabled = true;
                break;
                
                case "Accordion":
                    GameObject.Find("Object_36").collider2D.enabled = true;
                break;
                
                case "Corns":
                    GameObject.Find("Object_37").collider2D.enabled = true;
                break;
                
                case "Rabbit":
                    GameObject.Find("Object_38").collider2D.enabled = true;
                break;
                
                case "Angel Statue":
                    GameObject.Find("Object_39").collider2D.enabled = true;
                break;
                
                case "Police Cap":
                    GameObject.Find("Object_40").collider2D.enabled = true;
                break;
                
                case "Sewing Machine":
                    GameObject.Find("Object_41").collider2D.enabled = true;
                break;
                
                case "Coconuts":
                    GameObject.Find("Object_42").collider2D.enabled = true;
                break;
            }
			
			hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.Keys.FirstOrDefault());
		}
	}
		
	/// <summary>
	/// Applies at most one multiplier, checked from 2x upward; for example, pointsPerObject 10 with
	/// combo3x adds 30. With no flag set, the points are added once.
	/// </summary>
	public void AddScore(int pointsPerObject)
	{
		if(combos.combo2x)
			pointsSum += 2 * pointsPerObject;
		else if(combos.combo3x)
            pointsSum += 3 * pointsPerObject;
		else if(combos.combo4x)
			pointsSum += 4 * pointsPerObject;
		else if(combos.combo5x)
			pointsSum += 5 * pointsPerObject;
		else if(combos.combo6x)
			pointsSum += 6 * pointsPerObject;
		else 
			pointsSum += 1 * pointsPerObject;

		GeneralSettings.pointsSum = pointsSum;
	}

	public void FillCombo()
	{
		// Only acts while hidden objects remain. The correct-answer sound below plays either way.
		if(numberOfHiddenObjects>0)
		{
			// An empty bar starts the combo at 2x. Each later find while the bar is draining
			// raises the multiplier by one step and refills the bar. A bar at exactly 1.0 matches
			// no branch, so a find in the same frame as a refill changes nothing.
			if(combos.comboFull.fillAmount == 0.0f)
			{
				combos.comboFull.fillAmount = 1.0f;
				combos.combo2x = true;
			}
			else if(combos.comboFull.fillAmount < 1.0f && combos.combo2x)
			{
				combos.comboFull.fillAmount = 1.0f;
				combos.combo2x = false;
				combos.combo3x = true;
			}
			else if(combos.comboFull.fillAmount < 1.0f && combos.combo3x)
			{
                combos.comboFull.fillAmount = 1.0f;
				combos.combo2x = combos.combo3x = false;
                combos.combo4x = true;
			}
            else if(combos.comboFull.fillAmount < 1.0f && combos.combo4x)
			{
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = combos.combo3x = combos.combo4x = false;
                combos.combo5x = true;
                
			}
            else if(combos.comboFull.fillAmount < 1.0f && combos.combo5x)
            {
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
            else if(combos.comboFull.fillAmount < 1.0f && combos.combo6x)
            {
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
		}
		SoundManager.Instance.SoundCorrectPlay();
	}

	/// <summary>
	/// Each call drains the bar by deltaTime / 3. Called once per frame, a full bar empties in
	/// three seconds; for example, after 1.2 seconds the bar is at 0.6. On reaching zero every flag
	/// is cleared, so the next FillCombo restarts at 2x.
	/// </summary>
	public void ComboByTime()
	{
		if(combos.combo2x)
		 {
			combos.comboFull.fillAmount -=  ((1.0f/3.0f)* Time.deltaTime);
			if(combos.comboFull.fillAmount <= 0.0f) 
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false; 
		}
		else if(combos.combo3x)
		{
			combos.combo2x = false;
			combos.comboFull.fillAmount -=  ((1.0f/3.0f)* Time.deltaTime);
			if(combos.comboFull.fillAmount <= 0.0f) 
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		}
		else if(combos.combo4x)
		{
			combos.combo2x = combos.combo3x = false;
			combos.comboFull.fillAmount -=  ((1.0f/3.0f)* Time.deltaTime);
			if(combos.comboFull.fillAmount <= 0.0f) 
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		}
		else if(combos.combo5x)
		{
			combos.combo2x = combos.combo3x = combos.combo4x = false;
			combos.comboFull.fillAmount -=  ((1.0f/3.0f)* Time.deltaTime);
			if(combos.comboFull.fillAmount <= 0.0f) 
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		}
		else if(combos.combo6x)
		{
			combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
			combos.comboFull.fillAmount -=  ((1.0f/3.0f)* Time.deltaTime);
			if(combos.comboFull.fillAmount <= 0.0f) 
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		}
		 else 
			combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
	}

	public void WrongAnswer()
	{	 
		// Opens or restarts the 2-second window and counts this mistake toward the five-mistake
		// penalty.
		isWrongAnswer = true;
		timerForWrongAnswers = 2.0f;
		if(timerForWrongAnswers >= 0)
			numberOfWrongAnswers++;

        // The marker goes at the tap's world x and y, with z fixed at 20.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 currentPosition = ray.origin;

		GameObject wrongAnswer = WrongAnswerObjectPooler.instance.GetPooledObject();

		// When the pool has no free marker, the method returns here. The count and timer are
		// already updated, but the sound, combo reset and hint reset are skipped.
		if (wrongAnswer == null)
            return;
		
		wrongAnswer.transform.position = new Vector3(currentPosition.x, currentPosition.y, 20);
		wrongAnswer.transform.rotation = transform.rotation;
		wrongAnswer.SetActive(true);
        SoundManager.Instance.SoundWrongPlay();
		ResetCombo();
		DisableHint();
	}	

	/// <summary>
	/// Clears the mistake count and window and hides every active WrongAnswer marker, but only when
	/// at least one mistake is counted.
	/// </summary>
	public void ResetWrongAnswers()
	{
		if(numberOfWrongAnswers>0)
		{
			numberOfWrongAnswers = 0;
			timerForWrongAnswers = 0.0f;
			isWrongAnswer = false;
			
			GameObject[] wrongArray = GameObject.FindGameObjectsWithTag("WrongAnswer");
			if(wrongArray!=null)
				for(int i=0; i<wrongArray.Length; i++)
				wrongArray[i].SetActive(false);
			else 
				Debug.LogWarning("wrongArray is null: " + wrongArray);
		}
	}

	/// <summary>
	/// The count is cleared before pausing, so the penalty fires once per five mistakes. PauseGame
	/// opens the pause menu, which is then swapped for the penalty menu. SendMessage reruns the
	/// penalty script's Start so it restarts its own setup.
	/// </summary>
	public void PauseGameOnFiveWrongAnswers()
	{
		if(numberOfWrongAnswers>=5)
		{
			numberOfWrongAnswers = 0;
			timerForWrongAnswers = 0.0f;
			isWrongAnswer = false;
			
			PauseGame();
			if(menus.pauseMenu.activeSelf)
				menus.pauseMenu.SetActive(false);

			menuManager.ShowMenu(menus.penaltyPauseMenu);
			scripts.penaltyPauseMenuScript.SendMessage("Start");			
		}
	}

    public void ResetCombo()
    {
		// Clears every multiplier and empties the bar, so the next FillCombo starts again at 2x.
		combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		combos.comboFull.fillAmount = 0.0f;
    }

    public void Hint()
    {
  		// While a hint is already shown, no coins are spent. Either way the combo is reset below,
  		// so asking for a hint always ends the combo.
  		if(!hints.hintOn)
		{
			if(GeneralSettings.coins >= GeneralSettings.coinsForHint)
			{
				// For example, 50 coins with coinsForHint 20 leaves 30, which is saved to
				// PlayerPrefs immediately.
				GeneralSettings.coins = GeneralSettings.coins - GeneralSettings.coinsForHint;
				PlayerPrefs.SetInt("coins", GeneralSettings.coins);
				PlayerPrefs.Save();

				// Restarts the lost-coins animation from its first frame on whichever layer holds
				// that state.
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
	/// Marks the first child of HiddenObjects whose collider is enabled, which is a currently
	/// findable object. The marker takes that child's x, y and rotation with z 20, and the hint
	/// button is disabled while it shows. The break stops after one marker.
	/// </summary>
	void HintTheObject()
	{
		GameObject hiddenObjects = GameObject.Find("HiddenObjects");
		
		if(hiddenObjects!=null)
		{	
			int amount=hiddenObjects.transform.childCount;
			for(int i=0; i<amount; i++)
			{
				if(hiddenObjects.transform.GetChild(i).collider2D.enabled)
				{
					GameObject hint = HintObjectPooler.instance.GetPooledObject();

					if (hint == null)
						return;

					hints.hintOn = true;

                    hint.transform.position = new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x, hiddenObjects.transform.GetChild(i).transform.position.y, 20);
					hint.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;
					hint.SetActive(true);
					if(hint.activeInHierarchy)
						DisableBtnHint();
					break;
				}
			}
		}
		else
			Debug.LogWarning("hiddenObjects is null: " + hiddenObjects);
	}

	/// <summary>
	/// Hides every active hint marker, restores both hint timers and re-enables the hint button
	/// regardless of coins.
	/// </summary>
	public void DisableHint()
	{
		hints.hintOn = false;
		hints.hintDisableTime = 1.5f;
		hints.hintInactivityTime = 10.0f;

		GameObject[] hintArray = GameObject.FindGameObjectsWithTag("Hint");
		if(hintArray!=null)
		{
			for(int i=0; i<hintArray.Length; i++)
				hintArray[i].SetActive(false);
			
			EnableBtnHint();
		}
		else
		Debug.LogWarning("hintsArray is null: " + hintArray);
	}
	
	private void CheckCoinsForHint()
	{
		if(GeneralSettings.coins >= GeneralSettings.coinsForHint)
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
	/// Works like PauseGame, but shows the video-for-coins menu instead, with no pause-menu
	/// animation wait. The game variant is hidden, and the combo and any shown hint are cleared. A
	/// UnityException raised in these steps is logged and the rest of the steps are skipped.
	/// </summary>
	void BuyCoins()
	{
		try
		{
			menuManager.ShowMenu(menus.videoForCoinsMenu);
			Variables.startGame = false;
			Variables.pauseOn = true;
			StopAllCoroutines();
			switch(GeneralSettings.gameNumberInLevel[0])
			{
				case 1: 
					games.game1.SetActive(false);
					break;

				case 2:
					games.game2.SetActive(false);
					break;

				case 3:
                    games.game3.SetActive(false);
                    break;

				case 4:
					games.game4.SetActive(false);
					break;

				case 5:
					games.game5.SetActive(false);
					break;

				case 6:
					games.game6.SetActive(false);
					break;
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
	/// Play resumes within this same call, right after WatcUnityAdsVideoForCoins is called.
	/// Variables.startGame is set before Playtimer starts so its loop keeps running.
	/// </summary>
	public void VideoForCoinsYes()
	{
		BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();

		Variables.startGame = true;
		Variables.pauseOn = false;

		switch(GeneralSettings.gameNumberInLevel[0])
		{
			case 1:
				games.game1.SetActive(true);
				break;

			case 2:
				games.game2.SetActive(true);
				break;
			
			case 3:
                games.game3.SetActive(true);
                break;
			
			case 4:
                games.game4.SetActive(true);
                break;

			case 5:
                games.game5.SetActive(true);
                break;

			case 6:
                games.game6.SetActive(true);
                break;
		}

		StartCoroutine(Playtimer());
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
		SoundManager.Instance.SoundClickPlay();
		SoundManager.Instance.SoundClickPlay();

		menuManager.ShowMenu(menus.gamePlayMenu);
	}

	/// <summary>
	/// Same resume path as VideoForCoinsYes, without the WatcUnityAdsVideoForCoins call.
	/// </summary>
	public void VideoForCoinsNo()
	{
		Variables.startGame = true;
		Variables.pauseOn = false;

		switch(GeneralSettings.gameNumberInLevel[0])
		{
			case 1:
				games.game1.SetActive(true);
				break;
			
			case 2:
                games.game2.SetActive(true);
                break;

			case 3:
                games.game3.SetActive(true);
                break;

			case 4:
                games.game4.SetActive(true);
                break;

			case 5:
                games.game5.SetActive(true);
                break;

			case 6:
                games.game6.SetActive(true);
                break;
		}

		StartCoroutine(Playtimer());
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
		SoundManager.Instance.SoundClickPlay();
		SoundManager.Instance.SoundClickPlay();
		
		menuManager.ShowMenu(menus.gamePlayMenu);
	}

	/// <summary>
	/// Converts the screen point to world space and casts with a zero direction, which hits only a
	/// collider overlapping that point. Returns the hit object's name, or an empty string on a
	/// miss. Disabled colliders are not hit, so an object is reported only after EnableCollider has
	/// turned its collider on.
	/// </summary>
	public string RaycastFunct2D(Vector3 v)
	{
		Vector2 worldPoint = Camera.main.ScreenToWorldPoint(v); 
		RaycastHit2D hit2D = Physics2D.Raycast(worldPoint, Vector2.zero);
		if(hit2D.collider != null)
		{
			return hit2D.transform.name;
		}
		else
		{
			return string.Empty;
		}
	}
}
