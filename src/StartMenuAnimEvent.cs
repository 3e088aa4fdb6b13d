/*
 * Animation-event hook that plays the ready-go countdown sound through SoundManager.
 */
using UnityEngine;

public class StartMenuAnimEvent : MonoBehaviour
{
    public void StartAnimationSound()
    {
        SoundManager.Instance.SoundReadyGoCountdown();
    }
}
