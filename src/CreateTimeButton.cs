/*
 * Fills each configured panel with one clone of its button group per time slot and numbers the
 * clones from 0 to buttonNum - 1, so each clone edits its own slot.
 */
using UnityEngine;

public class CreateTimeButton : MonoBehaviour {
    [Header("產生按鈕設置")]
    public PanelAndButton[] panelAndButtons;

    [Header("每秒的間隔")]
    public int intervalPerSecond = 2;

    public int buttonNum {
        // With the default interval of 2 this gives 4 * 2 * 2 = 16 slots.
        get { return 4 * 2 * intervalPerSecond; }
    }

    public float delayTime {
        get { return 1f / intervalPerSecond; }
    }

    void Start() {
        CreateButton();
    }

    void Update() {}

    void CreateButton() {
        for (int i = 0; i < panelAndButtons.Length; i++) {
            for (int j = 0; j < buttonNum; j++) {
                TimeControllerBase buttonInstantiate =
                    Instantiate(panelAndButtons[i].ButtonGroup, panelAndButtons[i].Panel.transform).GetComponent<TimeControllerBase>();
                buttonInstantiate.time = j;
            }
        }
    }
}
