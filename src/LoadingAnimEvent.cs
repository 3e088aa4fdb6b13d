/*
 * Animation-event hooks for the loading screen: one restarts the loading animator at the
 * show-start-button state, whose hash Start caches; the other plays that step's sound.
 */
using UnityEngine;

public class LoadingAnimEvent : MonoBehaviour
{
    public Animator loadingAnimator;

    private int showStartBtnStateHash;

    // Use this for initialization
    void Start()
    {
        showStartBtnStateHash = Animator.StringToHash("Base Layer.ShowStartBtnAnimation");
    }

    public void ShowStartButton()
    {
        loadingAnimator.Play(showStartBtnStateHash, -1, 0f);
    }

    public void ShowStartButtonSound()
    {
        SoundManager.Instance.SoundShowStartButton();
    }
   
}
