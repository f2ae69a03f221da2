/*
 * Holds references to the begin and quit button transforms and has no behaviour.
 */
using UnityEngine;

public class QuitButtonRemover : MonoBehaviour {
    public RectTransform beginButton;

    public RectTransform quitButton;
}
