/*
 * Streams the slot patterns to a serial device. Each start call stops any running loop and begins
 * that mode's coroutine. On each tick the coroutine writes the current slot's string, reads a
 * reply line, moves to the next slot and then waits one slot duration. When the port is closed, a
 * tick only opens it, so sending begins on the following tick. Both arrays start as "0000" and are
 * filled by the slot editors.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using UnityEngine;

public class SerialController : MonoBehaviour {
    // 在mac中找到 /dev/tty.xxxx 這個port名稱
    // 若要檢查serial port連接
    // 看terminal機器指令 ls /dev/tty.*
    public CreateTimeButton createTimeButton;

    public SerialPort sp = new SerialPort("/dev/cu.usbserial-AI0443U0", 9600);

    // 1 ~ 4 正轉
    public string[] nonDirectRecv = new string[16];
    public string[] directRecv = new string[16];

    // 目前是第幾秒
    int nowTime;

    // Start is called before the first frame update
    void Start() {
        nowTime = 0;
        for (int i = 0; i < 16; i++) {
            nonDirectRecv[i] = "0000";
            directRecv[i] = "0000";
        }
    }

    // Update is called once per frame
    void Update() {
    }

    void OnDestroy() {
        sp.Close();
    }

    public void StartSendToArduino_DirMode() {
        StopAllCoroutines();
        StartCoroutine("DelayForSeconds_DirMode");
    }

    IEnumerator DelayForSeconds_DirMode() {
        if (sp.IsOpen) {
            // Wraps the index back to 0 after the last slot, e.g. (16 + 16) % 16 = 0.
            nowTime = (nowTime + createTimeButton.buttonNum) % createTimeButton.buttonNum;
            print(directRecv[nowTime]);
            sp.Write(directRecv[nowTime]);

            // ReadLine blocks until the device sends a line, so the slot only advances after a
            // reply.
            string receivemessage = sp.ReadLine();
            print("DirMode recv: " + receivemessage);

            nowTime++;
        } else {
            sp.Open();
            print("serial open!");
        }
        yield return new WaitForSeconds(createTimeButton.delayTime);
        // The coroutine restarts itself until the next start call stops it; both modes share nowTime.
        StartCoroutine("DelayForSeconds_DirMode");
    }

    public void StartSendToArduino_NonDirMode() {
        StopAllCoroutines();
        StartCoroutine("DelayForSeconds_NonDirMode");
    }

    IEnumerator DelayForSeconds_NonDirMode() {
        if (sp.IsOpen) {
            nowTime = (nowTime + createTimeButton.buttonNum) % createTimeButton.buttonNum;
            print(nonDirectRecv[nowTime]);
            sp.Write(nonDirectRecv[nowTime]);

            string receivemessage = sp.ReadLine();
            print("NonDirMode recv: " + receivemessage);

            nowTime++;
        } else {
            sp.Open();
            print("serial open!");
        }
        yield return new WaitForSeconds(createTimeButton.delayTime);
        StartCoroutine("DelayForSeconds_NonDirMode");
    }
}
