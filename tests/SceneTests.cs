using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test plays the example's scene; the serial ones need stubs/arduino.sh running.
public class SceneTests : IDisposable {
    Scene scene = new Scene();

    public SceneTests() {
        Engine.Frame(0.5f);
    }

    public void Dispose() {
        // xUnit builds a new instance per test, so each test's port is closed before the next
        // scene is made.
        scene.serial.sp.Close();
    }

    /// <summary>
    /// Assumes five Image components per step in child order, the first not a channel; step 3 reads
    /// images 15 to 19.
    /// </summary>
    Color[] Colours(GameObject panel, int step) =>
        panel.transform.GetComponentsInChildren<Image>().Skip(step * 5).Take(5).Select(image => image.color).ToArray();

    string[] Play(string command, int frames) {
        var output = new StringWriter();
        Console.SetOut(output);
        scene.Do(command);
        for (int i = 0; i < frames; i++) Engine.Frame(0.5f);
        // RemoveEmptyEntries drops the empty entry after the final newline.
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void StartLaysOutSixteenNumberedStepsOnEachPanel() {
        Assert.Equal(Enumerable.Range(0, 16), scene.dirPanel.transform.GetComponentsInChildren<DirTimeController>().Select(c => c.time));
        Assert.Equal(Enumerable.Range(0, 16), scene.nonDirPanel.transform.GetComponentsInChildren<NonDirTimeController>().Select(c => c.time));
    }

    [Fact]
    public void DirClickStoresThatOneChannelOfItsStep() {
        scene.Do("dir 3 2");
        Assert.Equal("0100", scene.serial.directRecv[3]);
        // A dir click changes no other step and no nondir pattern.
        Assert.Single(scene.serial.directRecv.Concat(scene.serial.nonDirectRecv), pattern => pattern != "0000");
        Assert.Equal(new[] { Color.white, Color.white, Color.red, Color.white, Color.white }, Colours(scene.dirPanel, 3));
        scene.Do("dir 3 0");
        Assert.Equal("0000", scene.serial.directRecv[3]);
        Assert.All(Colours(scene.dirPanel, 3), colour => Assert.Equal(Color.white, colour));
    }

    [Fact]
    public void NonDirClickStoresEveryChannelUpToTheButton() {
        scene.Do("nondir 5 3");
        // Button 3 fills channels 1 to 3.
        Assert.Equal("1110", scene.serial.nonDirectRecv[5]);
        Assert.Equal(new[] { Color.white, Color.red, Color.red, Color.red, Color.white }, Colours(scene.nonDirPanel, 5));
    }

    [Fact]
    public void PlayDirOpensThePortThenSendsAStepEachHalfSecondAndLoops() {
        scene.Do("dir 0 1");
        scene.Do("dir 1 3");
        // Sixteen steps, then step 0 again on frame 17.
        var sent = new[] { "1000", "0010" }.Concat(Enumerable.Repeat("0000", 14)).Append("1000");
        Assert.Equal(sent.SelectMany(p => new[] { p, "DirMode recv: " + p }).Prepend("serial open!"), Play("play dir", 17));
    }

    [Fact]
    public void PlayNonDirSendsItsOwnPatterns() {
        scene.Do("nondir 1 2");
        Assert.Equal(new[] { "serial open!", "0000", "NonDirMode recv: 0000", "1100", "NonDirMode recv: 1100" }, Play("play nondir", 2));
        // Starting dir mode stops the nondir loop, so one step goes out each half second.
        Assert.Equal(new[] { "0000", "DirMode recv: 0000", "0000", "DirMode recv: 0000" }, Play("play dir", 1));
    }

    [Fact]
    public void EachToggleShowsAndHidesItsOwnPanelOnly() {
        scene.Do("show dir off");
        Assert.False(scene.dirPanel.activeSelf);
        Assert.True(scene.nonDirPanel.activeSelf);
        scene.Do("show nondir off");
        // Hiding nondir first shows that turning dir back on does not also reveal nondir.
        scene.Do("show dir on");
        Assert.True(scene.dirPanel.activeSelf);
        Assert.False(scene.nonDirPanel.activeSelf);
    }
}
