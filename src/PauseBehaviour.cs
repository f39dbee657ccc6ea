/*
 * Keeps a paused flag for subclasses; OnPauseGame sets it and OnResumeGame clears it.
 */
using UnityEngine;

public class PauseBehaviour : MonoBehaviour
{
    protected bool paused;
    private void OnPauseGame() {
        this.paused = true;
    }

    private void OnResumeGame() {
        this.paused = false;
    }


}
