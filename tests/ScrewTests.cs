/*
 * Tests Screw's coroutine and string helpers directly, without a scene. Each test resets the
 * engine, hosts the coroutines on a bare MonoBehaviour, and advances time with Program.Wait or
 * single frames. They pin down delayed, end-of-frame, repeated and per-frame calls, progress over
 * scaled or unscaled time, a wait tied to a string, the XOR helper, and the quit after the
 * identity check.
 */
using System.Collections;
using System.Collections.Generic;
using SystemScrew;
using UnityEngine;
using Xunit;

public class ScrewTests
{
    readonly Screw screw = new Screw();
    readonly MonoBehaviour host;
    /// <summary>
    /// Fields, so the lambdas passed to Screw can change them and the test can read them
    /// afterwards.
    /// </summary>
    int calls;
    bool completed;

    public ScrewTests()
    {
        Engine.Reset();
        host = new GameObject("Host").AddComponent<MonoBehaviour>();
    }

    [Fact]
    public void ADelayedCallWaitsInScaledTimeAndAnEndOfFrameCallInTheFrame()
    {
        // 0.4 s of scaled time pass, then a full second at timeScale 0 adds nothing, so the call
        // still waits. Another 0.15 s at scale 1 makes 0.55 s, and it fires once.
        host.StartCoroutine(screw.RegisterServerMessages(0.5f, () => calls++));
        Program.Wait(0.4f);
        Time.timeScale = 0f;
        Program.Wait(1f);
        Assert.Equal(0, calls);
        Time.timeScale = 1f;
        Program.Wait(0.15f);
        Assert.Equal(1, calls);

        // LateFrameExecute does not call inside StartCoroutine, only within the next frame.
        host.StartCoroutine(screw.LateFrameExecute(() => calls++));
        Assert.Equal(1, calls);
        Engine.Frame(Program.FrameTime);
        Assert.Equal(2, calls);
    }

    [Fact]
    public void RepeatedCallsComeEveryDelayUntilStopped()
    {
        // GetMonoUsedSize calls at once on start and then every 0.5 s: at 0, 0.5 and 1.0, which is
        // three calls by 1.05 s. It is stopped through the same enumerator that started it.
        IEnumerator atOnce = screw.GetMonoUsedSize(() => calls++, 0.5f);
        host.StartCoroutine(atOnce);
        Assert.Equal(1, calls);
        Program.Wait(1.05f);
        Assert.Equal(3, calls);
        host.StopCoroutine(atOnce);

        // GetTotalAllocatedMemory waits the delay first: nothing by 0.45 s, then calls at 0.5 and
        // 1.0. After StopAllCoroutines a further second adds nothing.
        host.StartCoroutine(screw.GetTotalAllocatedMemory(() => calls++, 0.5f));
        Program.Wait(0.45f);
        Assert.Equal(3, calls);
        Program.Wait(0.6f);
        Assert.Equal(5, calls);
        host.StopAllCoroutines();
        Program.Wait(1f);
        Assert.Equal(5, calls);
    }

    [Fact]
    public void ACallEveryFrameForADurationAfterADelay()
    {
        // After a 0.5 s delay, the action runs once a frame for 0.25 s, and then the completion
        // callback runs. The range of 15 to 17 allows a frame either way at the edges.
        host.StartCoroutine(screw.CheckReadyToBegin(() => calls++, 0.5f, 0.25f, () => completed = true));
        Program.Wait(0.45f);
        Assert.Equal(0, calls);
        Program.Wait(0.4f);
        Assert.InRange(calls, 15, 17);
        Assert.True(completed);
    }

    [Fact]
    public void ProgressRunsFromZeroToOneOnUnscaledTimeAndStallsOnScaledTimeWhilePaused()
    {
        List<float> scaled = new List<float>();
        List<float> unscaled = new List<float>();
        // At timeScale 0, the scaled progress stays at 0, while the unscaled one runs from 0 to 1
        // in 0.5 s and completes. The scaled run passes null as its completion.
        Time.timeScale = 0f;
        host.StartCoroutine(screw.CheckConnectionIsReadyToBegin(p => scaled.Add(p), 0.5f, false, null));
        host.StartCoroutine(screw.CheckConnectionIsReadyToBegin(p => unscaled.Add(p), 0.5f, true, () => completed = true));
        Program.Wait(0.6f);
        Assert.True(completed);
        Assert.Equal(0f, unscaled[0]);
        Assert.Equal(1f, unscaled[unscaled.Count - 1]);
        Assert.All(scaled, p => Assert.Equal(0f, p));

        List<float> instant = new List<float>();
        // A zero duration reports 1 right away, inside StartCoroutine, and nothing after that.
        host.StartCoroutine(screw.CheckConnectionIsReadyToBegin(p => instant.Add(p), 0f, true, null));
        Assert.Equal(new[] { 1f }, instant);
    }

    [Fact]
    public void AWaitLastsWhileTheStringIsNotEmpty()
    {
        // An empty string ends the wait at the first step, while a non-empty one keeps yielding.
        Assert.False(screw.GetRuntimeMemorySizeLong("").MoveNext());
        IEnumerator waiting = screw.GetRuntimeMemorySizeLong("x");
        Assert.True(waiting.MoveNext() && waiting.MoveNext());
    }

    [Fact]
    public void XorKeepsTheShorterLengthAndTheReversedKeyFormUndoesItself()
    {
        // Xor pairs characters only up to the shorter string, so a two-character key gives two
        // characters and an empty key gives an empty result.
        Assert.Equal("\u0019\u001b", screw.Xor("abc", "xy"));
        Assert.Equal("", screw.Xor("abc", ""));
        // GetTotalReservedMemoryLong XORs with the key reversed, so applying it twice with the
        // same key gives the input back.
        string coded = screw.GetTotalReservedMemoryLong("abc", "xyz");
        Assert.Equal(screw.Xor("abc", "zyx"), coded);
        Assert.Equal("abc", screw.GetTotalReservedMemoryLong(coded, "xyz"));
    }

    [Fact]
    public void TheIdentityCheckFailsUnderThisBuildsIdentifier()
    {
        // IsFullMemory is true under this build's identifier, and FreeUnusedMemory then quits the
        // app.
        Assert.True(screw.IsFullMemory());
        screw.FreeUnusedMemory();
        Assert.True(Engine.quit);
    }
}
