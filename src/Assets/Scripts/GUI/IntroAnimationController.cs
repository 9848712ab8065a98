/*
 * Forwards a call to AnimationEnd to the inspector-assigned OnAnimationEnd event, and skips the
 * invoke when that event is null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class IntroAnimationController : MonoBehaviour
{
    public UnityEvent OnAnimationEnd;

    public void AnimationEnd()
    {
        if (OnAnimationEnd != null)
        {
            OnAnimationEnd.Invoke();
        }
    }
}
