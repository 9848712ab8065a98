/*
 * Plays a fade-and-shrink intro each time the object is enabled. Alpha moves from startAlpha to
 * endAlpha and the x and y scale from startScale to endScale over animationTime seconds; z scale
 * is left untouched. OnEnable caches the components, adding a CanvasGroup if none exists, and
 * applies the start state. Update then advances the clock until Animate snaps to the end values
 * and stops.
 */
using UnityEngine;

public class WindowAnimator : MonoBehaviour
{
    Transform transform;
    CanvasGroup cg;

    float currentTime = 0;
    public float animationTime = 1f;
    public float startAlpha = 0.1f;
    public float endAlpha = 1f;
    public float startScale = 1.12f;
    public float endScale = 1f;

    bool animate = true;
    // Use this for initialization
    public void OnEnable()
    {
        animate = true;
        currentTime = 0;
        if (transform == null)
        {
            transform = GetComponent<Transform>();
        }
        if (cg == null)
        {
            cg = GetComponent<CanvasGroup>();
            if (cg == null)
                cg = gameObject.AddComponent<CanvasGroup>();
        }
        // With a non-positive time the component disables itself, but the start values are still
        // applied below.
        if (animationTime <= 0f)
        {
            Debug.LogError("[WindowAnimator] : animation time has to be bigger than 0! Disabling.");
            this.enabled = false;
        }
        Initiate();
    }

    void Initiate()
    {
        cg.alpha = startAlpha;
        Vector3 vector = transform.localScale;
        vector.x = startScale;
        vector.y = startScale;
        transform.localScale = vector;
    }

    public void Animate()
    {
        if(currentTime >= animationTime)
        {
            cg.alpha = endAlpha;
            Vector3 vector = transform.localScale;
            vector.x = endScale;
            vector.y = endScale;
            transform.localScale = vector;
            animate = false;
            return;
        }
        else
        {
            // t equals currentTime / animationTime. Example: animationTime 1 and currentTime 0.25
            // give t 0.25, so with the defaults alpha is 0.325 and scale is 1.09.
            float t = 1f - ((animationTime - currentTime) / animationTime);
            cg.alpha = Mathf.Lerp(startAlpha, endAlpha, t);
            Vector3 vector = transform.localScale;
            vector.x = Mathf.Lerp(startScale, endScale, t);
            vector.y = Mathf.Lerp(startScale, endScale, t);
            transform.localScale = vector;

        }
    }

    public void Update()
    {
        if (animate)
        {
            currentTime += Time.deltaTime;
            Animate();
        }
    }
}
