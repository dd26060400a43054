/*
 * Checks game rules by driving a session with Game.Do command strings, then asserting on the
 * frog's Rigidbody velocity, its yaw, its audio sources or the text Game.Do returns. Most tests
 * start with Game.Play; the fly-in and save-file tests start with Game.Launch and click start
 * themselves.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules the game rests on, where no test in PlayTests takes that path already.</summary>
public class RuleTests
{
	[Fact]
	public void SwipesMustBeLongFastAndNearAnAxis()
	{
		Game.Play();
		// These swipes move 40 px straight, 100 by 100 diagonally, and 40 by 60; none may hop.
		Game.Do("swipe 500 500 500 540", "swipe 500 500 600 600", "swipe 500 500 540 560");
		Assert.Equal(Vector3.zero, Host.frog.rb.velocity);
		Game.Do("swipe 500 500 520 560");
		Assert.True(Host.frog.rb.velocity.z < 0);
	}

	[Fact]
	public void SideHopsAreRefusedBeforeTheFirstForwardHop()
	{
		Game.Play();
		Game.Do("key E", "swipe 500 500 400 500");
		Assert.Equal(Vector3.zero, Host.frog.rb.velocity);
		Assert.Equal(0, Host.frog.transform.rotation.eulerAngles.y);
	}

	[Fact]
	public void TheFrogTurnsOnlyOnTheFirstSideHopOfARunAndBackOnAForwardHop()
	{
		Game.Play();
		Game.Do("key W", "land", "key E", "land", "key E");
		Assert.True(Host.frog.rb.velocity.x < 0);
		// The second E hop still leaves the yaw at 90 rather than turning again.
		Assert.Equal(90, Host.frog.transform.rotation.eulerAngles.y);
		Game.Do("land", "key W");
		Assert.Equal(0, Host.frog.transform.rotation.eulerAngles.y);
	}

	[Fact]
	public void InputIsIgnoredDuringTheFlyInAndAfterGameOver()
	{
		Game.Launch();
		Game.Do("click start", "swipe 500 500 500 600", "key W");
		Assert.Equal(Vector3.zero, Host.frog.rb.velocity);
		// A rest at 0.03 ends the game, so both inputs after it are ignored.
		Game.Do("frames 250", "rest 0.03", "swipe 500 500 500 600", "key W");
		Assert.Equal(Vector3.zero, Host.frog.rb.velocity);
	}

	[Fact]
	public void RestingLowEndsTheGameButNotAboveTheLineAndTheBankSplashesWater()
	{
		Game.Play();
		// Resting at 0.04 stays in play, while 0.03 below gives the stars line.
		Assert.DoesNotContain("play and exit shown", Game.Do("rest 0.04"));
		Game.Do("splash");
		Assert.True(Host.frog.GetComponents<AudioSource>()[1].isPlaying);
		Assert.Contains("| stars 1 |", Game.Do("rest 0.03", "frames 60"));
	}

	[Fact]
	public void WithoutASaveFileTheHighScoreAndMusicStayAsTheyAre()
	{
		Game.Launch();
		// Values set beforehand must survive a start without GameData.json.
		Movement.highscore = 30;
		MusicButtons.IsPlaying = true;
		Assert.Contains("music on", Game.Do("click start"));
		Assert.Equal(30, Movement.highscore);
		Assert.False(File.Exists(Path.Combine(Game.Folder, "GameData.json")));
	}
}
