/*
 * End-to-end tests drive the host as a player would: Program.Start builds a fresh Menu scene,
 * Program.Command feeds typed commands and their frames, and Program.Find reads the resulting
 * components back. Play also clears PlayerPrefs and seeds UnityEngine.Random, so a given seed
 * repeats the generated rocks, goats and background. Output swaps Console.Out for the length of an
 * action to capture logs such as the ad line. The engine, Screen and the file-backed PlayerPrefs
 * are static and shared, so the tests must run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, each through the host's scenes, frame loop and commands.</summary>
public class JobTests
{
	/// <summary>
	/// Errors from a command are printed by Command, not thrown, so a test fails only at its
	/// asserts.
	/// </summary>
	static void Run(params string[] lines)
	{
		foreach (var line in lines) Program.Command(line);
	}

	static T Get<T>(string name) => Program.Find(name).GetComponent<T>();

	static string Output(Action action)
	{
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>A new program with nothing saved, then Play: the Game scene after its first frame.</summary>
	static void Play(int seed = 1)
	{
		// Without this, values saved by earlier tests would change the new run.
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(seed);
		Program.Start();
		Run("click Play");
	}

	[Fact]
	public void MenuHoverAndPlayLoadTheGameSceneAndRetryReplacesIt()
	{
		PlayerPrefs.DeleteAll();
		Program.Start();
		Run("hover Play");
		Assert.True(Get<Animator>("Play").GetBool("PlayCliched"));
		Run("leave Play");
		Assert.False(Get<Animator>("Play").GetBool("PlayCliched"));
		Run("click Play");
		var first = Game.instance;
		Assert.Same(Get<Game>("Game"), first);
		// The fall opens the retry menu, and its Retry button reloads the Game scene.
		var log = Output(() => Run("hit tack BottomColider", "click Retry"));
		Assert.Same(Get<Game>("Game"), Game.instance);
		// The old reference is still held, but Destroy marked it, and Object's == treats a
		// destroyed object as null.
		Assert.True(first == null);
		Assert.DoesNotContain("Singleton violation", log);
	}

	[Fact]
	public void GameStartShowsTheSavedBestAndMinusOne()
	{
		PlayerPrefs.DeleteAll();
		// The best is saved before the scene is built, so it is already in place when the Game
		// scene's scripts first run.
		PlayerPrefs.SetInt("High Score", 7);
		Program.Start();
		Run("click Play");
		Assert.Equal(new[] { "7", "-1", "7", "-1" },
			new[] { "TotalScore", "LastScore", "TotalScoreBest", "LastScoreBest" }.Select(n => Get<Text>(n).text));
	}

	[Fact]
	public void RocksRiseInThreeShrinkingStagesAndThePrefabIsPutBack()
	{
		Play();
		var rocks = GameObject.FindGameObjectsWithTag("Rocks");
		// FindGameObjectsWithTag keeps creation order and the prefab is out of the scene, so
		// skipping three drops the rocks BuildGame placed.
		var made = rocks.Skip(3).ToArray();
		foreach (var scale in new[] { 1f, 0.8f, 0.7f })
			Assert.InRange(made.Count(r => r.transform.localScale.x == scale), 7, 8);
		Assert.Equal(made.Length, made.Count(r => new[] { 1f, 0.8f, 0.7f }.Contains(r.transform.localScale.x)));
		// Starting at 3 also compares the first generated rock with the last placed one, which
		// sits at y 0.
		for (var i = 3; i < rocks.Length; i++)
			Assert.True(rocks[i].transform.position.y > rocks[i - 1].transform.position.y);
		Assert.Equal(1f, Get<RocksGenerator>("Game").pRefub.transform.localScale.x);
	}

	[Fact]
	public void GoatsSkipTheFirstRocksAndWalkTheirRockTurningAtEachEdge()
	{
		Play();
		var pairs = Game.instance.GetGoatToRockList();
		// With pGoatAmount 2, this takes the three placed rocks.
		var first = GameObject.FindGameObjectsWithTag("Rocks").Take(Get<Goats>("Game").pGoatAmount + 1);
		Assert.NotEmpty(pairs);
		Assert.DoesNotContain(pairs, p => first.Contains(p.Rock));
		var pair = pairs[0];
		var left = pair.Rock.transform.position.x;
		var right = left + pair.Rock.transform.localScale.x;
		bool facedRight = false, facedLeft = false;
		// 600 frames are 12 seconds at the fixed step of 0.02.
		for (var i = 0; i < 600; i++)
		{
			Run("frames 1");
			var goat = pair.Goat.transform;
			Assert.InRange(goat.position.x, left, right);
			// Euler(0, -180, 0) has y = sin(-90°) = -1, so at some frame the goat must have y -1
			// at the left edge, and y 0, the identity's, at the right edge.
			if (goat.position.x <= left + 0.01f) facedRight |= goat.rotation.y == Quaternion.Euler(0, -180, 0).y;
			if (goat.position.x >= right - 0.01f) facedLeft |= goat.rotation.y == 0;
		}
		Assert.True(facedRight && facedLeft);
	}

	[Fact]
	public void ControlPushesTheBottomHoldTheWayItMoves()
	{
		Play();
		var body = Get<Rigidbody2D>("tack");
		body.velocity = new Vector2(-1, 0);
		Run("frames 1");
		// Body.Step adds gravity only to y, so the 0.2 gained in x, in the direction the body
		// moves, comes from the scripts during that frame.
		Assert.Equal(-1.2f, body.velocity.x, 4);
		body.velocity = new Vector2(1, 0);
		Run("frames 1");
		Assert.Equal(1.2f, body.velocity.x, 4);
	}

	[Fact]
	public void TapReleasesTheSwingThenIgnoresPressesForTwoSeconds()
	{
		Play();
		var backgrounds = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "BackgroundImage"));
		// The tap's sprite must be named after one of the files in Resources/BackgroundImage
		// beside the test binary.
		Assert.Contains(Get<Image>("Tap").sprite.name, backgrounds.Select(Path.GetFileNameWithoutExtension));
		var tack = Program.Find("tack");
		var body = tack.GetComponent<Rigidbody2D>();
		var yodel = Get<AudioSource>("FlyingYoddle");
		Get<BoxCollider2D>("candy").enabled = false;
		// Euler(0, 0, 30) has w = cos 15° ≈ 0.966, so a w of 1 after the press means the rotation
		// was reset to identity.
		tack.transform.rotation = Quaternion.Euler(0, 0, 30);
		body.velocity = new Vector2(1, -1);
		Game.instance.RelisedWithPower(new Vector2(2, 5));
		Run("press Tap");
		Assert.True(Get<BoxCollider2D>("candy").enabled);
		Assert.Equal(1f, tack.transform.rotation.w, 4);
		Assert.StartsWith("Fat", yodel.clip.name);
		// The impulse (1 * 2, 5), then the frame's push of 10 * 0.02 and gravity.
		Assert.Equal(1 + 2 + 0.2f, body.velocity.x, 3);
		Assert.Equal(-1 + 5 - 9.81f * 0.02f, body.velocity.y, 3);

		Run("hit tack Rock", "press Tap");
		Assert.False(Game.instance.ObjectRelicedState());
		// At the apex the vertical speed is 0, and the impulse still lifts by the power's y.
		Run("frames 99");
		Get<Rigidbody2D>("candy").velocity = new Vector2(1, 0);
		Run("press Tap");
		Assert.True(Game.instance.ObjectRelicedState());
		Assert.StartsWith("Thin", yodel.clip.name);
		// From the set y of 0, the impulse's 5 less one frame of gravity, 9.81 × 0.02 = 0.1962,
		// gives 4.8038.
		Assert.Equal(5 - 9.81f * 0.02f, Get<Rigidbody2D>("candy").velocity.y, 3);
	}

	[Fact]
	public void HeldChargeShowsItsFrameWrapsAt1100AndReleasesOnRelease()
	{
		Play();
		var label = Get<Text>("Text");
		var image = Get<Image>("Swing");
		Assert.Equal("Swing", label.text);
		// The press runs one frame of its own, so the charge is 25 frames old here, 1100 after the
		// next command and 1125 after the one after that.
		Run("press Swing", "frames 24");
		Assert.Equal("Power2", image.overrideSprite.name);
		Assert.Equal("", label.text);
		Run("frames 1075");
		Assert.Equal("Power0", image.overrideSprite.name);
		Assert.Equal("Swing", label.text);
		Run("frames 25");
		Assert.Equal("Power2", image.overrideSprite.name);
		Run("release Swing");
		Assert.True(Game.instance.ObjectRelicedState());
	}

	[Fact]
	public void LandingScoresOnceSwapsTheHoldsAndDisablesTheOther()
	{
		Play();
		Run("hit tack Rock");
		Assert.Same(Program.Find("tack"), Game.instance.RetriveTop());
		Assert.Same(Program.Find("candy"), Game.instance.RetriveBottom());
		Assert.False(Get<BoxCollider2D>("candy").enabled);
		Run("press Tap");
		Assert.False(Get<Animator>("tack").GetBool("Colliding"));

		Run("hit candy Rock(Clone)");
		Assert.Equal(1, Game.instance.CurrentResult());
		Assert.True(Get<Animator>("candy").GetBool("Colliding"));
		Assert.Same(Program.Find("candy"), Game.instance.RetriveTop());
		Assert.Same(Program.Find("tack"), Game.instance.RetriveBottom());
		Assert.False(Get<BoxCollider2D>("tack").enabled);
		// The tack's collider is off by now, so its hit prints no contact and sends nothing, and
		// the candy landing again on the same rock must leave the score at 1.
		Run("hit candy Rock(Clone)", "hit tack Rock(Clone)#2");
		Assert.Equal(1, Game.instance.CurrentResult());
	}

	[Fact]
	public void ScoreSavesTheBestShowsTheResultAndPlaysTheSoundtrack()
	{
		Play();
		AudioSource first = Get<AudioSource>("Music1"), second = Get<AudioSource>("Music2");
		// With SoundTrackAmount 10 from BuildGame, the first track must be playing from the 11th
		// hit and the second from the 21st.
		for (var rock = 1; rock <= 21; rock++)
		{
			Run("hit candy Rock(Clone)#" + rock);
			Assert.Equal(rock - 1 >= 10, first.isPlaying);
			Assert.Equal(rock - 1 >= 20, second.isPlaying);
		}
		Assert.Equal("20", Get<Text>("MainScore").text);
		Program.Start();
		Run("click Play");
		Assert.Equal("20", Get<Text>("TotalScore").text);
	}

	[Fact]
	public void CameraFollowsTheMidpointOfTheHolds()
	{
		Play();
		var middle = (Program.Find("candy").transform.position.y + Program.Find("tack").transform.position.y) / 2;
		Run("frames 1");
		Assert.Equal(middle, Program.Find("ContactArea").transform.position.y, 4);
		var camera = Program.Find("Camera").transform.position;
		Assert.Equal((0f, middle - 5, -5f), (camera.x, camera.y, camera.z));
	}

	[Fact]
	public void FallEndsTheRunWithTheRetryMenuOrOnATieTheHighScoreMenu()
	{
		Play();
		Run("hit tack BottomColider");
		// The fall destroys both holds and the rope, which Destroy takes out of Engine.Scene at
		// once.
		Assert.DoesNotContain(Engine.Scene, g => new[] { "candy", "tack", "Rope" }.Contains(g.name));
		Assert.True(Program.Find("RetryMenu").activeSelf);
		Assert.False(Program.Find("HighScoreMenu").activeSelf);

		Run("click Retry", "hit candy Rock", "hit candy BottomColider");
		Assert.False(Program.Find("RetryMenu").activeSelf);
		Assert.True(Program.Find("HighScoreMenu").activeSelf);
	}

	[Fact]
	public void SoundButtonTurnsTheSourcesOffAndOnAndTheChoiceIsKept()
	{
		Play();
		AudioSource game = Get<AudioSource>("Game"), yodel = Get<AudioSource>("FlyingYoddle");
		Assert.Equal("On", Get<Image>("Sound").sprite.name);
		Run("click Sound");
		Assert.False(game.enabled || yodel.enabled);
		Assert.Equal("Off", Get<Image>("Sound").sprite.name);
		Run("click Sound");
		Assert.True(game.enabled && yodel.enabled);
		Assert.Equal("On", Get<Image>("Sound").sprite.name);
		// A third click leaves the sound off, and the next run built by Start must come up off.
		Run("click Sound");
		Program.Start();
		Run("click Play");
		Assert.False(Get<AudioSource>("Game").enabled);
		Assert.Equal("Off", Get<Image>("Sound").sprite.name);
		Engine.Broadcast("OnApplicationQuit");
		Assert.Equal(0, PlayerPrefs.GetInt("RunningTime"));
	}

	[Fact]
	public void EscapeTogglesThePauseMenu()
	{
		Play();
		Run("key escape");
		Assert.True(Program.Find("PauseMenu").activeSelf);
		Run("key escape");
		Assert.False(Program.Find("PauseMenu").activeSelf);
	}

	[Fact]
	public void AnAdOnEveryFifthGameStartAfterTheFirst()
	{
		Play();
		var withAd = Enumerable.Range(0, 10)
			.Where(i => Output(() => Run("hit tack BottomColider", "click Retry")).Contains("Ad shown")).ToArray();
		Assert.Equal(2, withAd.Length);
		Assert.Equal(5, withAd[1] - withAd[0]);
	}

	[Fact]
	public void NarrowScreensGetALetterboxAndWideOnesAPillarbox()
	{
		// 600x1600 has aspect 0.375 against the target 9/16 = 0.5625, so the view keeps 0.375 /
		// 0.5625 = 2/3 of the height, centred at y = 1/6.
		Run("screen 600 1600");
		Play();
		var rect = Get<Camera>("Camera").rect;
		Assert.Equal(2 / 3f, rect.height, 4);
		Assert.Equal(1 / 6f, rect.y, 4);
		Assert.Equal((0f, 1f), (rect.x, rect.width));
		// 1600x900 has aspect 1.778, so the width kept is 0.5625 / 1.778 = 0.3164.
		Run("screen 1600 900");
		Play();
		rect = Get<Camera>("Camera").rect;
		Assert.Equal(0.3164f, rect.width, 4);
		Assert.Equal((1 - rect.width) / 2, rect.x, 4);
		Assert.Equal((0f, 1f), (rect.y, rect.height));
		// Screen is static, so the default size is restored for the tests that follow.
		Run("screen 1080 1920");
	}

	[Fact]
	public void ParticlesPlayOnlyUnderTheMountainAndStayAboveTheCamera()
	{
		bool mountain = false, other = false;
		// Seeds are tried in order until both a mountain background and another background have
		// appeared.
		for (var seed = 1; !(mountain && other); seed++)
		{
			Play(seed);
			var isMountain = Get<Image>("Tap").sprite.name == "BACK MOUNTAIN";
			Assert.Equal(isMountain, Get<ParticleSystem>("Particles").isPlaying);
			mountain |= isMountain;
			other |= !isMountain;
		}
		Run("frames 1");
		Assert.Equal(Program.Find("Camera").transform.position.y + 6, Program.Find("Particles").transform.position.y);
	}

	[Fact]
	public void SoftBodyLineFollowsTheRingInsideTheSquare()
	{
		Program.Start();
		// Only the Menu scene is loaded here, and 300 frames give the soft body 6 seconds of game
		// time.
		Run("frames 300");
		var line = Get<LineRenderer>("SoftBody");
		var balls = (VerletBall[])typeof(VerletMain).GetField("balls", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Get<VerletMain>("SoftBody"));
		Assert.Equal(10, line.positionCount);
		for (var i = 0; i < 10; i++)
		{
			Assert.Equal((balls[i].pos.x, balls[i].pos.y), (line.GetPosition(i).x, line.GetPosition(i).y));
			Assert.InRange(balls[i].pos.x, 0, 128);
			Assert.InRange(balls[i].pos.y, 0, 128);
		}
	}
}
