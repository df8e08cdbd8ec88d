/*
 * Cumulative slot editor: button n (1-4) turns buttons 1 through n red and writes n leading '1's
 * into the slot's entry in the non-direction array.
 */
using UnityEngine;
using UnityEngine.UI;

public class NonDirTimeController : TimeControllerBase {
    protected override void TaskOnClick(int buttonNo) {
        char[] s = new char[4] { '0', '0', '0', '0' };
        // 1 ~ 4 正轉
        if (buttonNo > 0) {
            for (int i = 1; i < 5; i++) {
                // Button 3 gives "1110"; button 0 gives "0000" and turns all five buttons white.
                if (i <= buttonNo) {
                    s[i - 1] = '1';
                    buttons[i].GetComponent<Image>().color = Color.red;
                } else {
                    buttons[i].GetComponent<Image>().color = Color.white;
                }
            }
        } else {
            for (int i = 0; i < 5; i++) {
                buttons[i].GetComponent<Image>().color = Color.white;
            }
        }
        serialScript.nonDirectRecv[time] = new string(s);
    }
}
