/*
 * Animation-event hooks for the finish menu: one has HighScoreMenu fill the stars-info card, the
 * other plays the stars-won sound.
 */
using UnityEngine;

public class FillingTheStarsAnimEvent : MonoBehaviour
{

    public HighScoreMenu highScoreScript;

    public void FillTheStars()
    {
        highScoreScript.FillStarsInStarsInfoCard();
    }

    public void ShowFinishMenuCardSound()
    {
        // A sound that is already playing is stopped before it is started again.
        if (SoundManager.Instance.soundFinishMenuStarsWon.isPlaying)
        {
            SoundManager.Instance.soundFinishMenuStarsWon.Stop();
            SoundManager.Instance.SoundFinishMenuStarsWon();
        }
        else
        {
            SoundManager.Instance.SoundFinishMenuStarsWon();
        }
    }
}
