/*
 * Plays the Playfield level through Program's commands and checks the PlayerController's fields,
 * the scene and the last frame's drawing. xUnit builds a new instance for each test, so the
 * constructor boots a fresh level every time. Turn, Count and Win build on MenuTests' Run and
 * Find.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static MenuTests;

public class PlayfieldTests
{
	PlayerController	player;

	public PlayfieldTests() {
		Program.Boot("Playfield");
		player = Find<PlayerController>();
	}

	/// <summary>
	/// Holds a mouse axis at the value for one frame and the seconds after, then lets go.
	/// </summary>
	static void Turn(string axis, float value, float seconds) {
		// The axis command and the final reset each run a frame too, so the axis is held for one
		// frame more than the wait's count.
		Run("axis " + axis + " " + value, "wait " + seconds, "axis " + axis + " 0");
	}

	static int Count(string name) {
		// Destroyed objects leave GameObject.scene, so trashed junk stops being counted.
		return GameObject.scene.Count(loaded => loaded.name == name);
	}

	[Fact]
	public void RoachesSpawnInTheSpawnersBoxWithRandomHeadings() {
		Run("wait 0");
		GameObject[] roaches = GameObject.scene.Where(loaded => loaded.GetComponent<Cockroach>()).ToArray();
		Assert.Equal(100, roaches.Length);
		// The bounds are the spawner's box: position (-3.5, 0, -4) plus size (7, 0, 8).
		Assert.All(roaches, roach => Assert.True(roach.transform.position.x >= -3.5f && roach.transform.position.x <= 3.5f
												 && roach.transform.position.z >= -4 && roach.transform.position.z <= 4
												 && roach.transform.position.y == 0.02f));
		Assert.True(roaches.Max(roach => roach.transform.position.z) > 3);
		Assert.True(roaches.Select(roach => roach.transform.localRotation).Distinct().Count() > 90);
	}

	[Fact]
	public void AxesWalkLevelAlongTheHeadingAndLookWithinBounds() {
		Turn("Mouse Y", 1, 1);
		Assert.Equal(80, player.pitch);
		Run("axis Vertical 1", "wait 0.5", "axis Vertical 0");
		Assert.Equal(1, player.transform.position.y);
		// The forward axis was held for 16 frames at walkSpeed 2: one from the axis command and 15
		// from wait 0.5. Height stays at 1 despite the 80° pitch.
		Assert.Equal(16 * 2 / 30f, player.transform.position.z, 4);
		Turn("Mouse X", 1, 1);
		Run("axis Vertical 1", "wait 3", "axis Vertical 0");
		Assert.Equal(3.6f, player.transform.position.x);
		Run("axis Horizontal -1", "wait 5");
		Assert.Equal(4.1f, player.transform.position.z);
	}

	[Fact]
	public void TheJunkUnderTheReticleIsShownWithWhatItTakes() {
		Run("wait 0");
		Assert.Equal("Magazine", player.selectedJunk.junkType);
		// Willpower is sentiment*5: 10 for the magazine of sentiment 2, and 50 below for the
		// trophy of sentiment 10. Money is formatted as currency in the current culture, and the
		// expected text is built the same way.
		Assert.Equal(new[] { "Magazine", "magazine", "10 willpower", 1.ToString("C0"), "Last year's news.", "Q", "trashcan", "E", "ejunk" },
					 Drawn().Skip(6));
		Turn("Mouse X", 2, 1);
		Assert.Equal(new[] { "Trophy", "trophy", "50 willpower", 5.ToString("C0"), "Third place, regional spelling bee." },
					 Drawn().Skip(6));
		Turn("Mouse Y", 1, 1);
		Assert.Null(player.selectedJunk);
		Assert.Equal(new[] { "reticle", "Score: 0", "Will: 20", "Money: " + 0.ToString("C0"), "2 Magazine" }, Drawn().Take(5));
	}

	[Fact]
	public void TrashingRemovesWhatWillingnessAllowsAndRefusesTheRest() {
		Run("button Fire1");
		Assert.Equal(2, Count("Magazine"));
		Assert.Contains("sound: trash 0.5", Run("button Fire1"));
		Assert.Equal(1, Count("Magazine"));
		// Score 200 is the magazine's sentiment 2 times 100; money stays 0 although the magazine's
		// own money is 1.
		Assert.Equal((200, 0), (player.score, player.money));
		Assert.Null(player.selectedJunk);
		Turn("Mouse X", 2, 1);
		// The trophy takes 50 willpower and the player has 20, so it is refused.
		Assert.Contains("sound: error 0.25", Run("button Fire1"));
		Assert.Equal(1, Count("Trophy"));
		Assert.Contains("That's too important to me!", Drawn());
		Run("wait 3.1");
		Assert.DoesNotContain("That's too important to me!", Drawn());
	}

	[Fact]
	public void SellingListsWhatCanSellOnceAndRefusesTheRest() {
		Turn("Mouse X", 1, 1);
		Assert.Contains("sound: money 1", Run("button Fire2"));
		Run("wait 0");
		Assert.True(player.selectedJunk.isSelling);
		Assert.Equal(new[] { "Lamp", "lamp", "30 willpower", 15.ToString("C0"), "It flickers, but it still works.", "ejunk" },
					 Drawn().Skip(6));
		Assert.DoesNotContain("sound", Run("button Fire2"));
		Turn("Mouse X", 1, 1);
		Assert.Contains("sound: error 0.25", Run("button Fire2"));
		Assert.False(player.selectedJunk.isSelling);
	}

	[Fact]
	public void TheGoalCountsItsJunkTypeAndPaysItsBonusOnceInTime() {
		player.willingness = 30;
		player.winScore = 0;
		Turn("Mouse X", 1, 1);
		Run("button Fire1", "button Fire1");
		Assert.Equal(2, player.goalCountRemaining);
		Turn("Mouse X", -1, 2);
		Run("button Fire1");
		Turn("Mouse X", 1, 0.9f);
		Assert.Contains("1 Magazine", Drawn());
		string output = Run("button Fire1", "wait 0");
		Assert.Contains("sound: bonus 1", output);
		Assert.Contains("Goal Completed! 250 bonus points awarded.", Drawn());
		Run("wait 3.1");
		// The lamp's 6*100, the magazines' 2*100 and 3*100, and the 250 goal bonus.
		Assert.Equal(600 + 200 + 300 + 250, player.score);
		Assert.DoesNotContain("Goal Completed! 250 bonus points awarded.", Drawn());

		Program.Boot("Playfield");
		player = Find<PlayerController>();
		player.goalTimeRemaining = 0.1f;
		Run("wait 0.2", "button Fire1");
		Turn("Mouse X", -1, 1);
		Assert.DoesNotContain("bonus", Run("button Fire1", "wait 0"));
		// Both magazines, 200 + 300, with no bonus, since the goal time ran out.
		Assert.Equal(500, player.score);
		player.SetGameMessage("Tidy up!");
		player.SetErrorMessage("Not now.");
		Run("wait 2.9");
		Assert.Contains("Tidy up!", Drawn());
		Assert.Contains("Not now.", Drawn());
		Run("wait 0.2");
		Assert.DoesNotContain("Tidy up!", Drawn());
		Assert.DoesNotContain("Not now.", Drawn());
	}

	/// <summary>
	/// Trashes both magazines, the way to the win panel.
	/// </summary>
	void Win() {
		Run("wait 0", "button Fire1");
		Turn("Mouse X", -1, 1);
		Run("button Fire1", "wait 0");
	}

	[Fact]
	public void WinningPausesUntilKeepPlayingOrRestart() {
		Win();
		// Both magazines and the bonus make 750, past winScore 600; play is paused with timeScale
		// 0.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Congratulations! You are well on your way to a", Drawn());
		player.heading = 93;
		Run("wait 0", "button Fire2");
		// With both magazines gone, Find<Junk> gives the lamp, the first junk left in build order.
		Assert.False(Find<Junk>().isSelling);
		Run("click Keep Playing", "wait 0", "button Fire2");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Find<Junk>().isSelling);
		Assert.DoesNotContain("Restart", Drawn());

		Program.Boot("Playfield");
		Win();
		Run("click Restart", "wait 1.1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(2, Count("Magazine"));
		Assert.Equal(0, Find<PlayerController>().score);
	}
}
