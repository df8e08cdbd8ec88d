// Does Unity's part: lays out what the scene holds, then runs frames in real time until Ctrl-C and takes
// each typed line as the user's click: dir|nondir STEP BUTTON, play dir|nondir, show dir|nondir on|off.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

var scene = new Scene();
var lines = new ConcurrentQueue<string>();
new Thread(() => { string line; while ((line = Console.ReadLine()) != null) lines.Enqueue(line); }) { IsBackground = true }.Start();
var clock = Stopwatch.StartNew();
double last = 0;
while (true) {
    double now = clock.Elapsed.TotalSeconds;
    Engine.Frame((float)(now - last));
    last = now;
    while (lines.TryDequeue(out var line)) scene.Do(line);
    Thread.Sleep(20);
}

public class Scene {
    public SerialController serial;
    public ToggleControll toggle;
    public GameObject dirPanel, nonDirPanel;

    // Wired as the inspector would: the Canvas, its two panels, and a button-group prefab for each.
    public Scene() {
        Engine.Reset();
        var canvas = new GameObject("Canvas");
        serial = canvas.AddComponent<SerialController>();
        var createTimeButton = canvas.AddComponent<CreateTimeButton>();
        toggle = canvas.AddComponent<ToggleControll>();
        serial.createTimeButton = createTimeButton;
        toggle.dirPanel = dirPanel = new GameObject("DirPanel", canvas.transform);
        toggle.nonDirPanel = nonDirPanel = new GameObject("NonDirPanel", canvas.transform);
        createTimeButton.panelAndButtons = new[] {
            new PanelAndButton { Panel = dirPanel, ButtonGroup = Prefab<DirTimeController>() },
            new PanelAndButton { Panel = nonDirPanel, ButtonGroup = Prefab<NonDirTimeController>() }
        };
    }

    // A group with five buttons: the clear button, then channels 1 to 4. Kept as a prefab only, so never run.
    static GameObject Prefab<T>() where T : TimeControllerBase, new() {
        var group = new GameObject(typeof(T).Name);
        Engine.roots.Remove(group);
        group.AddComponent<T>();
        for (int i = 0; i < 5; i++) {
            var button = new GameObject("Button" + i, group.transform);
            button.AddComponent<Button>();
            button.AddComponent<Image>();
        }
        return group;
    }

    public void Do(string line) {
        var words = line.Split(' ');
        bool dir = line.Contains(" dir");
        switch (words[0]) {
            case "dir":
            case "nondir":
                // A hidden panel's buttons can't be clicked.
                var panel = words[0] == "dir" ? dirPanel : nonDirPanel;
                if (panel.activeSelf) panel.transform.GetComponentsInChildren<Button>()[int.Parse(words[1]) * 5 + int.Parse(words[2])].onClick.Invoke();
                break;
            case "play":
                if (dir) serial.StartSendToArduino_DirMode(); else serial.StartSendToArduino_NonDirMode();
                break;
            case "show":
                if (dir) toggle.SetDirectionMode(words[2] == "on"); else toggle.SetNonDirectionMode(words[2] == "on");
                break;
        }
    }
}
