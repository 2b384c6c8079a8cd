/*
 * Drives Program as its host does: each test calls Program.Boot, which resets the engine's static
 * state. It then issues commands through Run and checks the loaded level, the scene's scripts and
 * GUI.drawn, which holds only the last frame's drawing. Times are sums of 1/30 s frames, and each
 * command runs at least one.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The player program's levels, driven by its own commands; what a test checks is what the
/// scripts did.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Runs the commands and returns what the program printed: sounds, log lines, its screens.
	/// </summary>
	internal static string Run(params string[] commands) {
		StringWriter output = new StringWriter();
		// Console stays redirected after the return; each call swaps in a new writer, so the
		// string holds only this call's output.
		Console.SetOut(output);
		// Any command that Program.Run rejects fails the test at once instead of being skipped.
		foreach (string command in commands) Assert.Null(Program.Run(command));
		return output.ToString();
	}

	internal static string[] Drawn() {
		return GUI.drawn.Select(drawn => drawn.what).Where(what => what != "").ToArray();
	}

	internal static T Find<T>() where T : UnityEngine.Object {
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	[Fact]
	public void SplashFadesInThenLoadsTheMenuOnceItHasStreamed() {
		Program.Boot("Splash");
		Run("wait 0.5");
		Assert.Equal(new[] { "fade alpha 0.50", "logo", "Presents" }, Drawn().Take(3));
		Run("wait 0.6");
		Assert.DoesNotContain(Drawn(), what => what.StartsWith("fade"));
		Assert.False(Find<SceneTransition>().triggered);
		Run("wait 2");
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.Contains("Loading...", Drawn());
		Run("wait 1.5");
		Assert.Contains(Drawn(), what => what.StartsWith("fade alpha"));
		Run("wait 0.5");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TitleDrawsItsLabelsAndItsButtonsLoadTheirLevels() {
		Program.Boot("Menu");
		Run("wait 0");
		Assert.Equal(new[] { "backdrop", "Dehoarder", "Play", "More Info", "(C) 2013 Northwind Games Inc",
							 "All Rights Reserved", "Version 1.1.0.4", "May 11, 2013" }, Drawn().Take(8));
		Run("click Play", "wait 3.1");
		Assert.Equal("Instruction", Application.loadedLevelName);
		Program.Boot("Menu");
		Run("click More Info", "wait 5.1");
		Assert.Equal("PSA", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingWaitsForTheStreamAndFadesWithASceneManagerAndNotWithout() {
		Program.Boot("Menu");
		Find<SceneManager>().faderSpeed = 4;
		// Menu starts with 4,661,774 bytes streamed and Instruction needs 6,661,774, which is 2 s
		// at 1,000,000 a second. One frame plus 57 frames is 1.93 s, still short, so the status
		// shows loading; 6 frames more complete it.
		Run("wait 0", "click Play", "wait 1.9");
		Assert.Equal("Instruction", Find<LoadingStatusGUI>().statusScene);
		Assert.Contains("Loading...", Drawn());
		Run("wait 0.2");
		Assert.Equal("Menu", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Instruction", Application.loadedLevelName);
		Assert.NotNull(Find<MenuMusic>());
		Run("load PSA");
		Assert.Equal("Instruction", Application.loadedLevelName);
		Run("wait 2", "load PSA music");
		Assert.Equal("PSA", Application.loadedLevelName);
		Assert.Null(Find<MenuMusic>());
	}

	[Fact]
	public void FadesRunAtTheirSpeedAndWhilePausedOnlyWhenAskedTo() {
		Program.Boot("Menu");
		SceneTransition transition = Find<SceneTransition>();
		transition.speed = 2;
		transition.triggered = true;
		Run("wait 0.2");
		Assert.Contains("fade alpha 0.60", Drawn());
		Run("wait 0.3");
		Assert.DoesNotContain(Drawn(), what => what.StartsWith("fade"));
		transition.Clear();
		transition.transitionType = TransitionType.FadeOut;
		transition.triggered = true;
		// With timeScale 0, Engine.Frame makes deltaTime 0, so time since the level load stops
		// while real time still runs.
		Time.timeScale = 0;
		Run("wait 1");
		Assert.Contains("fade alpha 0.00", Drawn());
		transition.runWhenPaused = true;
		Run("wait 0.1");
		Assert.Contains("fade", Drawn());
	}

	[Fact]
	public void LoadingStatusShowsTheBuildsProgressUntilAllHasStreamed() {
		Program.Boot("Splash");
		Run("wait 0");
		// These figures match the whole build: (661,774 + 33,333) / 20,661,774 is about 3.4%, and
		// after 31 frames it is about 8.2%.
		Assert.Equal(new[] { "Loading.", "3%", "bar" }, Drawn().TakeLast(3));
		Run("wait 1");
		Assert.Equal(new[] { "Loading..", "8%", "bar" }, Drawn().TakeLast(3));
		Program.Boot("PSA");
		// PSA starts at 8,661,774 bytes, and 63 frames add 2,099,979, about 52% of the build. Ten
		// seconds more stream all of it.
		Run("wait 2.1");
		Assert.Equal(new[] { "Loading...", "52%", "bar" }, Drawn());
		Run("wait 10");
		Assert.Empty(Drawn());
	}

	[Fact]
	public void VolumeKeysMuteAndStepWithinRangeAndCarryOver() {
		Program.Boot("Splash");
		Run("key M");
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("-Muted-", Drawn());
		Run("key M", "key RightBracket", "key LeftBracket", "key LeftBracket");
		// Compared to four decimal places, since the volume is a float.
		Assert.Equal(0.8f, AudioListener.volume, 4);
		Assert.Contains("8", Drawn());
		Run("key M", "wait 5.1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Find<VolumeControl>().muted);
		Assert.DoesNotContain("-Muted-", Drawn());
		Run("key M");
		Assert.Equal(0.8f, AudioListener.volume, 4);
	}
}
