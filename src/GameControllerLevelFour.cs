/*
 * Runs one hidden-object round for levels 5 and 6. Awake shows the single game variant picked by
 * GeneralSettings.gameNumberInLevel and invokes StartGame 1.25 seconds later, which sets the
 * shared Variables.startGame flag and starts a count-up clock for level 5 or a 30-second countdown
 * for level 6. While that flag is true, Update runs the hint-button reminder, hint expiry and a
 * 2-second wrong-answer window, and a fifth miss inside that window forces a penalty pause. A find
 * refills an item slot from hiddenObjectsDictionary and enables the next object's collider, while
 * AddScore and FillCombo apply and climb a 2x to 6x multiplier that ComboByTime drains. Pause and
 * coin-purchase paths stop all coroutines, hide the variant and swap music, and after a pause only
 * a resume path starts the timer again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// Awake dereferences items, bingos, hints, menus, menuManager and games at once, so those holders
/// must be assigned before the scene starts; scripts is first used at a penalty pause.
/// </summary>
public class GameControllerLevelFour : MonoBehaviour
{
	//Arhivare referinte pentru/prin GameController
	public ScriptsL8 scripts;
	public ItemsL8 items;
	public CombosL8 combos;
	public GamesL8 games;
	public MenusL8 menus;
	public HintL8 hints;
	public BingoL8 bingos;
	public MenuManager menuManager;

	/// <summary>
	/// Seconds elapsed on the level 5 clock. Only StartGame zeroes it, so a resumed Playtimer
	/// continues the same count.
	/// </summary>
	private int playTime;
	private int minutes;
	private int seconds;
	public Text timeText;

	private GameObject item1;
	private GameObject item2;
	private GameObject item3;
	private GameObject item4;

	private Text item1text;
	private Text item2text;
	private Text item3text;
	private Text item4text;

	[HideInInspector]
	public int pointsSum;
	[HideInInspector]
	public int numberOfHiddenObjects;
	[HideInInspector]
	public Dictionary<string, string> hiddenObjectsDictionary;
	[HideInInspector]
	public float startGameTime;
	/// <summary>
	/// Seconds left in the current wrong-answer window. Each miss sets it to 2, Update counts it
	/// down while isWrongAnswer is set, and at zero the miss count is cleared.
	/// </summary>
	[HideInInspector]
	public float timerForWrongAnswers;
	private bool isWrongAnswer;
	[HideInInspector]
	public int numberOfWrongAnswers;

	/// <summary>
	/// Seconds left on the level 6 countdown. Only Awake sets it to 30, so a resumed CountdownTimer
	/// continues from the remaining value.
	/// </summary>
	private int timeInt;
	public int TimeInt{
		get {
			return timeInt;
		}
		set {
			timeInt = value;
		}
	}

	void Awake ()
	{
		PlayerPrefs.SetInt("level", GeneralSettings.currentLevel);
		PlayerPrefs.Save();
		print("game in level "+GeneralSettings.currentLevel+": "+GeneralSettings.gameNumberInLevel[GeneralSettings.currentLevel]);
		
		// Delay in seconds before StartGame runs through Invoke below.
		startGameTime = 1.25f;
		pointsSum = numberOfHiddenObjects = 0;

		// The four slots start empty; SetAndRemoveText later fills them from
		// hiddenObjectsDictionary.
		items.item4text.text = items.item3text.text = items.item2text.text = items.item1text.text = string.Empty;

		numberOfWrongAnswers = 0;
		bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");
	
		// Length of the level 6 countdown; StartGame writes the matching "00:30" with a literal
		// 30, so both values must change together.
		timeInt = 30;
		
		hints.hintDisableTime = 1.5f;
		hints.hintInactivityTime = 10f;
		
		hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
		hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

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

		// All seven variant roots are switched off first, so after the switch below at most one is
		// active, and none if the level or number is unmatched.
		games.game1.SetActive(false);
		games.game2.SetActive(false);
		games.game3.SetActive(false);
		games.game4.SetActive(false);
		games.game5.SetActive(false);
		games.game6.SetActive(false);
		games.gameTA.SetActive(false);

		// Level 5 maps gameNumberInLevel[5] values 1 to 6 onto game1 to game6, and level 6 maps
		// only value 1 onto gameTA. WaitForAnimation, ResumeGame, BuyCoins and both VideoForCoins
		// handlers repeat this mapping, so a new variant must be added to all of them.
		if (GeneralSettings.currentLevel == 5) {
			switch (GeneralSettings.gameNumberInLevel[5]){
			case 1:
			{
				if (!games.game1.activeSelf){
					games.game1.SetActive(true);
				}
				break;
			}
			case 2:
			{
				if (!games.game2.activeSelf){
					games.game2.SetActive(true);
				}
				break;
			}
			case 3:
			{
				if (!games.game3.activeSelf){
					games.game3.SetActive(true);
				}
				break;
			}
			case 4:
			{
				if (!games.game4.activeSelf){
					games.game4.SetActive(true);
				}
				break;
			}
			case 5:
			{
				if (!games.game5.activeSelf){
					games.game5.SetActive(true);
				}
				break;
			}
			case 6:
			{
				if (!games.game6.activeSelf){
					games.game6.SetActive(true);
				}
				break;
			}
			default:
				//nothing
				break;
			}
		}
		else if (GeneralSettings.currentLevel == 6) {
			switch (GeneralSettings.gameNumberInLevel[6])
			{
			case 1:
			{
				if (!games.gameTA.activeSelf){
					games.gameTA.SetActive(true);
				}
				break;
			}
			default:
				//nothing
				break;
			}
		}
		else {
			//nothing
		}
		
		Invoke ("StartGame",startGameTime); //1.25f

		// Only ever enables the hint button; nothing here disables it when coins are short.
		CheckCoinsForHint();

		SoundManager.Instance.BackgroundMenuMusicStop();
		SoundManager.Instance.BackgroundMusicPlay();
	}

	void StartGame ()
	{
		menuManager.ShowMenu(menus.gamePlayMenu);
		
		Variables.startGame = true;
		
		combos.comboFull.fillAmount = 0;
		// A fresh round starts with an empty combo bar and no multiplier, which is the state
		// FillCombo needs to grant 2x on the first find.
		combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		
		playTime = 0;
		seconds = 0;
		minutes = 0;

		if (GeneralSettings.currentLevel == 5) {
			StartCoroutine (Playtimer ());
		}
		else if (GeneralSettings.currentLevel == 6) {
			// Shows the full 30 seconds before the first tick, because CountdownTimer only writes
			// after its first one-second wait.
			timeText.text = string.Format ("{0:00}:{1:00}", minutes, 30);
			StartCoroutine (CountdownTimer ());
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (Variables.startGame) {
			HintBtnInactivity ();
			DisableHintAfterSeconds ();

			// Trace: a miss at 0 s opens a 2-second window with a count of 1; a second miss at 1.5
			// s reopens the window with a count of 2; if 2 s then pass with no miss, the block
			// below clears the count back to 0.
			if (isWrongAnswer) {
				timerForWrongAnswers -= Time.deltaTime;
			}
			if (timerForWrongAnswers <= 0) {
				timerForWrongAnswers = 0;
				numberOfWrongAnswers = 0;
				isWrongAnswer = false;
			}
			
			// Checked every frame of play, so the fifth miss inside the window pauses on the same
			// frame.
			PauseGameOnFiveWrongAnswers ();
		}

		// Runs even while play is stopped, so Escape can also resume.
		PauseGameOnBackspace ();
	}

	void PauseGameOnBackspace ()
	{
		// Escape toggles the state. While startGame is false it resumes from the pause menu or the
		// coin-video menu; the penalty menu, the delay before StartGame and the end ignore it.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (Variables.startGame) {
				PauseGame ();
			}
			else if (menus.pauseMenu.activeSelf || menus.videoForCoinsMenu.activeSelf) {
				ResumeGame ();
			}
		}
	}

	/// <summary>
	/// Ticks once a second while play is on. Minutes wrap at 60: 3725 s gives minutes 62 % 60 = 2
	/// and seconds 5, shown as "02:05".
	/// </summary>
	IEnumerator Playtimer() {
		while (Variables.startGame) {
			yield return new WaitForSeconds (1);
			playTime++;
			seconds = playTime % 60;
			minutes = (playTime / 60) % 60;
			timeText.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
		}
	}

	/// <summary>
	/// Each second with time left, the clock sound plays when the value before the decrement is 1
	/// to 5, then the value drops by one and is shown, so 5 plays the sound and displays "00:04".
	/// </summary>
	IEnumerator CountdownTimer() {
		while (Variables.startGame) {
			yield return new WaitForSeconds (1);
			if (timeInt > 0) {
				if (timeInt <= 5 && timeInt > 0) {
					SoundManager.Instance.ClockPlay ();
				}
					
				timeInt--;
				seconds = timeInt % 60;
				minutes = (timeInt / 60) % 60;
				timeText.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
			}
			else {
				timeText.text = string.Format ("{0:00}:{1:00}", minutes, timeInt);
				SoundManager.Instance.ClockPlayStop ();
				SoundManager.Instance.ClockEndPlay ();
			}
		}
	}
	
	/// <summary>
	/// While no hint is shown and coins cover a hint, the 10-second timer runs down; once it drops
	/// below zero the button animation and sound play and the timer restarts at 10. A shown hint or
	/// too few coins hold it at 10, and FillCombo also sets it back to 10 on each find.
	/// </summary>
	void HintBtnInactivity ()
	{
		if (hints.hintInactivityTime >= 0f && !hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint ) {
			hints.hintInactivityTime -= Time.deltaTime;
		}
		else if (!hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint) { 
			hints.buttonHintAnimHolder.animation.Play ();
			SoundManager.Instance.SoundHintInactivity ();
			hints.hintInactivityTime = 10f; 
		}
		else if (hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint) {
			hints.hintInactivityTime = 10f; 
		}
	}

	void DisableHintAfterSeconds ()
	{
		// A shown hint stays for hintDisableTime seconds, 1.5 after a reset. Then every
		// "Hint" object is hidden and both timers are restored.
		if (hints.hintOn) {
			hints.hintDisableTime -= Time.deltaTime;
			if (hints.hintDisableTime <= 0f) {
				// hintOn is true here, so this toggle sets it to false and stops further
				// countdown.
				hints.hintOn = !hints.hintOn;
				GameObject[] hintArray = GameObject.FindGameObjectsWithTag ("Hint");
				foreach (GameObject hintObj in hintArray) {
					hintObj.SetActive (false);
				}
				hints.hintInactivityTime = 10f;
				hints.hintDisableTime = 1.5f;
				// Re-enables the button if coins still cover another hint; HintTheObject disabled
				// it when the hint appeared.
				CheckCoinsForHint ();
			}
		}
	}

	/// <summary>
	/// Waits until the pause menu animation passes the end of its first loop (normalizedTime
	/// reaches 1). Then it hides the scene and stops this object's coroutines; PauseGame already
	/// stopped the timer. The timer is restarted only by WaitForPauseMenuToClose or the coin-video
	/// handlers.
	/// </summary>
	public IEnumerator WaitForAnimation(Animator animator)
	{
		// The loop yields at least one frame before the state's normalizedTime is first read.
		do
		{
			yield return null;
		} while(animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1);

		if (GeneralSettings.currentLevel == 5) {
			switch (GeneralSettings.gameNumberInLevel[5])
			{
			case 1:
			{
				if (games.game1.activeSelf){
					games.game1.SetActive(false);
				}
				break;
			}
			case 2:
			{
				if (games.game2.activeSelf){
					games.game2.SetActive(false);
				}
				break;
			}
			case 3:
			{
				if (games.game3.activeSelf){
					games.game3.SetActive(false);
				}
				break;
			}
			case 4:
			{
				if (games.game4.activeSelf){
					games.game4.SetActive(false);
				}
				break;
			}
			case 5:
			{
				if (games.game5.activeSelf){
					games.game5.SetActive(false);
				}
				break;
			}
			case 6:
			{
				if (games.game6.activeSelf){
					games.game6.SetActive(false);
				}
				break;
			}
			default:
				//do nothing
				break;
			}
		}
		else if (GeneralSettings.currentLevel == 6) {
			switch (GeneralSettings.gameNumberInLevel[6])
			{
			case 1:
			{
				if (games.gameTA.activeSelf){
					games.gameTA.SetActive(false);
				}
				break;
			}
			default:
				//do nothing
				break;
			}
		}

		StopAllCoroutines ();

		ResetCombo ();
		DisableHint ();


		SoundManager.Instance.BackgroundMusicStop();
		SoundManager.Instance.BackgroundMenuMusicPlay();
		SoundManager.Instance.SoundClickPlay();
	}

	/// <summary>
	/// Called from Escape and from PauseGameOnFiveWrongAnswers.
	/// </summary>
	public void PauseGame ()
	{
		menuManager.ShowMenu(menus.pauseMenu);
		// With startGame false, Update stops the hint and wrong-answer logic, and the timer loops
		// end on their next check.
		Variables.startGame = false;
		Variables.pauseOn = true;
		// The timer loop is stopped before the wait starts.
		StopAllCoroutines ();
		StartCoroutine (WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));

		BannerAndInterstital.Instance.ShowBanner ();
	}

	/// <summary>
	/// The variant and music come back at once, but play and the timer only restart in
	/// WaitForPauseMenuToClose, once neither pause menu is active.
	/// </summary>
	public void ResumeGame ()
	{
		menuManager.ShowMenu(menus.gamePlayMenu);
		StartCoroutine (WaitForPauseMenuToClose());

		if (GeneralSettings.currentLevel == 5) {
			switch (GeneralSettings.gameNumberInLevel[5])
			{
			case 1:
			{
				if (!games.game1.activeSelf){
					games.game1.SetActive(true);
				}
				break;
			}
			case 2:
			{
				if (!games.game2.activeSelf){
					games.game2.SetActive(true);
				}
				break;
			}
			case 3:
			{
				if (!games.game3.activeSelf){
					games.game3.SetActive(true);
				}
				break;
			}
			case 4:
			{
				if (!games.game4.activeSelf){
					games.game4.SetActive(true);
				}
				break;
			}
			case 5:
			{
				if (!games.game5.activeSelf){
					games.game5.SetActive(true);
				}
				break;
			}
			case 6:
			{
				if (!games.game6.activeSelf){
					games.game6.SetActive(true);
				}
				break;
			}
			default:
				//do nothing
				break;
			}
		}
		else if (GeneralSettings.currentLevel == 6) {
			switch (GeneralSettings.gameNumberInLevel[6])
			{
			case 1:
			{
				if (!games.gameTA.activeSelf){
					games.gameTA.SetActive(true);
				}
				break;
			}
			default:
				//nothing
				break;
			}
		}
		else {
			//nothing
		}

		SoundManager.Instance.BackgroundMenuMusicStop ();
		SoundManager.Instance.BackgroundMusicPlay ();
		SoundManager.Instance.SoundClickPlay ();

		BannerAndInterstital.Instance.HideBanner ();
	}

	/// <summary>
	/// Polls once per frame and continues only when both the pause menu and the penalty menu are
	/// inactive, so a resume is held back until they are hidden.
	/// </summary>
	IEnumerator WaitForPauseMenuToClose() {

		do {
			yield return null;
		}
		while (menus.pauseMenu.activeSelf ||
		       menus.penaltyPauseMenu.activeSelf);
		Variables.startGame = true;
		Variables.pauseOn = false;

		if (GeneralSettings.currentLevel == 5) {
			StartCoroutine (Playtimer ());
		}
		else if (GeneralSettings.currentLevel == 6) {
			StartCoroutine (CountdownTimer ());
		}
	}

	/// <summary>
	/// Only the first slot, in order 1 to 4, whose text equals value is refilled; if no slot
	/// matches, nothing changes.
	/// </summary>
	public void ChangeObjectInList (string key, string value)
	{
		if (items.item1text.text.Equals(value)){
			SetAndRemoveText(items.item1text, items.item1AnimHolder);
		}
		else if (items.item2text.text.Equals(value)){
			SetAndRemoveText(items.item2text, items.item2AnimHolder);
		}
		else if (items.item3text.text.Equals(value)){
			SetAndRemoveText(items.item3text, items.item3AnimHolder);
		}
		else if (items.item4text.text.Equals(value)){
			SetAndRemoveText(items.item4text, items.item4AnimHolder);
		}
	}

	/// <summary>
	/// The slot text is read from the first dictionary entry before EnableCollider removes that
	/// same entry, so the text shown and the collider enabled refer to one object. With an empty
	/// dictionary the slot is cleared and no collider changes.
	/// </summary>
	void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
	{
		if (hiddenObjectsDictionary.Count > 0) {
			itemText.text = hiddenObjectsDictionary.First().Value;
			itemAnimationHolder.animation.Play ("ItemsAnimation");
		} 
		else {
			itemText.text = string.Empty;
			itemAnimationHolder.animation.Play ("ItemsDisapearAnimation");
		}
		EnableCollider();
	}

	public void EnableCollider ()
	{
		if (hiddenObjectsDictionary.Count > 0) {
			// The 42 names map one to one onto Object_1 to Object_42. GameObject.Find returns only
			// active objects, so the named object must be active. An unknown name enables nothing,
			// but its entry is still removed below.
			switch (hiddenObjectsDictionary.First().Key) {
			case "Balloon":
				GameObject.Find ("Object_1").collider2D.enabled = true;
				break;
			case "Ribbon":
				GameObject.Find ("Object_2").collider2D.enabled = true;
				break;
			case "Wreath":
				GameObject.Find ("Object_3").collider2D.enabled = true;
				break;
			case "Pine Cones":
				GameObject.Find ("Object_4").collider2D.enabled = true;
				break;
			case "Crown":
				GameObject.Find ("Object_5").collider2D.enabled = true;
				break;
			case "Harp":
				GameObject.Find ("Object_6").collider2D.enabled = true;
				break;
			case "Guitar":
				GameObject.Find ("Object_7").collider2D.enabled = true;
				break;
			case "Mushrooms":
				GameObject.Find ("Object_8").collider2D.enabled = true;
				break;
			case "Chess Set":
				GameObject.Find ("Object_9").collider2D.enabled = true;
				break;
			case "Ship":
				GameObject.Find ("Object_10").collider2D.enabled = true;
				break;
			case "Peaches":
				GameObject.Find ("Object_11").collider2D.enabled = true;
				break;
			case "Vase":
				GameObject.Find ("Object_12").collider2D.enabled = true;
				break;
			case "Dragon":
				GameObject.Find ("Object_13").collider2D.enabled = true;
				break;
			case "Strawberries":
				GameObject.Find ("Object_14").collider2D.enabled = true;
				break;
			case "Binoculars":
				GameObject.Find ("Object_15").collider2D.enabled = true;
				break;
			case "Glove":
				GameObject.Find ("Object_16").collider2D.enabled = true;
				break;
			case "Tulip":
				GameObject.Find ("Object_17").collider2D.enabled = true;
				break;
			case "Can":
				GameObject.Find ("Object_18").collider2D.enabled = true;
				break;
			case "Sandwich":
				GameObject.Find ("Object_19").collider2D.enabled = true;
				break;
			case "Trophy":
				GameObject.Find ("Object_20").collider2D.enabled = true;
				break;
			case "Hat":
				GameObject.Find ("Object_21").collider2D.enabled = true;
				break;
			case "Pears":
				GameObject.Find ("Object_22").collider2D.enabled = true;
				break;
			case "Frog":
				GameObject.Find ("Object_23").collider2D.enabled = true;
				break;
			case "Broom":
				GameObject.Find ("Object_24").collider2D.enabled = true;
				break;
			case "Yellow Roses":
				GameObject.Find ("Object_25").collider2D.enabled = true;
				break;
			case "Ice Cream":
				GameObject.Find ("Object_26").collider2D.enabled = true;
				break;
			case "Tricycle":
				GameObject.Find ("Object_27").collider2D.enabled = true;
				break;
			case "Microscope":
				GameObject.Find ("Object_28").collider2D.enabled = true;
				break;
			case "Perfume":
				GameObject.Find ("Object_29").collider2D.enabled = true;
				break;
			case "Red Roses":
				GameObject.Find ("Object_30").collider2D.enabled = true;
				break;
			case "Horn":
				GameObject.Find ("Object_31").collider2D.enabled = true;
				break;
			case "Ladybug":
				GameObject.Find ("Object_32").collider2D.enabled = true;
				break;
			case "Desk Globe":
				GameObject.Find ("Object_33").collider2D.enabled = true;
				break;
			case "Parrot":
				GameObject.Find ("Object_34").collider2D.enabled = true;
				break;
			case "Bucket":
				GameObject.Find ("Object_35").collider2D.enabled = true;
				break;
			case "Orange":
				GameObject.Find ("Object_36").collider2D.enabled = true;
				break;
			case "Nest":
				GameObject.Find ("Object_37").collider2D.enabled = true;
				break;
			case "Cabbage":
				GameObject.Find ("Object_38").collider2D.enabled = true;
				break;
			case "Fan":
				GameObject.Find ("Object_39").collider2D.enabled = true;
				break;
			case "Clock":
				GameObject.Find ("Object_40").collider2D.enabled = true;
				break;
			case "Grapes":
				GameObject.Find ("Object_41").collider2D.enabled = true;
				break;
			case "Accordion":
				GameObject.Find ("Object_42").collider2D.enabled = true;
				break;
			default:
				break;
			}
			// Removing the entry after it is used makes the next call move on to the following
			// object.
			hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
		} 
	}

	/// <summary>
	/// The multiplier comes from the first combo flag set, checked from 2x upward, else 1. With
	/// combo3x on and 10 points, the sum grows by 30. The total is mirrored into
	/// GeneralSettings.pointsSum.
	/// </summary>
	public void AddScore (int pointsPerObject)
	{
		if (combos.combo2x) {
			pointsSum += 2 * pointsPerObject;
		}
		else if (combos.combo3x) {
			pointsSum += 3 * pointsPerObject;
		}
		else if (combos.combo4x) {
			pointsSum += 4 * pointsPerObject;
		}
		else if (combos.combo5x) {
			pointsSum += 5 * pointsPerObject;
		}
		else if (combos.combo6x) {
			pointsSum += 6 * pointsPerObject;
		}
		else {
			pointsSum += 1 * pointsPerObject;
		}
		GeneralSettings.pointsSum = pointsSum;
	}

	/// <summary>
	/// An empty bar starts 2x with a full bar. A find while the bar is partly drained refills it
	/// and raises the tier one step, so 2x at 0.4 becomes 3x at 1, and 6x stays 6x. A find while
	/// the bar is still exactly full leaves the tier unchanged.
	/// </summary>
	public void FillCombo ()
	{
		if (numberOfHiddenObjects > 0) {
			if (combos.comboFull.fillAmount == 0f){
				combos.comboFull.fillAmount = 1;
				combos.combo2x = true;
			} else if (combos.comboFull.fillAmount < 1f && combos.combo2x){
				combos.comboFull.fillAmount = 1;
				combos.combo2x = false;
				combos.combo3x = true;
			} else if (combos.comboFull.fillAmount < 1f && combos.combo3x){
				combos.comboFull.fillAmount = 1;
				combos.combo2x = combos.combo3x = false;
				combos.combo4x = true;
			} else if (combos.comboFull.fillAmount < 1f && combos.combo4x){
				combos.comboFull.fillAmount = 1;
				combos.combo2x = combos.combo3x = combos.combo4x = false;
				combos.combo5x = true;
			} else if (combos.comboFull.fillAmount < 1f && combos.combo5x){
				combos.comboFull.fillAmount = 1;
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
				combos.combo6x = true;
			} else if (combos.comboFull.fillAmount < 1f && combos.combo6x){
				combos.comboFull.fillAmount = 1;
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
				combos.combo6x = true;
			}
		} 

		// The sound and the inactivity reset happen on every call, even when the combo is not
		// advanced.
		SoundManager.Instance.SoundCorrectPlay ();
		
		hints.hintInactivityTime = 10f;
	}

	/// <summary>
	/// The drain is scaled by Time.deltaTime, so at one call per frame a full bar empties in 3
	/// seconds. Each branch clears the lower flags, so at most one tier stays set, and an empty bar
	/// clears every flag, which lets FillCombo restart at 2x.
	/// </summary>
	public void ComboByTime ()
	{
			if (combos.combo2x) {
				combos.comboFull.fillAmount -= (1f/3f) * Time.deltaTime;
				if (combos.comboFull.fillAmount <= 0) {
					combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
				}
			} else if (combos.combo3x) {
				combos.combo2x = false;
				combos.comboFull.fillAmount -= (1f/3f) * Time.deltaTime;
				if (combos.comboFull.fillAmount <= 0) {
					combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
				}
			} else if (combos.combo4x) {
				combos.combo2x = combos.combo3x = false;
				combos.comboFull.fillAmount -= (1f/3f) * Time.deltaTime;
				if (combos.comboFull.fillAmount <= 0){
					combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
				}
			} else if (combos.combo5x) {
				combos.combo2x = combos.combo3x = combos.combo4x = false;
				combos.comboFull.fillAmount -= (1f/3f) * Time.deltaTime;
				if (combos.comboFull.fillAmount <=0){
					combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
				}
			} else if (combos.combo6x) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
				combos.comboFull.fillAmount -= (1f/3f) * Time.deltaTime;
				if (combos.comboFull.fillAmount <=0){
					combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
				}
			} 
			else {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
			}
	}
	
	public void WrongAnswer ()
	{
		isWrongAnswer = true;
		// Each miss restarts the 2-second window, so only misses that come within 2 seconds of
		// each other add up toward the penalty.
		timerForWrongAnswers = 2f;
		if (timerForWrongAnswers >= 0) {
			numberOfWrongAnswers++;
		}
		// The marker is placed at the pointer's world position with z fixed at 20.
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		Vector3 origin = ray.origin;

		GameObject wrongAnsweredItem = WrongAnswerObjectPooler.instance.GetPooledObject();
		// With no pooled marker free, the miss is still counted, but the sound, combo reset and
		// hint reset below are skipped.
		if (wrongAnsweredItem == null){
			return;
		}
		wrongAnsweredItem.transform.position = new Vector3(origin.x, origin.y, 20f);
		wrongAnsweredItem.transform.rotation = transform.rotation;

		wrongAnsweredItem.SetActive(true);

		SoundManager.Instance.SoundWrongPlay ();
		ResetCombo ();
		DisableHint ();
	}

	public void ResetWrongAnswers ()
	{
		if (numberOfWrongAnswers > 0) {
			numberOfWrongAnswers = 0;
			timerForWrongAnswers = 0;
			isWrongAnswer = false;

			// FindGameObjectsWithTag returns only active objects, so only markers still shown are
			// hidden.
			GameObject[] wrongArray = GameObject.FindGameObjectsWithTag ("WrongAnswer");
			if (wrongArray != null) {
				foreach (GameObject wrongObj in wrongArray) {
					wrongObj.SetActive (false);
				}
			} else {
				Debug.LogWarning ("wrongArray is null: " + wrongArray);
			}
		} 
	}

	/// <summary>
	/// Counters are cleared before PauseGame, so the next frame does not trigger a second penalty.
	/// </summary>
	public void PauseGameOnFiveWrongAnswers ()
	{
		if (numberOfWrongAnswers >= 5) {
			numberOfWrongAnswers = 0;
			timerForWrongAnswers = 0;
			isWrongAnswer = false;

			PauseGame();
			// PauseGame showed the normal pause menu; it is hidden so that only the penalty menu
			// remains, and the penalty menu's script is restarted through SendMessage.
			if (menus.pauseMenu.activeSelf) {
				menus.pauseMenu.SetActive (false);
			}
		

			menuManager.ShowMenu(menus.penaltyPauseMenu);
			scripts.penaltyPauseMenuScript.SendMessage ("Start");
		} 
	}

	public void ResetCombo ()
	{
		combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		combos.comboFull.fillAmount = 0f;
	}

	/// <summary>
	/// With no hint shown and enough coins, the price is deducted, saved to PlayerPrefs and a hint
	/// is placed; with too few coins play pauses for the coin-video menu. The combo is reset on
	/// every press, even while a hint is already shown. Example: 25 coins with a price of 10 leaves
	/// 15.
	/// </summary>
	public void Hint ()
	{
		if (!hints.hintOn) {
			if (GeneralSettings.coins >= GeneralSettings.coinsForHint) {
				GeneralSettings.coins -= GeneralSettings.coinsForHint;
				PlayerPrefs.SetInt ("coins", GeneralSettings.coins);
				PlayerPrefs.Save();			
			
				// Plays the lost-coins state from its start, so quick presses restart the
				// animation.
				hints.lostCoinsAnimator.Play (hints.lostCoinsState, -1, 0f);
				CheckCoinsForHint ();
				HintTheObject ();
			}
			else {
				Debug.LogWarning ("coins<: ");
				BuyCoins ();
			}
		}
		ResetCombo();
		SoundManager.Instance.SoundClickPlay ();
	}

	/// <summary>
	/// Scans the children of "HiddenObjects" in order and marks the first one whose collider is
	/// enabled. Coins are already deducted by Hint before this search, whether or not a marker is
	/// placed.
	/// </summary>
	void HintTheObject ()
	{
		var HiddenObjHolder = GameObject.Find ("HiddenObjects");
		int nrObj = HiddenObjHolder.transform.childCount;
		for (int i=0; i<nrObj; i++) {
			if (HiddenObjHolder.transform.GetChild(i).collider2D.enabled == true) {
				GameObject hintClone = HintObjectPooler.instance.GetPooledObject() ;
				if (hintClone == null) {
					return;
				}
				// hintOn is set only once a pooled marker is obtained, so with an empty pool the
				// hint timers do not start.
				hints.hintOn = true;
				hintClone.transform.position = new Vector3 (HiddenObjHolder.transform.GetChild (i).transform.position.x, HiddenObjHolder.transform.GetChild (i).transform.position.y, 20f);
				hintClone.transform.rotation = HiddenObjHolder.transform.GetChild (i).transform.rotation;
				hintClone.SetActive(true);
				if (hintClone.activeInHierarchy) {
					DisableBtnHint();
				}
				break;
			}
		}
	}

	/// <summary>
	/// Used by wrong answers, pauses and coin purchases to drop any shown hint at once. The button
	/// is enabled whatever the coin count.
	/// </summary>
	public void DisableHint ()
	{
		hints.hintOn = false;
		
		// After this reset, the next hint hides after 1.5 seconds.
		hints.hintDisableTime = 1.5f;
		hints.hintInactivityTime = 10f;
		
		GameObject[] hintArray = GameObject.FindGameObjectsWithTag ("Hint");
		foreach (GameObject hintObj in hintArray) {
			hintObj.SetActive(false);
		}
		hints.hintInactivityTime = 10f;

		EnableBtnHint();
	}

	void CheckCoinsForHint ()
	{
		if (GeneralSettings.coins >= GeneralSettings.coinsForHint) {
			EnableBtnHint ();
		} 
		else {
			//nothing
		}
	}
	
	void EnableBtnHint ()
	{
		hints.btnHint.interactable = true;
	}

	void DisableBtnHint()
	{
		hints.btnHint.interactable = false;
	}

	/// <summary>
	/// Pauses like PauseGame, but hides the scene at once instead of waiting for an animation.
	/// The timer loop is stopped at once.
	/// </summary>
	void BuyCoins()
	{
		try {
			menuManager.ShowMenu(menus.videoForCoinsMenu);
			
			Variables.startGame = false;
			Variables.pauseOn = true;
			StopAllCoroutines ();
			
			if (GeneralSettings.currentLevel == 5) {
				switch (GeneralSettings.gameNumberInLevel[5])
				{
				case 1:
				{
					if (games.game1.activeSelf){
						games.game1.SetActive(false);
					}
					break;
				}
				case 2:
				{
					if (games.game2.activeSelf){
						games.game2.SetActive(false);
					}
					break;
				}
				case 3:
				{
					if (games.game3.activeSelf){
						games.game3.SetActive(false);
					}
					break;
				}
				case 4:
				{
					if (games.game4.activeSelf){
						games.game4.SetActive(false);
					}
					break;
				}
				case 5:
				{
					if (games.game5.activeSelf){
						games.game5.SetActive(false);
					}
					break;
				}
				case 6:
				{
					if (games.game6.activeSelf){
						games.game6.SetActive(false);
					}
					break;
				}
				default:
					//do nothing
					break;
				}
			}
			else if (GeneralSettings.currentLevel == 6) {
				switch (GeneralSettings.gameNumberInLevel[6])
				{
				case 1:
				{
					if (games.gameTA.activeSelf){
						games.gameTA.SetActive(false);
					}
					break;
				}
				default:
					//do nothing
					break;
				}
			}
			else {
				//nothing
			}
			ResetCombo ();
			DisableHint ();
			
			SoundManager.Instance.BackgroundMusicStop ();
			SoundManager.Instance.BackgroundMenuMusicPlay ();
			SoundManager.Instance.SoundClickPlay ();
		}
		catch (UnityException ex) {
			Debug.LogError ("ex.Message: "+ex.Message);
		}
	}

	/// <summary>
	/// Play resumes in the same call as the ad request, setting the flags, showing the variant,
	/// restarting the timer and returning to the gameplay menu.
	/// </summary>
	public void VideoForCoinsYes()
	{
		BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();

		Variables.startGame = true;
		Variables.pauseOn = false;

		if (GeneralSettings.currentLevel == 5) {
			switch (GeneralSettings.gameNumberInLevel[5])
			{
			case 1:
			{
				if (!games.game1.activeSelf){
					games.game1.SetActive(true);
				}
				break;
			}
			case 2:
			{
				if (!games.game2.activeSelf){
					games.game2.SetActive(true);
				}
				break;
			}
			case 3:
			{
				if (!games.game3.activeSelf){
					games.game3.SetActive(true);
				}
				break;
			}
			case 4:
			{
				if (!games.game4.activeSelf){
					games.game4.SetActive(true);
				}
				break;
			}
			case 5:
			{
				if (!games.game5.activeSelf){
					games.game5.SetActive(true);
				}
				break;
			}
			case 6:
			{
				if (!games.game6.activeSelf){
					games.game6.SetActive(true);
				}
				break;
			}
			default:	
				//do nothing
				break;
			}

			// The timer that BuyCoins stopped is started again here.
			StartCoroutine (Playtimer ());
		}
		else if (GeneralSettings.currentLevel == 6) {
			switch (GeneralSettings.gameNumberInLevel[6])
			{
			case 1:
			{
				if (!games.gameTA.activeSelf){
					games.gameTA.SetActive(true);
				}
				break;
			}
			default:
				//do nothing
				break;
			}

			StartCoroutine (CountdownTimer ());
		}
		
		SoundManager.Instance.BackgroundMenuMusicStop ();
		SoundManager.Instance.BackgroundMusicPlay ();
		SoundManager.Instance.SoundClickPlay ();
		SoundManager.Instance.SoundClickPlay ();
		menuManager.ShowMenu(menus.gamePlayMenu);
	}

	/// <summary>
	/// Resumes exactly like VideoForCoinsYes, minus the ad request.
	/// </summary>
	public void VideoForCoinsNo()
	{
		Variables.startGame = true;
		Variables.pauseOn = false;
		
		if (GeneralSettings.currentLevel == 5) {
			switch (GeneralSettings.gameNumberInLevel[5])
			{
			case 1:
			{
				if (!games.game1.activeSelf){
					games.game1.SetActive(true);
				}
				break;
			}
			case 2:
			{
				if (!games.game2.activeSelf){
					games.game2.SetActive(true);
				}
				break;
			}
			case 3:
			{
				if (!games.game3.activeSelf){
					games.game3.SetActive(true);
				}
				break;
			}
			case 4:
			{
				if (!games.game4.activeSelf){
					games.game4.SetActive(true);
				}
				break;
			}
			case 5:
			{
				if (!games.game5.activeSelf){
					games.game5.SetActive(true);
				}
				break;
			}
			case 6:
			{
				if (!games.game6.activeSelf){
					games.game6.SetActive(true);
				}
				break;
			}
			default:	
				//do nothing
				break;
			}

			StartCoroutine (Playtimer ());
		}
		else if (GeneralSettings.currentLevel == 6) {
			switch (GeneralSettings.gameNumberInLevel[6])
			{
			case 1:
			{
				if (!games.gameTA.activeSelf){
					games.gameTA.SetActive(true);
				}
				break;
			}
			default:
				//do nothing
				break;
			}

			StartCoroutine (CountdownTimer ());
		}
		
		SoundManager.Instance.BackgroundMenuMusicStop ();
		SoundManager.Instance.BackgroundMusicPlay ();
		SoundManager.Instance.SoundClickPlay ();
		SoundManager.Instance.SoundClickPlay ();
		menuManager.ShowMenu(menus.gamePlayMenu);
	}

	/// <summary>
	/// A 2D raycast with zero direction tests only the point under the screen position. It returns
	/// the name of the object hit, or an empty string when no collider is there; disabled colliders
	/// are not hit.
	/// </summary>
	public string RaycastFunct2D (Vector3 v)
	{
		Vector2 loc = Camera.main.ScreenToWorldPoint (v);
		RaycastHit2D hit2d = Physics2D.Raycast (loc, Vector2.zero);
		if (hit2d.collider != null) {
			return hit2d.transform.name;
		}
		return string.Empty;
	}
}
