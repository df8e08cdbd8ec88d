/*
 * Base for slot editors: on Start it finds the serial controller on the object named Canvas and
 * wires the first five child Buttons to TaskOnClick with indices 0-4, which subclasses override.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeControllerBase : MonoBehaviour {
    protected SerialController serialScript;

    /// <summary>
    /// Slot index, assigned by CreateTimeButton right after cloning.
    /// </summary>
    public int time;
    protected Button[] buttons = new Button[5];

    void Start() {
        serialScript = GameObject.Find("Canvas").GetComponent<SerialController>();
        buttons = this.GetComponentsInChildren<Button>();
        buttons[0].onClick.AddListener(() => TaskOnClick(0));
        buttons[1].onClick.AddListener(() => TaskOnClick(1));
        buttons[2].onClick.AddListener(() => TaskOnClick(2));
        buttons[3].onClick.AddListener(() => TaskOnClick(3));
        buttons[4].onClick.AddListener(() => TaskOnClick(4));
    }

    protected virtual void TaskOnClick(int buttonNo) {
    }
}
