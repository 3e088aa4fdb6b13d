/*
 * Fills and shows the results screen one card at a time: each method, run from an animation event,
 * writes a value from GeneralSettings and then activates one card. currentWorld selects whether
 * the points and stars come from the world-0 fields or the world2 ones. The coins card shows the
 * current coin total.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The results screen: its cards are shown one by one by the animation events.
/// </summary>
public class HighScoreMenu : MonoBehaviour
{
	public GameObject pointsWonCard;
	public Text pointsWonText;
	public GameObject starsInfoCard;
	public GameObject[] stars;
	public GameObject nextStarInfoCard;
	public GameObject coinsRewardCard;
	public Text coinsText;
	public GameObject btnContinue;

	public void ShowPointsWonCard()
	{
		// With a currentWorld other than 0 or 1, the text is left unchanged, but the card is still
		// shown.
		if(GeneralSettings.currentWorld == 0)
			pointsWonText.text = GeneralSettings.pointsSum.ToString();
		else if(GeneralSettings.currentWorld == 1)
			pointsWonText.text = GeneralSettings.world2PointsSum.ToString();

		pointsWonCard.SetActive(true);
	}

	public void ShowStarsInfoCard()
	{
		starsInfoCard.SetActive(true);
	}

	public void FillStarsInStarsInfoCard()
	{
		// For example, with 3 stars won and 5 star objects, the first three are shown and the last
		// two hidden.
		int starsWon = GeneralSettings.currentWorld == 0
			? GeneralSettings.starsWonInLevel[GeneralSettings.currentLevel]
			: GeneralSettings.world2StarsWonInLevel[GeneralSettings.world2CurrentLevel];

		for(int i = 0; i < stars.Length; i++)
			stars[i].SetActive(i < starsWon);
	}

	public void ShowNextStarInfo()
	{
		nextStarInfoCard.SetActive(true);
	}

	public void ShowCoinsRewardCard()
	{
		coinsText.text = GeneralSettings.coins.ToString();
		coinsRewardCard.SetActive(true);
	}
}
