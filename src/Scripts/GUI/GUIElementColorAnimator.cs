/*
 * Pulses the color of one image, or of all images under this object, around the colors they had on
 * enable. OnEnable records the images and their starting colors. Update applies a sine-driven
 * offset every frame. OnDisable writes the starting colors back and drops the arrays, which stops
 * Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIElementColorAnimator : MonoBehaviour {
    Image[] images;
    Color[] defaultColors;
    /// <summary>
    /// Size of the swing per channel. A zero alpha by default means transparency does not pulse.
    /// </summary>
    public Color animationColor = new Color(0.3f, 0.3f, 0.3f, 0.0f);
    Color colorBuffer = new Color();
    /// <summary>
    /// Multiplies time inside the sine; at 8 one full pulse takes about 0.79 seconds.
    /// </summary>
    public float speed = 8.0f;
    public bool animateInChildren = true;

    public void OnEnable() {
        if (animateInChildren) {
            images = GetComponentsInChildren<Image>();
        } else {
            images = new Image[1];
            images[0] = GetComponent<Image>();
        }
        defaultColors = new Color[images.Length];
        for (int i = 0; i < images.Length; i++) {
            defaultColors[i] = images[i].color;
        }
        
    }
    public void Update() {
        if (images != null) {
            float sine = Mathf.Sin(Time.time * speed);
            for (int i = 0; i < images.Length; i++) {
                // Each channel equals default − amount + sine × amount, which ranges from default
                // − 2·amount up to default. With red 1.0 and amount 0.3, it runs from 0.4 to 1.0
                // and sits at 0.7 when the sine is 0.
                colorBuffer.r = defaultColors[i].r - animationColor.r + sine * animationColor.r;
                colorBuffer.g = defaultColors[i].g - animationColor.g + sine * animationColor.g;
                colorBuffer.b = defaultColors[i].b - animationColor.b + sine * animationColor.b;
                colorBuffer.a = defaultColors[i].a - animationColor.a + sine * animationColor.a;
                images[i].color = colorBuffer;
            }
        }
    }

    public void OnDisable() {
        if (images != null) {
            for (int i = 0; i < images.Length; i++) {
                images[i].color = defaultColors[i];
            }
            images = null;
            defaultColors = null;
        }
    }

}
