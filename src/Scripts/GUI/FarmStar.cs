/*
 * Colors a star image by the Active flag. The setter repaints only when the value actually
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FarmStar : MonoBehaviour
{
    public Image starImage;
    public Color activeColor;
    public Color normalColor;

    bool _active;
    public bool Active
    {
        get { return _active; }
        set
        {
            if (_active != value)
            {
                _active = value;
                if (_active)
                    starImage.color = activeColor;
                else
                    starImage.color = normalColor;
            }
        }
    }


}
