/*
 * Animation-event hooks for the finish menu: one has HighScoreMenu show the stars-info card, the
 * other plays the coins-reward sound, stopping it first when it is already playing.
 */
using UnityEngine;

public class ShowStarsInfoAnimEvent : MonoBehaviour
{
    public HighScoreMenu highScoreScript;

    public void PlayStarsInfo()
    {
        highScoreScript.ShowStarsInfoCard();
    }

    public void ShowFinishMenuCardSound()
    {
        if (SoundManager.Instance.soundFinishMenuCoinsReward.isPlaying)
        {
            SoundManager.Instance.soundFinishMenuCoinsReward.Stop();
            SoundManager.Instance.SoundFinishMenuCoinsReward();
        }
        else
        {
            SoundManager.Instance.SoundFinishMenuCoinsReward();
        }
    }
}
