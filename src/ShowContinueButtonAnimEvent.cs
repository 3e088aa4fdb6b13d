/*
 * Animation-event hooks for the finish menu: one activates HighScoreMenu's continue button object,
 * the other plays the next-star sound, stopping it first when it is already playing.
 */
using UnityEngine;

public class ShowContinueButtonAnimEvent : MonoBehaviour
{
    public HighScoreMenu highScoreScript;

    public void ShowContinueButton()
    {
        highScoreScript.btnContinue.SetActive(true);
    }

    public void ShowFinishMenuCardSound()
    {
        if (SoundManager.Instance.soundFinishMenuNextStar.isPlaying)
        {
            SoundManager.Instance.soundFinishMenuNextStar.Stop();
            SoundManager.Instance.SoundFinishMenuNextStar();
        }
        else
        {
            SoundManager.Instance.SoundFinishMenuNextStar();
        }
    }
    
}
