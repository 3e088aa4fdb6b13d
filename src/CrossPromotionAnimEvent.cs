/*
 * Animation-event hooks that each restart one animator from time 0 at a fixed base-layer state:
 * the loading animator's hide state, the logo's eye-right state and the cross-promotion panel's
 * closed state. Start caches the three hashes, so events should not fire before Start has run.
 */
using UnityEngine;

public class CrossPromotionAnimEvent : MonoBehaviour
{
    public Animator logoAnimator;
    public Animator crossPromoAnimator;
    public Animator loadingAnimator;

    private int eyeGoRightStateHash;
    private int closeStateHash;
    private int showStartBtnStateHash;
    private int hideLoadingStateHash;

    public MenuManager menuManager;
    public GameObject loading;

    // Use this for initialization
    void Start()
    {
        eyeGoRightStateHash = Animator.StringToHash("Base Layer.EyeGoRightAnimation");
        closeStateHash = Animator.StringToHash("Base Layer.MainMenuClosed");
        hideLoadingStateHash = Animator.StringToHash("Base Layer.HideLoadingAnimation");
    }

    public void DisableLoading()
    {
        loadingAnimator.Play(hideLoadingStateHash, -1, 0f);
    }

    public void PlayEyeGoRightAnim()
    {
        logoAnimator.Play(eyeGoRightStateHash, -1, 0f);
    }

    public void CloseCrossMenu()
    {
        crossPromoAnimator.Play(closeStateHash, -1, 0f);
    }
}
