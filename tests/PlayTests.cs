/*
 * Each test starts the program as a player would, through Game.Launch or Game.Play, then types
 * host commands and checks four things: the status line, the objects on screen, the JSON files
 * written to the data folder and the log on standard error. The engine is one static world, so
 * each test relies on Launch to reset the statics a new process would start with. Play also gets
 * past the camera's fly-in: one start click and 250 frames, which is 5 seconds at 0.02 s a frame.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game does for a player, started as a player starts it.</summary>
public class PlayTests
{
	/// <summary>
	/// The loading object is read before the click, because the new scene's build replaces
	/// Host.starter.
	/// </summary>
	[Fact]
	public void StartButtonShowsLoadingAndLoadsTheGame()
	{
		Game.Launch();
		GameObject loading = Host.starter.load;
		Assert.StartsWith("scene frog", Game.Do("click start"));
		Assert.True(loading.activeSelf);
	}

	/// <summary>
	/// Main runs on redirected console streams with no call to Launch, so the quit flag is reset by
	/// hand. Two lines are printed: the status at start and the status after quit. The loop then
	/// stops, so "click start" is never read.
	/// </summary>
	[Fact]
	public void QuitButtonEndsTheProgram()
	{
		Engine.QuitRequested = false;
		TextWriter console = Console.Out;
		StringWriter screen = new StringWriter();
		Console.SetIn(new StringReader("click quit\nclick start\n"));
		Console.SetOut(screen);
		Host.Main(new[] { Directory.CreateTempSubdirectory().FullName });
		Console.SetOut(console);
		Assert.Equal("scene startscn\nscene startscn\n", screen.ToString().Replace("\r", ""));
	}

	/// <summary>
	/// The photo rect is the 1080x1920 screen inset by a tenth on each side: 108 = 0.1 × 1080, 192
	/// = 0.1 × 1920, 864 = 0.8 × 1080 and 1536 = 0.8 × 1920.
	/// </summary>
	[Fact]
	public void CreditsButtonTogglesThePhotoAndAnyTouchHidesIt()
	{
		Game.Launch();
		Assert.Equal("scene startscn | photo at 108,192 size 864x1536", Game.Do("click credits"));
		Assert.Equal("scene startscn", Game.Do("click credits"));
		Game.Do("click credits");
		Assert.Equal("scene startscn", Game.Do("touch"));
	}

	/// <summary>
	/// After 100 frames, 2 seconds, the camera is still moving. After 150 more it is open and sits
	/// exactly at its initial position.
	/// </summary>
	[Fact]
	public void CameraFliesInThroughBothPointsBeforePlayOpens()
	{
		Game.Launch();
		Assert.Contains("camera flying in", Game.Do("click start", "frames 100"));
		Assert.True(Host.cam.moveTowards);
		Assert.Contains("play open", Game.Do("frames 150"));
		Assert.Equal(Host.cam.camInitPositon, Host.cam.transform.position);
	}

	/// <summary>
	/// The aim lies 1.7 above the frog. It is 1 ahead in z while the frog is in the air and 3.5
	/// after landing; in both cases ten frames must bring the camera closer.
	/// </summary>
	[Fact]
	public void CameraEasesAfterTheFrogInTheAirAndAfterLanding()
	{
		Game.Play();
		foreach (string command in new[] { "key W", "land" })
		{
			Game.Do(command);
			Vector3 aim = Host.frog.transform.position + new Vector3(0, 1.7f, command == "land" ? 3.5f : 1);
			float before = (Host.cam.transform.position - aim).magnitude;
			Game.Do("frames 10");
			Assert.True((Host.cam.transform.position - aim).magnitude < before);
		}
	}

	/// <summary>
	/// A swipe upward on screen (y from 500 to 600) hops the frog up and towards -z. A second swipe
	/// while it is airborne leaves the velocity unchanged.
	/// </summary>
	[Fact]
	public void SwipeUpHopsForwardOnceUntilLanding()
	{
		Game.Play();
		Game.Do("swipe 500 500 500 600");
		Vector3 hop = Host.frog.rb.velocity;
		Assert.True(hop.y > 0 && hop.z < 0 && hop.x == 0);
		Assert.True(Host.frog.anim.GetBool("jump"));
		Assert.True(Host.frog.GetComponents<AudioSource>()[0].isPlaying);
		Game.Do("swipe 500 500 500 400");
		Assert.Equal(hop, Host.frog.rb.velocity);
	}

	/// <summary>
	/// Moving the mouse from x 500 to 400 is a swipe left. After a forward hop and a landing it
	/// gives a +x velocity and a yaw of -90.
	/// </summary>
	[Fact]
	public void SwipeLeftAfterAForwardHopHopsSidewaysAndTurns()
	{
		Game.Play();
		Game.Do("key W", "land", "swipe 500 500 400 500");
		Assert.True(Host.frog.rb.velocity.x > 0);
		Assert.Equal(-90, Host.frog.transform.rotation.eulerAngles.y);
		Assert.True(Host.frog.anim.GetBool("jump"));
	}

	/// <summary>
	/// With seed 3 a pickup is showing after one landing. The landing gives 5 and the pickup 10, so
	/// the score is 15. The bonus text has grown and risen above 1010, which is half of 1920 plus
	/// 50, by frame 20 and is gone by frame 80.
	/// </summary>
	[Fact]
	public void LeafLandingScoresAndAPickupGivesTenWithTheBonusText()
	{
		Game.Play(seed: 3);
		Assert.Contains("| Score:5 |", Game.Do("land"));
		GameObject pickup = Game.Showing("bonus").First();
		Assert.Contains("| bonus +10 |", Game.Do("bonus"));
		Assert.Equal(15, Host.frog.points);
		Assert.False(pickup.activeSelf);
		Game.Do("frames 20");
		Assert.True(Host.frog.bonus.fontSize > 50 && Host.frog.bonus.transform.position.y > Screen.height / 2 + 50);
		Assert.DoesNotContain("bonus", Game.Do("frames 60"));
	}

	/// <summary>
	/// Each pass moves the leaf back 6 (300 over 50 passes) and clones 4 pickups (200 over 50).
	/// Showing pickups are hidden after they are counted, so the next pass counts only new ones.
	/// The expected count is about 50, one in four, and 30 to 70 allows for chance.
	/// </summary>
	[Fact]
	public void LeavesBobAndMoveAheadWithNewPickupsOneTimeInFour()
	{
		Game.Play();
		Transform leaf = Host.leaves.leafs[0].transform;
		Vector3 start = leaf.position;
		Game.Do("frames 10");
		Assert.NotEqual(start.y, leaf.position.y);
		int shown = 0, pickups = Engine.Objects.Count(o => o.tag == "bonus");
		for (int i = 0; i < 50; i++)
		{
			Game.Do("pass");
			shown += Game.Showing("bonus").Length;
			Game.Showing("bonus").ToList().ForEach(p => p.SetActive(false));
		}
		Assert.Equal(start.z - 300, leaf.position.z, 3);
		Assert.Equal(pickups + 200, Engine.Objects.Count(o => o.tag == "bonus"));
		Assert.InRange(shown, 30, 70);
	}

	/// <summary>
	/// Two landings of 5 each make the best score 10. Sixty frames after the fall, time is stopped.
	/// </summary>
	[Fact]
	public void FallingIntoTheWaterWithANewBestShowsAndSavesIt()
	{
		Game.Play();
		string screen = Game.Do("land", "land", "fall");
		Assert.Contains("| HighScore:10 | play open | play and exit shown |", screen);
		Assert.StartsWith("{\"HighScore\":10,", Game.Saved("GameData.json"));
		Assert.True(Host.frog.GetComponents<AudioSource>()[1].isPlaying);
		Game.Do("frames 60");
		Assert.Equal(0, Time.timeScale);
	}

	/// <summary>
	/// Fifty landings make 250 points. The stars appear 55, 105 and 155 frames after the fall, so
	/// they are 50 frames, one second, apart.
	/// </summary>
	[Fact]
	public void TwoHundredAndFiftyPointsGiveThreeStarsOneSecondApart()
	{
		Game.Play();
		Game.Do(Enumerable.Repeat("land", 50).Append("fall").ToArray());
		Assert.Contains("| stars 1 |", Game.Do("frames 55"));
		Assert.Contains("| stars 2 |", Game.Do("frames 50"));
		Assert.Contains("| stars 3 |", Game.Do("frames 50"));
	}

	/// <summary>
	/// The crocodile bobs before the fall. Within 60 frames after the fall it closes more than 2
	/// units on the frog and plays its eat animation.
	/// </summary>
	[Fact]
	public void CrocodileBobsThenClosesOnTheFrogAndEats()
	{
		Game.Play();
		Transform croc = Host.croc.transform;
		float y = croc.position.y;
		Game.Do("frames 10");
		Assert.NotEqual(y, croc.position.y);
		Game.Do("fall");
		float gap = (croc.position - Host.frog.transform.position).magnitude;
		Assert.Contains("crocodile eats", Game.Do("frames 60"));
		Assert.True((croc.position - Host.frog.transform.position).magnitude < gap - 2);
	}

	/// <summary>
	/// The second launch reuses the folder, so the saved count of 1 carries over. The next two game
	/// overs make three, and the third shows the interstitial. The stub's Failed callback logs the
	/// failure, and the count is saved back as 0.
	/// </summary>
	[Fact]
	public void EveryThirdGameOverShowsBothAdsAndTheCountIsKeptAcrossLaunches()
	{
		Game.Play();
		Game.Do("fall");
		Assert.Equal(1, Host.frog.intersitial.bannersDestroyed);
		Assert.Contains("\"adcount\":1", Game.Saved("GameData.json"));
		Game.Play(Game.Folder);
		Game.Do("fall", "frames 60", "click restart", "fall");
		Assert.Equal(1, Host.frog.intersitial.interstitialsShown);
		Assert.Contains("Video failed to show.", Game.Log.ToString());
		Assert.Contains("\"adcount\":0", Game.Saved("GameData.json"));
	}

	/// <summary>
	/// The file is written after launch but before the game scene reads it. Its music value of 0
	/// overrides IsPlaying being true.
	/// </summary>
	[Fact]
	public void SavedDataIsReadBackWhenAGameStarts()
	{
		Game.Launch();
		File.WriteAllText(Path.Combine(Game.Folder, "GameData.json"), "{\"HighScore\":40,\"adcount\":2,\"music\":0}");
		MusicButtons.IsPlaying = true;
		Assert.Contains("music off", Game.Do("click start"));
		Assert.Equal(40, Movement.highscore);
		Assert.Equal(2, Host.frog.adcount);
	}

	/// <summary>
	/// The toggle takes effect at once. The file records it only at the next save, here the game
	/// over.
	/// </summary>
	[Fact]
	public void MusicButtonTogglesAndIsSavedWithTheNextSave()
	{
		Game.Launch();
		Game.Do("click start");
		Assert.Contains("music on", Game.Do("click music"));
		Assert.Same(Host.frog.music.play, Host.frog.music.musicButton.image.sprite);
		Game.Do("fall");
		Assert.EndsWith("\"music\":1}", Game.Saved("GameData.json"));
		Assert.Contains("music off", Game.Do("click music"));
	}

	/// <summary>
	/// The status shows the store page opened, and the file already holds the high score of 0.
	/// </summary>
	[Fact]
	public void RateSavesThenOpensTheStorePage()
	{
		Game.Launch();
		Assert.Contains("| opens https://play.google.com/store/apps/details?id=", Game.Do("click start", "click rate"));
		Assert.StartsWith("{\"HighScore\":0,", Game.Saved("GameData.json"));
	}

	/// <summary>
	/// Restart stores Camera 1 and opens play without the fly-in. Exit stores 0, so the next start
	/// flies in again.
	/// </summary>
	[Fact]
	public void RestartSkipsTheFlyInWhileExitGoesToTheMenuAndBringsItBack()
	{
		Game.Play();
		Game.Do("fall", "frames 60");
		Assert.Contains("play open", Game.Do("click restart"));
		Assert.Equal("{\"Camera\":1}", Game.Saved("camera.json"));
		Game.Do("fall");
		Assert.Equal("scene startscn", Game.Do("click exit"));
		Assert.Equal("{\"Camera\":0}", Game.Saved("camera.json"));
		Assert.Contains("camera flying in", Game.Do("click start"));
	}

	/// <summary>
	/// The camera trigger moves to the game-over scene. There, menu stores Camera 0 and restart
	/// opens play directly.
	/// </summary>
	[Fact]
	public void TouchingTheCameraTriggerEndsInTheGameOverSceneWhoseButtonsWork()
	{
		Game.Play();
		Assert.Equal("scene gameover", Game.Do("hitcam"));
		Assert.Equal("scene startscn", Game.Do("click menu"));
		Assert.Equal("{\"Camera\":0}", Game.Saved("camera.json"));
		Game.Do("click start", "hitcam");
		Assert.Contains("play open", Game.Do("click restart"));
	}

	/// <summary>
	/// Three events are sent in all: one at the menu, one at the game start and one at the restart.
	/// </summary>
	[Fact]
	public void AnalyticsStartsTrackingAndSendsAnEventAtTheMenuAndEachGame()
	{
		Game.Launch();
		string log = Game.Log.ToString();
		Assert.Contains("Analytics: tracker UA-XXXXXXXX-X", log);
		Assert.Contains("Analytics: log level VERBOSE", log);
		Assert.Contains("Analytics: advertising id collection True", log);
		Assert.Contains("Analytics: event events started/played/AnimalDance", log);
		Game.Do("click start", "hitcam", "click restart");
		Assert.Equal(3, Regex.Matches(Game.Log.ToString(), "Analytics: event").Count);
	}

	/// <summary>
	/// After Play exactly one rock or log clone exists. The river scrolls until game over stops
	/// time. Going back to the menu restores timeScale 1 and the menu frog's set position.
	/// </summary>
	[Fact]
	public void SceneryScrollsSpawnsFollowsAndTheMenuFrogRestoresTime()
	{
		Game.Play();
		Assert.Single(Engine.Objects, o => o.name == "Rock(Clone)" || o.name == "Log(Clone)");
		Vector3 aim = Host.frog.transform.position + new Vector3(0, 12.5f, -60);
		float before = (Host.follower.transform.position - aim).magnitude;
		Material water = Host.river.GetComponent<Renderer>().material;
		float offset = water.mainTextureOffset.x;
		Game.Do("frames 10");
		Assert.True((Host.follower.transform.position - aim).magnitude < before);
		Assert.True(water.mainTextureOffset.x > offset);
		Game.Do("fall", "frames 60");
		offset = water.mainTextureOffset.x;
		Game.Do("frames 10");
		Assert.Equal(offset, water.mainTextureOffset.x);
		Game.Do("click exit", "frames 30");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(Host.menuFrog.frogposition, Host.menuFrog.transform.position);
		Assert.Equal(1920, Resolution.screenheight);
	}
}
