/*
 * Shows or hides the direction and non-direction panels independently, following the passed flag.
 */
using UnityEngine;

public class ToggleControll : MonoBehaviour {
    public GameObject dirPanel;
    public GameObject nonDirPanel;

    public void SetDirectionMode(bool active) {
        dirPanel.SetActive(active);
    }

    public void SetNonDirectionMode(bool active) {
        nonDirPanel.SetActive(active);
    }
}
