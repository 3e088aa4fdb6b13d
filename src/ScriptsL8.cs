/*
 * Serializable groups of scene references and runtime flags, each shown as a foldout section when
 * used as a field of a component: script references, four item slots, combo flags, game objects,
 * menus, hint controls and the bingo display. The types only hold data and define no behaviour.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ScriptsL8
{
    public HighScoreMenu highScoreScript;
    public PenaltyPauseMenu penaltyPauseMenuScript;
}

/// <summary>
/// Each of the four slots pairs an Image, a Text and an animation holder object by its number.
/// </summary>
[Serializable]
public class ItemsL8
{
    public Image item1;
    public Image item2;
    public Image item3;
    public Image item4;
    public Text item1text;
    public Text item2text;
    public Text item3text;
    public Text item4text;
    public GameObject item1AnimHolder;
    public GameObject item2AnimHolder;
    public GameObject item3AnimHolder;
    public GameObject item4AnimHolder;
}

[Serializable]
public class CombosL8
{
    public Image comboFull;
    /// <summary>
    /// [HideInInspector] keeps these fields serialized but out of the Inspector, leaving code to
    /// set them; the same holds for the hidden hint and bingo fields.
    /// </summary>
    [HideInInspector]
    public bool combo2x;
    [HideInInspector]
    public bool combo3x;
    [HideInInspector]
    public bool combo4x;
    [HideInInspector]
    public bool combo5x;
    [HideInInspector]
    public bool combo6x;
}

[Serializable]
public class GamesL8
{
    public GameObject game1;
    public GameObject game2;
    public GameObject game3;
    public GameObject game4;
    public GameObject game5;
    public GameObject game6;
    public GameObject gameTA;
}

[Serializable]
public class MenusL8
{
    public GameObject gamePlayMenu;
    public GameObject highScoreMenu;
    public GameObject pauseMenu;
    public GameObject penaltyPauseMenu;
    public GameObject startMenu;
    public GameObject videoForCoinsMenu;
}

[Serializable]
public class HintL8
{
    public GameObject hint;
    public Button btnHint;
    [HideInInspector]
    public bool hintOn;
    public GameObject buttonHintAnimHolder;
    public float hintInactivityTime;
    public float hintDisableTime;
    [HideInInspector]
    public int lostCoinsState;
    [HideInInspector]
    public int buyCoinsState;
    public Animator lostCoinsAnimator;
    public Animator buyCoinsAnimator;
}

[Serializable]
public class BingoL8
{
    public GameObject bingo;
    public Text bingoMultiplierText;
    public Animator bingoAnimator;
    [HideInInspector]
    public int bingoStateHash;
}
