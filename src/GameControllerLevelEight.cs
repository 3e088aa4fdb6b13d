/*
 * Runs one round of a hidden-object scene. Awake saves the level to PlayerPrefs, hides every menu
 * and mini-game, shows the one that GeneralSettings.world2CurrentLevel and world2GameNumberInLevel
 * select, and schedules StartGame. The shared flag Variables.startGame gates play. StartGame sets
 * it and starts a count-up clock for level 4 or a 30-second countdown for level 5. PauseGame, the
 * five-wrong-answers penalty and BuyCoins clear the flag and stop all coroutines, and ResumeGame
 * and the two video-for-coins answers restore it and start a fresh timer. Found objects feed
 * AddScore and FillCombo, a 2x to 6x multiplier ladder that ComboByTime drains, while wrong taps
 * feed a streak counter that Update forgets after 2 quiet seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// Awake dereferences every holder field (scripts, items, combos, games, menus, hints, bingos) and
/// menuManager, so each must be set on the component before the scene starts.
/// </summary>
public class GameControllerLevelEight : MonoBehaviour 
{
	// script
	public ScriptsL8 scripts;
	// GameObject 
    public ItemsL8 items;

    public CombosL8 combos;

    public GamesL8 games;

    public MenusL8 menus;

    public HintL8 hints;

    public BingoL8 bingos;

	// script
	public MenuManager menuManager;
	// [private]
	
	private int playTime;
	/// <summary>
	/// Shared by StartGame and both timer coroutines; they hold the last clock values written to
	/// timeText.
	/// </summary>
	private int minutes;
	private int seconds;	
	
	#region Timer
	// public
	public Text timeText;
	
	#endregion Timer
	
	#region Items
	// private
	// Item GameObject
	private GameObject item1;
	private GameObject item2;
	private GameObject item3;
	private GameObject item4;
	// Item text
	private Text item1text;
	private Text item2text;
	private Text item3text;
	private Text item4text;
	#endregion Items
	
	#region Score
	// public
	[HideInInspector]
	public int pointsSum;	
	#endregion Score
	
	#region Hidden_objects
	// public
	[HideInInspector]
	public int numberOfHiddenObjects;
	/// <summary>
	/// Nothing in this class creates the dictionary, so it must be assigned before
	/// ChangeObjectInList or EnableCollider read its Count. Each entry maps an object name, used as
	/// the switch key in EnableCollider, to the label text shown in an item slot.
	/// </summary>
	[HideInInspector]
	public Dictionary<string, string> hiddenObjectsDictionary;	
	#endregion Hidden_objects
	
	#region Start_game
	// public
	[HideInInspector]
	public float startGameTime;	
	#endregion Start_game
	
	#region Wrong_answers
	// public
	[HideInInspector]
	public float timerForWrongAnswers;
	// private
	private bool isWrongAnswer;
	/// <summary>
	/// Counts wrong taps in the current streak; PauseGameOnFiveWrongAnswers fires the penalty at 5.
	/// </summary>
	[HideInInspector]
	public int numberOfWrongAnswers;	
	#endregion Wrong_answers
	
	/// <summary>
	/// Seconds left on the level-5 countdown. Awake sets it to 30 and nothing here resets it, so a
	/// countdown that is paused and resumed carries on from where it stopped.
	/// </summary>
	private int timeInt;
	public int TimeInt
	{
		get { return timeInt; }
		set { timeInt = value; }
	}
	
	void Awake()
	{
	    // Records the current level and world. PlayerPrefs.Save writes them at once, not only on a
	    // clean quit.
	    PlayerPrefs.SetInt("world2Level", GeneralSettings.world2CurrentLevel);
	    PlayerPrefs.SetInt("world", GeneralSettings.currentWorld);
	    PlayerPrefs.Save();
	    print("game in level " + GeneralSettings.world2CurrentLevel +
			": " + GeneralSettings.world2GameNumberInLevel[GeneralSettings.world2CurrentLevel]);
		// starting timer, wrong answers timer
		startGameTime = 1.25f;
		#region Score
		// Chained assignment: both counters start the round at 0, and FillCombo only advances the
		// combo while numberOfHiddenObjects is above 0.
		numberOfHiddenObjects = pointsSum = 0;
		#endregion Score
		#region Items
		// Empty labels mark every item slot as unused until SetAndRemoveText fills them.
		items.item1text.text = items.item2text.text = items.item3text.text = items.item4text.text = string.Empty;
		#endregion Items
		#region Wrong_answers
		timerForWrongAnswers = 0;
		numberOfWrongAnswers = 0;
		#endregion Wrong_answers
		
		#region Bingo
		// Stores the hash of the full state path, which is the form Animator state comparisons and
		// Animator.Play accept.
		bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");	    
		#endregion Bingo
		
		
		#region Hint
		// 30 is the countdown length, and it matches the literal 30 that StartGame first displays.
		// A shown hint lasts 1.5 s, and the hint button is nudged after 10 s of idling.
		timeInt = 30;
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;
	    hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
	    hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");
		#endregion Hint
		
        // Hands the five menus to menuManager as one array, in this fixed order.
        menuManager.disabledObjects = new GameObject[5];
        menuManager.disabledObjects[0] = menus.pauseMenu;
        menuManager.disabledObjects[1] = menus.highScoreMenu;
        menuManager.disabledObjects[2] = menus.penaltyPauseMenu;
        menuManager.disabledObjects[3] = menus.gamePlayMenu;
    menuManager.disabledObjects[4]= menus.videoForCoinsMenu;
        
		// disable all menus
		menuManager.DisableObject(menus.pauseMenu);
		menuManager.DisableObject(menus.highScoreMenu);
		menuManager.DisableObject(menus.penaltyPauseMenu);
		menuManager.DisableObject(menus.gamePlayMenu);
	    menuManager.DisableObject(menus.videoForCoinsMenu);
	    #region Games
		// disable all games
		games.game1.SetActive(false);
		games.game2.SetActive(false);
		games.game3.SetActive(false);
		games.game4.SetActive(false);
		games.game5.SetActive(false);
		games.game6.SetActive(false);
		games.gameTA.SetActive(false);
        
        // Picks the single mini-game to show. For example, level 4 with world2GameNumberInLevel[4]
        // == 3 activates game3. Any other level, or a number with no case, leaves every game
        // inactive. world2GameNumberInLevel must have an entry at the current level's index,
        // because the print above already reads it.
        switch (GeneralSettings.world2CurrentLevel)
		{
            // Level 4
			case 4:
				switch (GeneralSettings.world2GameNumberInLevel[4])
				{
					case 1:
						if (!games.game1.activeSelf)
							games.game1.SetActive(true);
						
						break;
					case 2:
						if (!games.game2.activeSelf)
							games.game2.SetActive(true);
						
						break;
					case 3:
						if (!games.game3.activeSelf)
							games.game3.SetActive(true);
						
						break;
					case 4:
						if (!games.game4.activeSelf)
							games.game4.SetActive(true);
						
						break;
					case 5:
						if (!games.game5.activeSelf)
							games.game5.SetActive(true);
						
						break;
					case 6:
						if (!games.game6.activeSelf)
							games.game6.SetActive(true);
						
						break;	
				}
				break;
            // Level 5
			case 5:
			    switch (GeneralSettings.world2GameNumberInLevel[5])
			    {
			        case 1:
			            if (!games.gameTA.activeSelf)
							games.gameTA.SetActive(true);
						
						break;
			    }
			    break;
		}
        // end switch
		#endregion end Games
		// start game
		Invoke("StartGame", startGameTime);
		// Check coins if there is enough for hint
		CheckCoinsForHint();
		// music
		SoundManager.Instance.BackgroundMenuMusicStop();
		SoundManager.Instance.BackgroundMusicPlay();
	}
	
	/// <summary>
	/// Runs once, through Invoke from Awake. It opens play, empties the combo bar and starts the
	/// clock for the current level.
	/// </summary>
	private void StartGame()
	{
		// show gamePlayMenu
		menuManager.ShowMenu(menus.gamePlayMenu);
		// start game
		Variables.startGame = true;
		combos.comboFull.fillAmount = 0f;
		combos.combo2x = false;
		combos.combo3x = false;
		combos.combo4x = false;
		combos.combo5x = false;
		combos.combo6x = false;
		
		playTime = 0;
		
		seconds = 0;
		minutes = 0;		
		// Only levels 4 and 5 get a clock; any other level leaves timeText as it was.
		if (GeneralSettings.world2CurrentLevel == 4)
		{
			StartCoroutine(Playtimer());
		}
		else if (GeneralSettings.world2CurrentLevel == 5)
		{
					// minutes is 0 here, so this shows "00:30" before the countdown's first
					// one-second tick replaces it.
					timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);
					StartCoroutine(CountdownTimer());
		}
	}
	
	#region Update
	// Update is called once per frame	
	void Update()
	{
		// Hint timers, the wrong-answer window and the penalty check all freeze whenever startGame
		// is false, such as while paused or while a menu is shown.
		if (Variables.startGame)
		{
			
			
			HintBtnInactivity();
			
			DisableHintAfterSeconds();
			
			#region Wrong_answers
			// Drains the 2-second window that WrongAnswer opens.
			if (isWrongAnswer)
			{
				timerForWrongAnswers -= Time.deltaTime;
			}
			
			// Once the window runs out, the streak is forgotten. Five wrong taps therefore reach
			// the penalty only if each comes less than 2 s after the one before it.
			if (timerForWrongAnswers <= 0)
			{
				timerForWrongAnswers = 0;
				numberOfWrongAnswers = 0;
				isWrongAnswer = false;
			}
			
			// Runs after the reset above, so a streak that has just lapsed cannot trigger the
			// penalty.
			PauseGameOnFiveWrongAnswers();
			#endregion Wrong_answers
		}
		// Outside the startGame gate so that Escape still works while the game is paused.
		PauseGameOnBackspace();
	}
	#endregion Update

	#region On_/_Off_game
	
	/// <summary>
	/// Pauses or resumes game on press Escape key
	/// </summary>
	private void PauseGameOnBackspace()
	{
		// Escape toggles the game. A running game pauses, and the pause menu resumes. This also
		// resumes from the video-for-coins menu, which clears startGame too; the intro, the
		// penalty and the end ignore it.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (Variables.startGame)
				PauseGame();
			else if (menus.pauseMenu.activeSelf || menus.videoForCoinsMenu.activeSelf)
				ResumeGame();
		}
	}
	
	#endregion On_/_Off_game

	#region Timer_effect
	
	/// <summary>
	/// Counts up once per second from playTime. For example, playTime 125 gives seconds 125 % 60 =
	/// 5 and minutes 2, which shows "02:05". Minutes wrap at 60.
	/// </summary>
	private IEnumerator Playtimer()
	{
		// startGame is checked only before each wait, so the loop ends at the first check after
		// the flag is cleared.
		while (Variables.startGame)
		{
			yield return new WaitForSeconds(1);
			
			playTime += 1;
			
			seconds = playTime % 60;
			minutes = (playTime / 60) % 60;
			
			timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
		}
	}
	
	/// <summary>
	/// Counts timeInt down once per second. For example, at timeInt 5 the clock sound plays, then
	/// timeInt becomes 4 and "00:04" is shown. Once timeInt reaches 0, the else branch runs every
	/// second for as long as the loop keeps running.
	/// </summary>
	private IEnumerator CountdownTimer()
	{
		while (Variables.startGame)
		{
			yield return new WaitForSeconds(1);
			
			if (timeInt > 0)
			{
				#region Sound
				// The value is tested before the decrement, so the clock sounds on the ticks that
				// show 00:04 down to 00:00.
				if (timeInt <= 5 && timeInt > 0)
				{
					SoundManager.Instance.ClockPlay();
				}
				#endregion Sound
				
				timeInt -= 1;
				
				seconds = timeInt % 60;
				minutes = (timeInt / 60) % 60;
				
				timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
			}
			else
			{
				// minutes keeps its value from the last tick, and timeInt is 0 here.
				timeText.text = string.Format("{0:00}:{1:00}", minutes, timeInt);
				
				SoundManager.Instance.ClockPlayStop();
				SoundManager.Instance.ClockEndPlay();
			}
			
		}
	}
	
	#endregion Timer_effect
	
	#region Hint
	/// <summary>
	/// Called each frame from Update. The timer counts down only while no hint is shown and the
	/// player can afford one. After it drops below 0, the next frame nudges the player with the
	/// hint button animation and a sound, then refills the timer to 10 s.
	/// </summary>
	private void HintBtnInactivity()
    {
        if (hints.hintInactivityTime >= 0 && !hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        	hints.hintInactivityTime -= Time.deltaTime;
        else if (!hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.buttonHintAnimHolder.animation.Play();
            SoundManager.Instance.SoundHintInactivity();
            hints.hintInactivityTime = 10f;
        }
        else if(hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint)
        	hints.hintInactivityTime = 10f;
    }
    
    /// <summary>
    /// Ends a shown hint 1.5 s after it appeared. It hides every active object tagged "Hint",
    /// refills both timers and re-enables the button if the player can still pay.
    /// </summary>
    private void DisableHintAfterSeconds()
    {
       	if (hints.hintOn)
       	{
       		hints.hintDisableTime -= Time.deltaTime;
       		if (hints.hintDisableTime <= 0)
			{
				// This branch is entered only while hintOn is true, so the toggle always sets it
				// to false.
				hints.hintOn = !hints.hintOn;
				
				// find all GameObjects with tag Hint
				GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
				// disable
				for (int i = 0; i < hintsArray.Length; i++)
				{
					hintsArray[i].SetActive(false);
				}
			
				// set values again to start
				hints.hintInactivityTime = 10f;
				hints.hintDisableTime = 1.5f;
				
				CheckCoinsForHint();
			}
		}
    }
	#endregion Hint
	#region Main_game
	
	// wait for animation to finish
	public IEnumerator WaitForAnimation(Animator animator)
	{
		// The do-while yields at least one frame before the first check. It then keeps waiting
		// until the current state on layer 0 has played through once, which is normalizedTime 1.0.
		do
		{
			yield return null;
		}
		while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f);
		
        // The same selection as Awake, used here to hide whichever mini-game is running.
        switch (GeneralSettings.world2CurrentLevel)
		{
			// Level 4
			case 4:
				switch (GeneralSettings.world2GameNumberInLevel[4])
				{
					case 1:
						if (games.game1.activeSelf)
							games.game1.SetActive(false);
						
						break;
					case 2:
						if (games.game2.activeSelf)
							games.game2.SetActive(false);
						
						break;
					case 3:
						if (games.game3.activeSelf)
							games.game3.SetActive(false);
						
						break;
					case 4:
						if (games.game4.activeSelf)
							games.game4.SetActive(false);
						
						break;
					case 5:
						if (games.game5.activeSelf)
							games.game5.SetActive(false);
						
						break;
					case 6:
						if (games.game6.activeSelf)
							games.game6.SetActive(false);
						
						break;	
				}
				break;	
			// Level 5
			case 5:
			    switch (GeneralSettings.world2GameNumberInLevel[5])
			    {
					case 1:
			            if (games.gameTA.activeSelf)
							games.gameTA.SetActive(false);
						
						break;
			    }
			    break;
		}
		// PauseGame already ended the timer coroutines, so ResumeGame must start a new one.
		// WaitForPauseMenuToClose does that.
		StopAllCoroutines();

		// Clears the multiplier and any shown hint so that the paused round keeps neither of them.
		ResetCombo();

		DisableHint();
		// music
		SoundManager.Instance.BackgroundMusicStop();
		SoundManager.Instance.BackgroundMenuMusicPlay();
		SoundManager.Instance.SoundClickPlay();
    }
	
	public void PauseGame()
	{
		
		menuManager.ShowMenu(menus.pauseMenu);
		
		// Clearing startGame gates Update's hint and wrong-answer logic. WaitForPauseMenuToClose
		// sets the flag again on resume.
		Variables.startGame = false;
		Variables.pauseOn = true;

		// The timer stops at once. The mini-game stays visible until the pause animation has
		// played out. WaitForAnimation then hides it and swaps the music.
		StopAllCoroutines();
		StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));
		
		// The banner stays visible while paused; ResumeGame hides it again.
		BannerAndInterstital.Instance.ShowBanner();
	}

	/// <summary>
	/// Reactivates the mini-game and the game music at once. The startGame flag and the clock come
	/// back only once WaitForPauseMenuToClose sees both pause menus closed.
	/// </summary>
	public void ResumeGame()
	{
		menuManager.ShowMenu(menus.gamePlayMenu);
		
		StartCoroutine(WaitForPauseMenuToClose());

	
		switch (GeneralSettings.world2CurrentLevel)
		{
			// Level 4
			case 4:
				switch (GeneralSettings.world2GameNumberInLevel[4])
				{
					case 1:
						if (!games.game1.activeSelf)
							games.game1.SetActive(true);
						
						break;
					case 2:
						if (!games.game2.activeSelf)
							games.game2.SetActive(true);
						
						break;
					case 3:
						if (!games.game3.activeSelf)
							games.game3.SetActive(true);
						
						break;
					case 4:
						if (!games.game4.activeSelf)
							games.game4.SetActive(true);
						
						break;
					case 5:
						if (!games.game5.activeSelf)
							games.game5.SetActive(true);
						
						break;
					case 6:
						if (!games.game6.activeSelf)
							games.game6.SetActive(true);
						
						break;	
				}
				break;			

			// Level 5
			case 5:
			    switch (GeneralSettings.world2GameNumberInLevel[5])
			    {
				    case 1:
					    if (!games.gameTA.activeSelf)
							games.gameTA.SetActive(true);
						
						break;
			    }
			    break;
		}
    
		// música
		SoundManager.Instance.BackgroundMenuMusicStop();
		SoundManager.Instance.BackgroundMusicPlay();
		SoundManager.Instance.SoundClickPlay();

		BannerAndInterstital.Instance.HideBanner();
	}

	/// <summary>
	/// Polls every frame, so a resume while the penalty menu is still open waits until that menu
	/// closes too.
	/// </summary>
	private IEnumerator WaitForPauseMenuToClose()
	{
		do
		{
			yield return null;
		}
		while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);
		
		Variables.startGame = true;
		Variables.pauseOn = false;
		
		// Starts a new timer; PauseGame's StopAllCoroutines ended the old one, and playTime and
		// timeInt keep their values, so the clock continues.
		if (GeneralSettings.world2CurrentLevel == 4)
		{
			StartCoroutine(Playtimer());
		}
		else if (GeneralSettings.world2CurrentLevel == 5)
		{
			StartCoroutine(CountdownTimer());
		}
	}
	#endregion Main_game

	#region power_ups
	/// <summary>
	/// This function changes the hidden object without loosing points
	/// when changing one by one object using the pause menu button Eyebrow
	/// </summary>
	public void ChangeObjectInList(string key, string value)
	{
		// The slots are compared in order 1 to 4, and only the first label equal to value is
		// replaced. If no label matches, nothing changes and no dictionary entry is used.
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
	/// The label takes the value of the entry that First() returns. EnableCollider then enables
	/// that same entry's object and removes the entry, so the label and the clickable object stay
	/// paired. On an empty dictionary the slot is cleared and animated away, and EnableCollider
	/// does nothing.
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

		EnableCollider();
	}
	
	/// <summary>
	/// Makes the next listed object clickable by enabling its Collider2D, found through a fixed
	/// name-to-"Object_N" table. GameObject.Find only returns active objects, so each mapped object
	/// must be active and carry a Collider2D. A key with no case enables nothing, but its entry is
	/// still removed below.
	/// </summary>
	public void EnableCollider()
	{
		if (hiddenObjectsDictionary.Count > 0)
		{
			switch (hiddenObjectsDictionary.First().Key)
			{
				#region enable collider in Level 8
				case "Butterfly":
					GameObject.Find("Object_1").collider2D.enabled = true;
					break;
				case "Airplane":
					GameObject.Find("Object_2").collider2D.enabled = true;
					break;
				case "Spider":
					GameObject.Find("Object_3").collider2D.enabled = true;
					break;
				case "Blimp":
					GameObject.Find("Object_4").collider2D.enabled = true;
					break;
				case "Lioness":
					GameObject.Find("Object_5").collider2D.enabled = true;
					break;
				case "Daisy":
					GameObject.Find("Object_6").collider2D.enabled = true;
					break;
				case "Gramophone":
					GameObject.Find("Object_7").collider2D.enabled = true;
					break;
				case "Knight Armor":
					GameObject.Find("Object_8").collider2D.enabled = true;
					break;
				case "Snowman":
					GameObject.Find("Object_9").collider2D.enabled = true;
					break;
				case "Sombrero":
					GameObject.Find("Object_10").collider2D.enabled = true;
					break;
				case "Ladybug":
					GameObject.Find("Object_11").collider2D.enabled = true;
					break;
				case "Lobster":
					GameObject.Find("Object_12").collider2D.enabled = true;
					break;
				case "Trumpet":
					GameObject.Find("Object_13").collider2D.enabled = true;
					break;
				case "Bowling Pin":
					GameObject.Find("Object_14").collider2D.enabled = true;
					break;
				case "Rake":
					GameObject.Find("Object_15").collider2D.enabled = true;
					break;
				case "Tambour":
					GameObject.Find("Object_16").collider2D.enabled = true;
					break;
				case "Mushrooms":
					GameObject.Find("Object_17").collider2D.enabled = true;
					break;
				case "Funnel":
					GameObject.Find("Object_18").collider2D.enabled = true;
					break;
				case "Palette":
					GameObject.Find("Object_19").collider2D.enabled = true;
					break;
				case "Lizard":
					GameObject.Find("Object_20").collider2D.enabled = true;
					break;
				case "Woodpecker":
					GameObject.Find("Object_21").collider2D.enabled = true;
					break;
				case "Mustard":
					GameObject.Find("Object_22").collider2D.enabled = true;
					break;
				case "Bow Tie":
					GameObject.Find("Object_23").collider2D.enabled = true;
					break;
				case "Elephant":
					GameObject.Find("Object_24").collider2D.enabled = true;
					break;
				case "Hammer":
					GameObject.Find("Object_25").collider2D.enabled = true;
					break;
				case "Dreamcatcher":
					GameObject.Find("Object_26").collider2D.enabled = true;
					break;
				case "Old Radio":
					GameObject.Find("Object_27").collider2D.enabled = true;
					break;
				case "Paintbrush":
					GameObject.Find("Object_28").collider2D.enabled = true;
					break;
				case "Snail":
					GameObject.Find("Object_29").collider2D.enabled = true;
					break;
				case "Measuring Tape":
					GameObject.Find("Object_30").collider2D.enabled = true;
					break;
				case "Sunglasses":
					GameObject.Find("Object_31").collider2D.enabled = true;
					break;				
				case "Angel Statue":
					GameObject.Find("Object_32").collider2D.enabled = true;
					break;
				case "Dove":
					GameObject.Find("Object_33").collider2D.enabled = true;
					break;
				case "Pottery Jar":
					GameObject.Find("Object_34").collider2D.enabled = true;
					break;
				case "Blackberries":
					GameObject.Find("Object_35").collider2D.enabled = true;
					break;
				case "Red Rose":
					GameObject.Find("Object_36").collider2D.enabled = true;
					break;
				case "Sunflower":
					GameObject.Find("Object_37").collider2D.enabled = true;
					break;
				case "Guitar":
					GameObject.Find("Object_38").collider2D.enabled = true;
					break;
				case "Pipe":
					GameObject.Find("Object_39").collider2D.enabled = true;
					break;
				case "Hand Pump":
					GameObject.Find("Object_40").collider2D.enabled = true;
					break;
				case "Spade":
					GameObject.Find("Object_41").collider2D.enabled = true;
					break;
				case "Pear":
					GameObject.Find("Object_42").collider2D.enabled = true;
					break;
				#endregion enable collider in Level 8
			}
			
			// remove gameObject from dictionary
			hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
			
		}
	}
	#endregion power_ups
	#region Score
	/// <summary>
	/// Adds score
	/// </summary>
	public void AddScore(int pointsPerObject)
	{
		// The first true flag wins, checked from 2x to 6x, and with no flag the multiplier is 1.
		// For example, combo3x with 10 points per object adds 30.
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
		// Mirrors the running total into GeneralSettings.world2PointsSum after every award.
		GeneralSettings.world2PointsSum = pointsSum;
	}
	#endregion Score
	#region FillCombo
	/// <summary>
	/// Moves the multiplier one step up a ladder on each find: an empty bar starts 2x, and a bar
	/// that has drained somewhat moves up one tier and refills. A bar still at exactly 1, with no
	/// drain since the last find, matches no branch and keeps its tier.
	/// </summary>
	public void FillCombo()
	{
		// With numberOfHiddenObjects at 0 the combo is left alone, but the sound and the
		// hint-timer refill below still run.
		if (numberOfHiddenObjects > 0)
		{
			if (combos.comboFull.fillAmount == 0)
			{
				combos.comboFull.fillAmount = 1f;
				
				combos.combo2x = true;
			}
			else if (combos.comboFull.fillAmount < 1f && combos.combo2x)
			{
				
				// Example: 2x with the bar at 0.6 moves to 3x and refills to 1.
				combos.comboFull.fillAmount = 1f;
				
				combos.combo2x = false;
				combos.combo3x = true;
			}
			else if (combos.comboFull.fillAmount < 1f && combos.combo3x)
			{
				combos.comboFull.fillAmount = 1f;
				
				combos.combo2x = combos.combo3x = false;
				combos.combo4x = true;
			}
			else if (combos.comboFull.fillAmount < 1f && combos.combo4x)
			{
				combos.comboFull.fillAmount = 1f;
				
				combos.combo2x = combos.combo3x = combos.combo4x = false;
				combos.combo5x = true;
			}
			else if (combos.comboFull.fillAmount < 1f && combos.combo5x)
			{
				combos.comboFull.fillAmount = 1f;
				
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
				combos.combo6x = true;
			}
			else if (combos.comboFull.fillAmount < 1f && combos.combo6x)
			{
				// 6x is the top tier, so here the bar is only refilled.
				combos.comboFull.fillAmount = 1f;
			
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
				combos.combo6x = true;
			}
		}		

		SoundManager.Instance.SoundCorrectPlay();
		
		
		// A find counts as activity, so the hint-button nudge is postponed a full 10 s.
		hints.hintInactivityTime = 10f;
	}
	#endregion FillCombo
	#region ComboByTime
	/// <summary>
	/// Drains the bar at 0.33333333 per second of Time.deltaTime, so a full bar empties in about 3
	/// s. At 60 fps each call removes about 0.0056. When the bar reaches 0 every tier flag is
	/// cleared, and AddScore falls back to 1x.
	/// </summary>
	public void ComboByTime()
	{
		
		if (combos.combo2x)
		{
			combos.comboFull.fillAmount -= 0.33333333f * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0f)
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		}
		else if (combos.combo3x)
		{
			// The lower flags are cleared so that only the active tier stays set.
			combos.combo2x = false;
			
			combos.comboFull.fillAmount -= 0.33333333f * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0f)
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		}
		else if (combos.combo4x)
		{
			combos.combo2x = combos.combo3x = false;
			
			combos.comboFull.fillAmount -= 0.33333333f * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0f)
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		}
		else if (combos.combo5x)
		{
			combos.combo2x = combos.combo3x = combos.combo4x = false;
			
			combos.comboFull.fillAmount -= 0.33333333f * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0f)
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		}
		else if (combos.combo6x)
		{
			combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
			
			combos.comboFull.fillAmount -= 0.33333333f * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0f)
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		}
		else
		{
			combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
		}
	}	
	#endregion ComboByTime
	#region Wrong_answers
	/// <summary>
	/// Function what will get the floating wrong sprite coordinates and show it in that place
	/// </summary>
	public void WrongAnswer()
	{
		// Each wrong tap restarts the 2-second window that Update drains, and extends the streak
		// by one.
		isWrongAnswer = true;
		timerForWrongAnswers = 2f;
		
		if (timerForWrongAnswers >= 0)
		{
			numberOfWrongAnswers += 1;
		}
		
		// The marker goes at the pointer's world x and y, with z fixed at 20.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);		
		Vector3 pos = ray.origin;

		#region wrongPrefab
		// get the wrong prefab from Object Pooler
		GameObject pooledObject = WrongAnswerObjectPooler.instance.GetPooledObject();

		// With no free pooled marker, the method returns after the streak has already been
		// counted. The sound, the combo reset and the hint removal are then skipped.
		if (pooledObject == null)
		{
			return;
		}

		pooledObject.transform.position = new Vector3(pos.x, pos.y, 20f);
		// The marker copies this controller's rotation.
		pooledObject.transform.rotation = transform.rotation;

		pooledObject.SetActive(true);
		
		#endregion wrongPrefab				
		
		SoundManager.Instance.SoundWrongPlay();
		ResetCombo();
		DisableHint();
	}
	
	/// <summary>
	/// Does nothing unless a streak is in progress. Otherwise it clears the streak and hides every
	/// active marker tagged "WrongAnswer".
	/// </summary>
	public void ResetWrongAnswers()
	{
		if (numberOfWrongAnswers > 0)
		{
			numberOfWrongAnswers = 0;
			timerForWrongAnswers = 0;
			isWrongAnswer = false;
			

			#region wrongPrefab
			GameObject[] wrongArray = GameObject.FindGameObjectsWithTag("WrongAnswer");
			if (wrongArray != null)
			{
				for (int i = 0; i < wrongArray.Length; i++)
				{
					wrongArray[i].SetActive(false);
				}
			}
			else
				Debug.LogWarning("wrongArray is null: " + wrongArray);
			#endregion wrongPrefab
		}
	}
	
	/// <summary>
	/// Pauses game after five wrong answers and opens Penalty pause menu
	/// </summary>
	public void PauseGameOnFiveWrongAnswers()
	{
		// The counters are reset before pausing, so the penalty fires once per streak of five.
		if (numberOfWrongAnswers >= 5)
		{
			numberOfWrongAnswers = 0;
			timerForWrongAnswers = 0;
			isWrongAnswer = false;
			
			PauseGame();
			
					
			// PauseGame has just shown the pause menu; it is replaced here by the penalty menu.
			if (menus.pauseMenu.activeSelf)
				menus.pauseMenu.SetActive(false);
			
			menuManager.ShowMenu(menus.penaltyPauseMenu);
			// RequireReceiver makes SendMessage log an error if the penalty script has no method
			// named Start.
			scripts.penaltyPauseMenuScript.SendMessage("Start", SendMessageOptions.RequireReceiver);
		}
	}
	#endregion Wrong_answers
	#region Utilities
	/// <summary>
	/// Clears every tier and empties the bar. Wrong taps, hints, pausing and BuyCoins all call it.
	/// </summary>
	public void ResetCombo()
	{
		combos.combo2x = false;
	
		combos.combo3x = false;
		
		combos.combo4x = false;

		combos.combo5x = false;

		combos.combo6x = false;

		combos.comboFull.fillAmount = 0f;
	}
	#region Hint
	/// <summary>
	/// With no hint showing, an affordable hint is paid for and placed, and otherwise the
	/// video-for-coins offer opens. The combo reset and the click sound run on every call, even
	/// while a hint is already shown.
	/// </summary>
	public void Hint()
	{
		if (!hints.hintOn)
		{
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
			{
				// The coins are taken and saved before HintTheObject looks for a target.
				GeneralSettings.coins -= GeneralSettings.coinsForHint;
				PlayerPrefs.SetInt("coins", GeneralSettings.coins);
				PlayerPrefs.Save();

				// Layer -1 with normalized time 0 restarts the coin-loss state from its first
				// frame.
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
	/// GameObject.Find needs the "HiddenObjects" root to be active. If the root is missing, the
	/// method only logs a warning.
	/// </summary>
	private void HintTheObject()
	{
		// hidden objects
		GameObject hiddenObjects = GameObject.Find("HiddenObjects");
		
		if (hiddenObjects != null)
		{
			// childCount
			int childCount = hiddenObjects.transform.childCount;
			
			// foreach child of hiddenObjects gameObject
			for (int i = 0; i < childCount; i++)
			{
				// The first child under "HiddenObjects" with an enabled Collider2D gets the
				// marker, so hints follow child order. Every child must have a Collider2D, or this
				// line throws.
				// if child is not opened
				if (hiddenObjects.transform.GetChild(i).collider2D.enabled)
				{
					GameObject pooledObject = HintObjectPooler.instance.GetPooledObject();
					
					// An empty pool returns with hintOn still false, so no hint countdown starts
					// and the button stays enabled.
					if (pooledObject == null)
					{
						return;
					}
					
					// Setting hintOn starts the 1.5 s countdown in DisableHintAfterSeconds and
					// stops the inactivity nudge.
					hints.hintOn = true;
					
					pooledObject.transform.position =
						new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x,
					            hiddenObjects.transform.GetChild(i).transform.position.y, 20f);
					pooledObject.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;
					
					pooledObject.SetActive(true);

					// The button is disabled only when the marker is active in the hierarchy,
					// which needs its parents to be active as well.
					if (pooledObject.activeInHierarchy)
						DisableBtnHint();
					
					break;
					
				}
			}
		}
		else
			Debug.LogWarning("hiddenObjects is null: " + hiddenObjects);
	}
	
	/// <summary>
	/// Cancels a hint at once and refills both hint timers. Unlike the timed path in
	/// DisableHintAfterSeconds, it re-enables the button without checking coins.
	/// </summary>
	public void DisableHint()
	{
		hints.hintOn = false;
		
		hints.hintDisableTime = 1.5f;
		
		hints.hintInactivityTime = 10;
		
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
			Debug.LogWarning("hintsArray is null: " + hintsArray);
	}

	/// <summary>
	/// Only ever enables the button and never disables it, so the interactable state comes from the
	/// scene or an earlier call when coins are short.
	/// </summary>
	void CheckCoinsForHint()
	{
		if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
			EnableBtnHint();
	}
	void EnableBtnHint()
	{
		hints.btnHint.interactable = true;
	}
	
	void DisableBtnHint()
	{
		hints.btnHint.interactable = false;
	}
	#endregion Hint
	// Point with coins
	#region Buy_coins
	private void BuyCoins()
	{
 		// Stands in for a paid hint when coins run short. It pauses play the way PauseGame does
 		// but shows the video-for-coins menu. Any UnityException raised on the way is logged and
 		// stops the remaining steps.
 		try
		{
			menuManager.ShowMenu(menus.videoForCoinsMenu);
		
			// The Playtimer or CountdownTimer loop is stopped, so the clock stops while the video
			// offer is shown.
			Variables.startGame = false;
			Variables.pauseOn = true;
			StopAllCoroutines();

			// Hides the running mini-game straight away, with no wait for a menu animation.
			switch (GeneralSettings.world2CurrentLevel)
			{
				// Level 4
				case 4:
					switch (GeneralSettings.world2GameNumberInLevel[4])
					{
						case 1:
							if (games.game1.activeSelf)
								games.game1.SetActive(false);
							
							break;
						case 2:
							if (games.game2.activeSelf)
								games.game2.SetActive(false);
							
							break;
						case 3:
							if (games.game3.activeSelf)
								games.game3.SetActive(false);
							
							break;
						case 4:
							if (games.game4.activeSelf)
								games.game4.SetActive(false);
							
							break;
						case 5:
							if (games.game5.activeSelf)
								games.game5.SetActive(false);
							
							break;
						case 6:
							if (games.game6.activeSelf)
								games.game6.SetActive(false);
							
							break;	
					}
					break;			
				// Level 5
				case 5:
				    switch (GeneralSettings.world2GameNumberInLevel[5])
				    {
				        case 1:
				            if (games.gameTA.activeSelf)
								games.gameTA.SetActive(false);
							
							break;
				    }
				    break;
			}
		
		
			ResetCombo();

			// DisableHint also re-enables the hint button, whatever the coin count.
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
	/// Asks BannerAndInterstital for the coin video and then resumes play straight away, without
	/// waiting for the video to finish.
	/// </summary>
	public void VideoForCoinsYes()
	{
		BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();
	
		Variables.startGame = true;
		Variables.pauseOn = false;

		// Timers start inside the level cases, so levels other than 4 and 5 resume with no clock.
		switch (GeneralSettings.world2CurrentLevel)
		{
			// Level 4
			case 4:
				switch (GeneralSettings.world2GameNumberInLevel[4])
				{
					case 1:
						if (!games.game1.activeSelf)
							games.game1.SetActive(true);
						
						break;
					case 2:
						if (!games.game2.activeSelf)
							games.game2.SetActive(true);
						
						break;
					case 3:
						if (!games.game3.activeSelf)
							games.game3.SetActive(true);
						
						break;
					case 4:
						if (!games.game4.activeSelf)
							games.game4.SetActive(true);
						
						break;
					case 5:
						if (!games.game5.activeSelf)
							games.game5.SetActive(true);
						
						break;
					case 6:
						if (!games.game6.activeSelf)
							games.game6.SetActive(true);
						
						break;	
				}
				// Each resume path starts a new timer coroutine; BuyCoins stopped the older one.
				StartCoroutine(Playtimer());
				break;			
			// Level 5
			case 5:
			    switch (GeneralSettings.world2GameNumberInLevel[5])
			    {
					case 1:
			            if (!games.gameTA.activeSelf)
							games.gameTA.SetActive(true);
						
						break;
			    }
				StartCoroutine(CountdownTimer());
			    break;
		}
		
		// música
		SoundManager.Instance.BackgroundMenuMusicStop();
		SoundManager.Instance.BackgroundMusicPlay();
		SoundManager.Instance.SoundClickPlay();
		
		SoundManager.Instance.SoundClickPlay();
		// The gameplay menu is shown last, after startGame and the music are back on.
		menuManager.ShowMenu(menus.gamePlayMenu);
		

	}

	/// <summary>
	/// Resumes exactly as VideoForCoinsYes does, minus the ad request.
	/// </summary>
	public void VideoForCoinsNo()
	{
		Variables.startGame = true;
		Variables.pauseOn = false;

		switch (GeneralSettings.world2CurrentLevel)
		{
			// Level 4
			case 4:
				switch (GeneralSettings.world2GameNumberInLevel[4])
				{
					case 1:
						if (!games.game1.activeSelf)
							games.game1.SetActive(true);
						
						break;
					case 2:
						if (!games.game2.activeSelf)
							games.game2.SetActive(true);
						
						break;
					case 3:
						if (!games.game3.activeSelf)
							games.game3.SetActive(true);
						
						break;
					case 4:
						if (!games.game4.activeSelf)
							games.game4.SetActive(true);
						
						break;
					case 5:
						if (!games.game5.activeSelf)
							games.game5.SetActive(true);
						
						break;
					case 6:
						if (!games.game6.activeSelf)
							games.game6.SetActive(true);
						
						break;	
				}
				StartCoroutine(Playtimer());
				break;			
			// Level 5
			case 5:
			    switch (GeneralSettings.world2GameNumberInLevel[5])
			    {
					case 1:
			            if (!games.gameTA.activeSelf)
							games.gameTA.SetActive(true);
						
						break;
			    }
				StartCoroutine(CountdownTimer());
			    break;
		}
		
		// música
		SoundManager.Instance.BackgroundMenuMusicStop();
		SoundManager.Instance.BackgroundMusicPlay();
		SoundManager.Instance.SoundClickPlay();
		
		SoundManager.Instance.SoundClickPlay();
		menuManager.ShowMenu(menus.gamePlayMenu);
	}
	#endregion Buy_coins

	/// <summary>
	/// Returns the name of the object under screen point v, or an empty string when nothing is hit.
	/// </summary>
	public string RaycastFunct2D (Vector3 v)
	{		
		// Assigning to a Vector2 drops the world z.
		Vector2 pos = Camera.main.ScreenToWorldPoint(v);
		
		// A zero direction only hits colliders that overlap the point. Disabled colliders are not
		// hit, so an Object_N that EnableCollider has not yet enabled returns an empty string.
		RaycastHit2D hitInfo = Physics2D.Raycast(pos, Vector2.zero);
		
		if (hitInfo.collider != null)
		{
			return hitInfo.transform.name;
		}
		
		return string.Empty;
	}
	#endregion Utilities
}
