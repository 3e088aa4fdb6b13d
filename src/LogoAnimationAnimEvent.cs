/*
 * Animation-event hooks for the logo: logo and blink sounds, a random choice between eye loop
 * animations, and a restart at the closed state. Awake caches the parameter and state hashes.
 */
using UnityEngine;

public class LogoAnimationAnimEvent : MonoBehaviour
{
    private int randomRange;
    private int randomRangeInt;
    private int closeStateHash;

    public Animator animator;


    void Awake()
    {
        randomRangeInt = Animator.StringToHash("randomRange");
        closeStateHash = Animator.StringToHash("Base Layer.MainMenuClosed");
    }

    public void PlayLogoSound()
    {
        SoundManager.Instance.SoundLogoPlay();
    }


    public void PlayRandomEyeLoopAnimations()
    {
        // Integer Random.Range excludes its upper bound, so the value is 1 or 2, and either one is
        // written to the randomRange animator parameter.
        randomRange = Random.Range(1, 3);

        if (randomRange == 1)
        {
            animator.SetInteger(randomRangeInt, randomRange);
        }
        else if(randomRange == 2)
        {
            animator.SetInteger(randomRangeInt, randomRange);
        }

    }


    public void CloseLogoMenu()
    {
        animator.Play(closeStateHash, -1, 0f);
    }


    public void PlayCrossPromoAnimation()
    {
    
    }

    public void EyeBlinkSound()
    {
        SoundManager.Instance.SoundEyeBlink();
    }
}
