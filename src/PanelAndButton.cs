/*
 * Pairs a parent panel with the button-group prefab that is cloned into it.
 */
using UnityEngine;

[System.Serializable]
public struct PanelAndButton {
    public GameObject Panel;
    public GameObject ButtonGroup;
}
