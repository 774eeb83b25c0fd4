using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its time, keys and output in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the example's scene with the example's commands and reads what it prints.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets a freshly loaded scene with its
	/// frame count at zero. The lines printed during loading go to the real console and never reach
	/// a log.
	/// </summary>
	private readonly Host host = new Host();

	/// <summary>
	/// Calls Run directly, so unlike Main a bad command throws and fails the test. The real console
	/// comes back even then.
	/// </summary>
	private string Play(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string command in commands)
			{
				this.host.Run(command);
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// The times at which the engine printed a line ending with what.
	private static float[] Times(string log, string what)
	{
		// The text must fill the rest of the line, so "Logo on" does not match "MainLogo on". The
		// optional \r allows Windows line ends.
		return Regex.Matches(log, @"^ *([\d.]+) " + Regex.Escape(what) + "\r?$", RegexOptions.Multiline)
			.Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
	}

	private static float At(string log, string what)
	{
		float[] times = Times(log, what);
		// Fails with the missing text, then returns the earliest time.
		Assert.True(times.Length > 0, "never printed: " + what);
		return times[0];
	}

	[Fact]
	public void TitleShowsItsPartsInTurnSinksAndStartKeyStartsTheGame()
	{
		// After "wait 33", 1980 frames have run, so the next frame, where Return is down, has time
		// 33.00.
		string log = this.Play("wait 33", "show Title", "press Return", "wait 0.1");
		// Windows of ±0.05 s allow three frames either way.
		Assert.InRange(At(log, "Logo on"), 0.95f, 1.05f);
		Assert.InRange(At(log, "CopyRight on"), 6.95f, 7.05f);
		Assert.InRange(At(log, "PressStart on"), 11.95f, 12.05f);
		Assert.Contains("Title at (0, -64", log);
		foreach (string line in new[] { "Logo destroyed", "CopyRight destroyed", "PressStart destroyed", "Title destroyed", "Kiwi on", "MainCam on", "KingMelon on" })
		{
			Assert.Equal(33f, At(log, line), 2);
		}
	}

	[Fact]
	public void KingTauntsEvery40SecondsAndTheFinalCutsceneSilencesIt()
	{
		// Return is down in the frame at time 0, and the wait goes on to 41.
		string log = this.Play("press Return", "wait 41");
		Assert.InRange(At(log, "NPCMug on"), 39.9f, 40.1f);
		Assert.Matches(@"box at y 597\.6: KingMelon line [1-5]\.\r?\n", log);
		Assert.Contains("NPCSound", log);
		// This wait continues from 41, so the times are counted from the first frame of the test.
		log = this.Play("wait 45");
		float off = At(log, "NPCMug off");
		Assert.InRange(off, 42.5f, 43.5f);
		Assert.InRange(Times(log, "NPCMug on").Single() - off, 39.9f, 40.1f);
		// Hitting the apple with the button held starts the final cutscene; after that, 50 seconds
		// pass without a taunt.
		log = this.Play("hold Mouse0", "stay Apple Kiwi 0.1", "release Mouse0", "wait 50");
		Assert.DoesNotContain("NPCMug on", log);
	}

	[Fact]
	public void OpeningTalkTypesBothLinesOnEAndRunsOnce()
	{
		// One frame of contact starts the talk.
		string log = this.Play("press Return", "stay FirstTalk Kiwi", "wait 1", "show PressE");
		Assert.Contains("KingMelon off", log);
		Assert.Contains("NPCCam on", log);
		Assert.Contains("LowerTextBubble on", log);
		Assert.Contains("box at y 597.6: FirstTalk line 1.", log);
		Assert.Contains("pixelOffset = (0, -180)", log);
		log = this.Play("press E", "wait 1");
		Assert.Contains("KiwiCam on", log);
		Assert.Contains("box at y 18: FirstTalk line 2.", log);
		// The second contact after the talk ends checks that the talk does not start again.
		log = this.Play("press E", "wait 0.1", "stay FirstTalk Kiwi", "wait 1");
		foreach (string line in new[] { "MainCam on", "KiwiMug off", "NPCMug off", "UpperTextBubble off", "LowerTextBubble off", "PCControls on", "KingMelon on" })
		{
			Assert.Contains(line, log);
		}
		Assert.DoesNotContain("NPCCam on", log);
	}

	[Fact]
	public void BeterTalkPutsTheHeroOnItsSpotAndShowsTheGoalBetweenTheLines()
	{
		// KiwiPosition is not added by name in Load; it exists because a script field names it,
		// and it is moved before any frame runs.
		this.host.Find("KiwiPosition").transform.position = new Vector3(5f, 1f, 2f);
		string log = this.Play("press Return", "stay Beter Kiwi", "wait 1", "show Kiwi", "press E", "wait 2.5");
		Assert.Contains("Kiwi at (5, 1, 2)", log);
		Assert.Contains("box at y 597.6: Beter line 1.", log);
		Assert.InRange(At(log, "GoalCam off") - At(log, "GoalCam on"), 1.95f, 2.05f);
		Assert.Equal(At(log, "GoalCam off"), At(log, "KiwiCam on"));
		log = this.Play("wait 1", "press E", "wait 0.1");
		Assert.Contains("box at y 18: Beter line 2.", log);
		Assert.Contains("MainCam on", log);
		Assert.Contains("KingMelon on", log);
	}

	[Fact]
	public void AttackedAppleFallsSendsTheEyesAfterItAndStartsTheFinal()
	{
		// Six frames of contact with the button held, then 18 more. The Apple starts at y 12, set
		// in Load.
		string log = this.Play("press Return", "hold Mouse0", "stay Apple Kiwi 0.1", "wait 0.3", "show Apple", "show Beter");
		Assert.Contains("BeterAuge1 looks at Apple", log);
		Assert.Contains("BeterAuge2 looks at Apple", log);
		Assert.Contains("Final on", log);
		Assert.Contains("DialougeScript (disabled)", log);
		Assert.Matches(@"Apple at \(0, 7\.[67]", log);
	}

	[Fact]
	public void FinalCutsceneRunsItsShotsAndCleansUp()
	{
		// The button is released before the wait so later frames do not attack.
		string log = this.Play("press Return", "hold Mouse0", "stay Apple Kiwi 0.1", "release Mouse0", "wait 12", "show KingMelon1", "show Kiwi", "wait 4");
		float start = At(log, "FinalCam1 on");
		Assert.Equal(start, At(log, "FinalLamps on"));
		Assert.Contains("Cutscene = 1", log);
		Assert.InRange(At(log, "FinalCam2 on") - start, 2.95f, 3.1f);
		Assert.InRange(At(log, "FinalCam3 on") - start, 5.95f, 6.1f);
		Assert.Equal(3, Times(log, "ThunderSound plays").Length);
		Assert.InRange(At(log, "Thunder off") - At(log, "Thunder on"), 1.9f, 2.1f);
		// Accepts any y from 80 to just under 200.
		Assert.Matches(@"KingMelon1 at \(0, (8\d|9\d|1\d\d)\.", log);
		float fall = At(log, "Wilhelm plays");
		Assert.Equal(fall, At(log, "FallingKingMelon on"));
		Assert.Equal(fall, At(log, "KingMelon1 destroyed"));
		float end = At(log, "Credits1 on");
		Assert.InRange(end - fall, 1.95f, 2.1f);
		foreach (string line in new[] { "DoneKingMelon on", "DoneKingMelonGround on", "FinalLamps off", "MainCam on", "Final destroyed" })
		{
			Assert.Equal(end, Times(log, line).Last());
		}
	}

	[Fact]
	public void AttackKillsTheBananaOnce()
	{
		// Kept before the run, because the object leaves the scene once it is destroyed.
		BananeScript banana = this.host.Script<BananeScript>("Banana");
		string log = this.Play("press Return", "hold Mouse0", "stay BananaGround Kiwi 0.5");
		// There are 30 frames of contact with the button held, but only one destruction.
		Assert.Single(Times(log, "Banana destroyed"));
		Assert.Equal(1, banana.Status);
	}

	[Fact]
	public void EyesBlinkEveryFourSeconds()
	{
		// 540 frames, long enough for two blinks at about 4 and 8 seconds.
		string log = this.Play("wait 9");
		float[] shut = Times(log, "BeterAuge1 shows AugenLiedTexture");
		float[] open = Times(log, "BeterAuge1 shows AugenTexture");
		Assert.Equal(2, shut.Length);
		Assert.InRange(shut[0], 3.95f, 4.05f);
		Assert.InRange(open[0] - shut[0], 0.15f, 0.25f);
		Assert.InRange(shut[1] - open[0], 3.95f, 4.05f);
	}

	[Fact]
	public void FeetStepOnlyOnGround()
	{
		// Three one-frame contacts; the Banana is not ground, so two steps are expected.
		string log = this.Play("enter Feet Ground", "enter Feet Banana", "enter Feet Ground");
		Assert.Equal(2, Times(log, "FootStep plays").Length);
	}

	[Fact]
	public void GrassRustlesAtMostEvery03SecondsWhileAMoveKeyIsHeld()
	{
		// One second of grass with D held, then one second without it; every rustle must fall in
		// the first second.
		string log = this.Play("hold D", "stay Grass Kiwi 1", "release D", "stay Grass Kiwi 1");
		float[] rustles = Times(log, "Rustle plays");
		Assert.InRange(rustles.Length, 3, 4);
		Assert.All(rustles.Zip(rustles.Skip(1), (a, b) => b - a), gap => Assert.True(gap >= 0.29f));
		Assert.All(rustles, time => Assert.True(time < 1f));
	}

	[Fact]
	public void LongFallsCostHealthAndTheLastStartsTheLevelOver()
	{
		// A fall of about 0.5 s stays under the limit of 7 in KiwiScript, so no damage is
		// expected. The later 0.8 s falls go over it.
		string log = this.Play("press Return", "leave Feet Ground", "wait 0.5", "stay Feet Ground", "show Kiwi");
		Assert.Contains("Kiwi cross-fades to Fall", log);
		Assert.DoesNotContain("AUTSCH", log);
		Assert.Contains("OnGround = 1", log);
		log = this.Play("leave Feet Ground", "wait 0.8", "stay Feet Ground", "show Kiwi");
		Assert.Contains("log: AUTSCH", log);
		Assert.Contains("KiwiAutschSound plays", log);
		Assert.Contains("HP = 2", log);
		Assert.Contains("Jump = 3", log);
		Assert.Contains("Gravitation = 0.8", log);
		Assert.Contains("HitWait = 3", log);
		Assert.Contains("velocity = (0, 0, 0)", log);
		// Two more long falls take HP from 2 to 0. The extra 0.1 s lets the reload happen, and
		// Title is then switched on in the new scene.
		log = this.Play("leave Feet Ground", "wait 0.8", "stay Feet Ground", "leave Feet Ground", "wait 0.8", "stay Feet Ground", "wait 0.1");
		Assert.Contains("level 0 loaded", log);
		Assert.True(At(log, "Title on") >= At(log, "level 0 loaded"));
	}

	[Fact]
	public void NothingIsHitWithoutTheMouseButtonAndNoLandingCountsWhileAttacking()
	{
		// The apple and banana are touched without the button. The button is then held through a
		// one-second fall, and no fall animation or damage must follow.
		string log = this.Play("press Return", "stay Apple Kiwi 0.2", "stay BananaGround Kiwi 0.2", "hold Mouse0", "wait 0.1", "leave Feet Ground", "wait 1", "stay Feet Ground");
		Assert.DoesNotContain("Final on", log);
		Assert.DoesNotContain("Banana destroyed", log);
		Assert.DoesNotContain("Fall", log);
		Assert.DoesNotContain("AUTSCH", log);
	}
}
