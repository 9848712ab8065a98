/*
 * Holds one UI Text reference and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextMessageUI : MonoBehaviour {
    public Text text;
}
