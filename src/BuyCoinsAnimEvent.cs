/*
 * Animation-event hook that restarts the buy-coins animator at its BuyHintsEmpty base-layer state;
 * Start caches that state's hash before any call.
 */
using UnityEngine;

public class BuyCoinsAnimEvent : MonoBehaviour
{

    public Animator buyCoinsAnimator;

    private int buyCoinsEmptyStateHash;

    void Start()
    {
        buyCoinsEmptyStateHash = Animator.StringToHash("Base Layer.BuyHintsEmpty");
    }

    public void PlayEmptyState()
    {
        buyCoinsAnimator.Play(buyCoinsEmptyStateHash, -1, 0f);
    }
}
