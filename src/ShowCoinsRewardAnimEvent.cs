/*
 * Animation-event hooks for the finish menu: one has HighScoreMenu show the coins-reward card, the
 * other plays the points-won sound, stopping it first if it is already playing.
 */
using UnityEngine;

public class ShowCoinsRewardAnimEvent : MonoBehaviour
{

    public HighScoreMenu highScoreScript;

    public void PlayCoinsReward()
    {
        highScoreScript.ShowCoinsRewardCard();
    }

    public void ShowFinishMenuCardSound()
    {
        if (SoundManager.Instance.soundFinishMenuPointsWon.isPlaying)
        {
            SoundManager.Instance.soundFinishMenuPointsWon.Stop();
            SoundManager.Instance.SoundFinishMenuPointsWon();
        }
        else
        {
            SoundManager.Instance.SoundFinishMenuPointsWon();
        }
    }
}
