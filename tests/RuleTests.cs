using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Play;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SequenceRules {
	[Fact]
	public void EnterRunsOnceThenLoopUntilTimeOrExit() {
		List<string> seen = new List<string>();
		Sequence seq = new Sequence();
		// Six Updates yield the first event's enter, five loops and its exit. The second event's
		// Loop, which calls Exit, first runs on the seventh Update, so enable is still true after
		// six and false after seven.
		seq.Add(new SeqEvent { Time = 0.09f, Enter = () => seen.Add("enter"), Loop = () => seen.Add("loop"), Exit = () => seen.Add("exit") });
		seq.Add(new SeqEvent { Loop = () => seq.Exit() });
		seq.Start();
		for (int i = 0; i < 6; ++i) seq.Update();
		Assert.Equal(new[] { "enter", "loop", "loop", "loop", "loop", "loop", "exit" }, seen);
		Assert.True(seq.enable);
		seq.Update();
		Assert.False(seq.enable);
	}

	[Fact]
	public void AgainRepeatsAnEventAndSkipJumpsAhead() {
		int a = 0, b = 0, c = 0;
		Sequence seq = new Sequence();
		// Exit calls Again while a is below 3, which reruns the first event until a reaches 3.
		// Skip(2) then jumps past b's event, so b stays 0 and c becomes 1.
		seq.Add(new SeqEvent { Time = 0.02f, Enter = () => a++, Exit = () => { if (a < 3) seq.Again(); else seq.Skip(2); } });
		seq.Add(new SeqEvent { Enter = () => b++ });
		seq.Add(new SeqEvent { Enter = () => c++ });
		seq.Start();
		for (int i = 0; i < 6; ++i) seq.Update();
		Assert.Equal(new[] { 3, 0, 1 }, new[] { a, b, c });
	}
}

public class PenRules {
	[Fact]
	public void SpinIsClampedAndFrontOrBackStopAtTheirTarget() {
		BodySpinner spinner = new BodySpinner();
		// Speed is clamped to ±1500: adding 2000 gives 1500, and adding −4000 gives −1500.
		spinner.AddSpin(2000f);
		Assert.Equal(1500f, spinner.Speed);
		spinner.AddSpin(-4000f);
		Assert.Equal(-1500f, spinner.Speed);
		spinner.Cur = 0f;
		// From Cur 0, Front turns to 180 and Back turns to 0; in each case Speed is 0 once the
		// target is reached within 60 Updates.
		spinner.Front();
		for (int i = 0; i < 60; ++i) spinner.Update();
		Assert.Equal(new[] { 180f, 0f }, new[] { spinner.Cur, spinner.Speed });
		spinner.Back();
		for (int i = 0; i < 60; ++i) spinner.Update();
		Assert.Equal(new[] { 0f, 0f }, new[] { spinner.Cur, spinner.Speed });
	}

	[Fact]
	public void APoseMovesToItsTargetThenSwingsAroundIt() {
		MoveSwing body = new MoveSwing();
		PoseBody pose = new PoseBody(body);
		pose.Pose(1);
		// Pose(1) moves curRot.x toward 15: it lies between 6 and 8 after 15 Updates and is
		// exactly 15 after 31. The swing then brings z to just under 2.
		for (int i = 0; i < 15; ++i) body.Update();
		Assert.InRange(body.curRot.x, 6f, 8f);
		for (int i = 0; i < 16; ++i) body.Update();
		Assert.Equal(15f, body.curRot.x);
		for (int i = 0; i < 15; ++i) body.Update();
		Assert.InRange(body.curRot.z, 1.9f, 2f);
	}

	[Fact]
	public void TurningDragsSpinClockwisePositiveAndAnticlockwiseNegative() {
		foreach (int side in new[] { 1, -1 }) {
			Pen pen = Playing();
			// Moving up and then sideways by 100 px is a turning drag. A move to the right must
			// give positive spin and a move to the left negative spin.
			Run("press 480 200", "move 480 300 0.1", "move " + (480 + side * 100) + " 300 0.1", "release");
			Assert.Equal(side, System.Math.Sign(pen.GetSpin()));
		}
	}

	[Fact]
	public void SwipesAreClampedTo100AndPushOnlyBelowSpeed8() {
		Pen pen = Playing();
		// The flick covers 400 px but is clamped to 100, which gives a z speed between 3 and 3.4.
		// At a speed of 9, above 8, the same flick adds nothing.
		string[] flick = { "press 480 100", "move 480 500 0.05", "wait 0.1", "release", "wait 0.1" };
		Run(flick);
		Assert.InRange(pen.rigidbody.velocity.z, 3f, 3.4f);
		pen.rigidbody.velocity = new Vector3(0f, 0f, 9f);
		Run(flick);
		Assert.InRange(pen.rigidbody.velocity.z, 8f, 9f);
	}

	[Fact]
	public void MagnetsPullAndPushFishByColour() {
		Pen pen = Playing();
		// The penguin and the spawned fish share z −2, so Gap measures only the x distance; the
		// scene's own red fish stays 6 away.
		Put(pen, 0f, -2f);
		Run("wait 0.1");
		Fish far = Find<Fish>("FishRed");
		Fish red = Spawn("FishRed", 3f);
		Fish blue = Spawn("FishBlue", -1.5f);
		Message.Send(Message.EMsg.MagnetBlue);
		Run("wait 2");
		Assert.Equal(6f, Vector3.Distance(pen.transform.position, far.transform.position), 1);
		// Under the blue magnet the red fish at x 3 is pulled inside 2.8 and the blue fish at −1.5
		// is pushed beyond 1.52; the red magnet reverses both.
		Assert.True(Gap(pen, red) < 2.8f);
		Assert.True(Gap(pen, blue) > 1.52f);
		Fish redNear = Spawn("FishRed", 1.5f);
		Fish blueFar = Spawn("FishBlue", -3f);
		Message.Send(Message.EMsg.MagnetRed);
		Run("wait 2");
		Assert.True(Gap(pen, redNear) > 1.52f);
		Assert.True(Gap(pen, blueFar) < 2.8f);
	}

	static Fish Spawn(string prefab, float x) {
		Object fish = Object.Instantiate(Resources.Load(prefab), new Vector3(x, 0f, -2f), Quaternion.identity);
		return ((GameObject)fish).GetComponent<Fish>();
	}

	static float Gap(Pen pen, Fish fish) {
		return Mathf.Abs(fish.transform.position.x - pen.transform.position.x);
	}
}

public class StageRules {
	[Fact]
	public void PathProjectionStaysOnTheSegment() {
		Vector3 a = Vector3.zero, b = new Vector3(0f, 0f, 10f);
		// Points before a and past b clamp to the segment's ends, and a point beside it lands at z
		// 4.
		Assert.Equal(a, PathCtrl.ProjectPointOnLineSegment(a, b, new Vector3(3f, 0f, -2f)));
		Assert.Equal(new Vector3(0f, 0f, 4f), PathCtrl.ProjectPointOnLineSegment(a, b, new Vector3(3f, 0f, 4f)));
		Assert.Equal(b, PathCtrl.ProjectPointOnLineSegment(a, b, new Vector3(-3f, 0f, 12f)));
	}

	[Fact]
	public void ARepeatedDiveIsIgnoredAndAFallNeverInterruptsADive() {
		Playing();
		// Two Dives and a PenDown within one frame must give a single Splash and no Down sound.
		Message.Send(Message.EMsg.Dive);
		Message.Send(Message.EMsg.Dive);
		Message.Send(Message.EMsg.PenDown);
		string said = Run("wait 0.1");
		Assert.Single(Regex.Matches(said, "sound Splash"));
		Assert.DoesNotContain("sound Down", said);
	}

	[Fact]
	public void FishTouchedOutsidePlayAreNotCounted() {
		Load(3);
		// One second in, play has not started, so touching the fish sends GotFish but neither
		// counts nor removes it.
		Run("wait 1");
		Fish fish = Find<Fish>("FishRed");
		Put(Objs.pen.Instance, 0f, fish.transform.position.z);
		string said = Run("wait 0.2");
		Assert.Contains("SendMsg GotFish", said);
		Assert.Equal(0, Values.fishCnt);
		Assert.False(fish == null);
	}

	[Fact]
	public void AJumpDuringAMagnetNeitherRestartsNorSwitchesIt() {
		Pen pen = Playing();
		pen.AddSpin(-800f);
		Put(pen, 0f, 31f);
		Run("wait 0.1");
		Assert.True(Values.magnetRed);
		Put(pen, 0f, 28f);
		Run("wait 2");
		// The second jump, spun to 3000, sends Jump but keeps the red magnet. Red is still on 5.7
		// s after the first jump and off 0.4 s later, so the first jump's timer was not restarted.
		pen.AddSpin(3000f);
		Put(pen, 0f, 31f);
		string said = Run("wait 3.6");
		Assert.Contains("SendMsg Jump", said);
		Assert.True(Values.magnetRed);
		Run("wait 0.4");
		Assert.False(Values.magnetRed || Values.magnetBlue);
	}

	[Fact]
	public void MagnetMessagesForceAFiveSecondMagnet() {
		Playing();
		Message.Send(Message.EMsg.MagnetRed);
		Run("wait 4.9");
		Assert.True(Values.magnetRed);
		// A MagnetBlue message replaces red and lasts five seconds: it is on at 4.9 s and off by
		// 5.1 s.
		Message.Send(Message.EMsg.MagnetBlue);
		Run("wait 4.9");
		Assert.True(Values.magnetBlue && !Values.magnetRed);
		Run("wait 0.2");
		Assert.False(Values.magnetBlue);
	}

	[Fact]
	public void AStageIsClearedFrom50Fish() {
		Values.fishCnt = 49;
		Assert.False(Values.IsStageCleared);
		Values.fishCnt = 50;
		Assert.True(Values.IsStageCleared);
	}

	[Fact]
	public void TheResultCountsUpToTheCatch() {
		Pen pen = Playing();
		Values.fishCnt = 5;
		Put(pen, 19f, 40f);
		TextMesh count = Find<TextMesh>("GUI Camera/text2");
		List<string> shown = new List<string>();
		// Over 600 single frames, each new visible text is recorded, so the count must show 0 to 5
		// once each.
		for (int i = 0; i < 600; ++i) {
			Run("wait 0");
			if (count.renderer.enabled && (shown.Count == 0 || shown[shown.Count - 1] != count.text)) shown.Add(count.text);
		}
		Assert.Equal(new[] { "0", "1", "2", "3", "4", "5" }, shown);
	}

	[Fact]
	public void UnderFiftyFishTheResultSkipsTheClear() {
		Pen pen = Playing();
		Values.fishCnt = 49;
		Put(pen, 19f, 40f);
		// With 49 fish the count runs but there is no Clear sound, no text3 and no progress, and
		// the game returns to the Menu within 14 s.
		string said = Run("wait 13");
		Assert.Contains("sound FishCnt", said);
		Assert.DoesNotContain("sound Clear", said);
		Assert.False(Find<Renderer>("GUI Camera/text3").enabled);
		Assert.Equal(0, Values.ClearedStage);
		Run("wait 1");
		Assert.Equal("Menu", Host.scene);
	}

	[Fact]
	public void ClearingAnEarlierStageNeverLowersTheProgress() {
		Pen pen = Playing();
		// Clearing stage 1 while progress is already 2 leaves it at 2.
		Values.ClearedStage = 2;
		Values.fishCnt = 50;
		Put(pen, 19f, 40f);
		Run("wait 1");
		Assert.Equal(2, Values.ClearedStage);
	}
}

public class MenuRules {
	[Fact]
	public void AllStagesClearedOpensEveryButtonAndSelectsTheLast() {
		Load(1);
		// Progress is set before the first frame, so the menu opens with every button enabled and
		// the ring on the last one.
		Values.ClearedStage = 2;
		Run("wait 0.1");
		Assert.True(Find<SelButton>("SelButton2").enable);
		Assert.Equal("SelRing2", SelectedRing());
	}
}
