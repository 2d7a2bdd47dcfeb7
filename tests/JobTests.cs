/*
 * Runs each job of the game end to end, as a player meets it. Every test starts from Play.Load or
 * Play.Playing, which reset the host and the shared Values, then drives the game with typed
 * commands such as wait, click, tap, press, move, release and key. Checks go against the scene
 * name, the Values flags, the objects in the world and the lines printed meanwhile. Those lines
 * include "sound X" from AudioSource.Play and "sound X stop", which AudioSource.Stop prints only
 * for a source that was playing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// One test a job, as a player meets it.
public class Jobs {
	[Fact]
	public void LaunchGoesToTheMenuWithItsMusicAndKeepsTheLoadedObjects() {
		Load(0);
		string said = Run("wait 1");
		Assert.Equal("Menu", Host.scene);
		Assert.Contains("sound BgmMenu", said);
		Assert.Contains("ad hidden", said);
		// The penguin is captured before the scene change, so Assert.Same can prove that loading
		// Stage1 keeps the very same instance.
		Pen pen = Objs.pen.Instance;
		Run("click StartButton", "wait 1");
		Assert.Equal("Stage1", Host.scene);
		Assert.Same(pen, Objs.pen.Instance);
		foreach (string kept in new[] { "Pen(Clone)", "SE(Clone)", "BGM(Clone)", "AdMob(Clone)" }) {
			// Assert.Single requires exactly one object of each name, so the scene load must
			// neither drop nor duplicate a kept object.
			Assert.Single(Host.objects, o => o.name == kept);
		}
	}

	[Fact]
	public void StageSelectMovesTheRingToOpenButtonsOnly() {
		Load(1);
		Run("wait 0.1");
		Assert.Equal("SelRing1", SelectedRing());
		// On a fresh menu SelButton2 is not open, so clicking it plays no Select sound and leaves
		// the ring on SelRing1.
		Assert.DoesNotContain("sound Select", Run("click SelButton2"));
		Assert.Equal("SelRing1", SelectedRing());
		Assert.Contains("sound Select", Run("click SelButton0"));
		Assert.Equal("SelRing0", SelectedRing());
	}

	[Fact]
	public void StartButtonFlashesThenLoadsTheSelectedStage() {
		Load(1);
		Run("wait 0.1", "click SelButton0");
		// After 0.4 s the game is still in the Menu, and 0.2 s later it is in the Tutorial, so the
		// load happens between 0.4 and 0.6 s after the click.
		string said = Run("click StartButton", "wait 0.4");
		Assert.Contains("sound BtnClick", said);
		Assert.Contains("sound BgmMenu stop", said);
		Assert.Equal("Menu", Host.scene);
		Run("wait 0.2");
		Assert.Equal("Tutorial", Host.scene);
	}

	[Fact]
	public void BackButtonLeavesTheTutorialOrAStageAndQuitsTheMenu() {
		foreach (int scene in new[] { 2, 3 }) {
			Load(scene);
			// The tap at (40, 600) is taken as the back button in both the Tutorial (2) and Stage1
			// (3).
			Run("wait 0.5", "tap 40 600", "wait 0.1");
			Assert.Equal("Menu", Host.scene);
		}
		// Left during the tutorial's magnet: its music, magnet and play end with it.
		Load(2);
		// After 26 s the tutorial's own script has switched the blue magnet on, so leaving now
		// tests that the magnet is ended.
		Run("wait 26");
		Assert.True(Values.magnetBlue);
		Assert.Contains("sound PercLoop stop", Run("tap 40 600", "wait 0.1"));
		Assert.False(Values.playing || Values.magnetBlue);
		Assert.False(Objs.pen.Instance.transform.FindChild("Capsule").renderer.enabled);
		// A tap away from the back button in the Menu must not quit; only the second back tap sets
		// Host.quit.
		Run("tap 480 320", "wait 0.1");
		Assert.False(Host.quit);
		Run("tap 40 600", "wait 0.1");
		Assert.True(Host.quit);
	}

	[Fact]
	public void IntroShowsReadyThenGoStartsPlay() {
		Load(3);
		Run("wait 1");
		TextMesh text = Find<TextMesh>("Text3D");
		Assert.Equal("Ready!", text.text);
		Assert.False(Values.playing);
		// Ready! shows at 1 s and GO! by 3 s, and play and the BGM1 music start only with GO!.
		string said = Run("wait 2");
		Assert.Equal("GO!", text.text);
		Assert.True(Values.playing);
		Assert.Contains("sound BGM1", said);
	}

	[Fact]
	public void SwipeUpSlidesThePenguinForward() {
		Pen pen = Playing();
		Vector3 from = pen.transform.position;
		// Moving from y 100 to y 200 over 0.3 s with x fixed is an upward swipe, so z must grow by
		// more than 1 while x stays equal to one decimal place.
		Run("press 480 100", "move 480 200 0.3", "release", "wait 0.5");
		Vector3 to = pen.transform.position;
		Assert.True(to.z - from.z > 1f);
		Assert.Equal(from.x, to.x, 1);
	}

	[Fact]
	public void TouchingFishWhilePlayingCatchesAndCountsThem() {
		Playing();
		int before = Fishes();
		string said = Run("press 480 100", "move 480 200 0.3", "release", "wait 2");
		Assert.True(Values.fishCnt > 0);
		// Each caught fish is removed from the world, so the Fish count drops by exactly fishCnt.
		Assert.Equal(before - Values.fishCnt, Fishes());
		Assert.Contains("sound Fish", said);
		Assert.Equal(Values.fishCnt.ToString(), Objs.pen.Instance.GetComponentInChildren<TextMesh>().text);
	}

	static int Fishes() {
		return Host.objects.Count(o => o.GetComponent<Fish>() != null);
	}

	[Fact]
	public void JumperBouncesAndASpinOver500StartsTheBlueMagnetForItsTime() {
		Pen pen = Playing();
		pen.AddSpin(800f);
		// Put sets y to 0.05, so the later check y > 0.1 shows the jumper lifted the penguin; the
		// spin of 800 is above the 500 named in the test.
		Put(pen, 0f, 31f);
		string said = Run("wait 0.2");
		Assert.True(pen.transform.position.y > 0.1f);
		Assert.True(Values.magnetBlue);
		Assert.Contains("sound Magnet", said);
		Assert.Contains("sound PercLoop", said);
		said = Run("wait 6");
		Assert.False(Values.magnetBlue);
		Assert.Contains("sound BGM1", said);
	}

	[Fact]
	public void DroppingIntoTheSeaStopsPlayAndRespawnsAtTheNearestDirector() {
		Pen pen = Playing();
		// x 10 lies off the course, so the penguin drops into the sea; it must respawn at (0, 40)
		// facing 90°.
		Put(pen, 10f, 44f);
		string said = Run("wait 1");
		foreach (string seen in new[] { "SendMsg PenDown", "SendMsg Dive", "sound Splash", "ad shown" }) Assert.Contains(seen, said);
		Assert.False(Values.playing);
		Run("wait 2.5");
		Assert.True(Values.playing);
		Assert.Equal(0f, pen.transform.position.x, 2);
		Assert.Equal(40f, pen.transform.position.z, 2);
		Assert.Equal(90f, pen.transform.eulerAngles.y, 0);
	}

	[Fact]
	public void CameraFollowsThePenguinAndTurnsNearTheEndOfASegment() {
		Pen pen = Playing();
		Put(pen, 0f, 20f);
		Run("wait 0.1");
		Transform cam = GameObject.Find("Main Camera").transform;
		Assert.Equal(0f, Values.camAngle, 1);
		// With the penguin at z 20, the camera sits 6 units behind it at z 14 while camAngle is
		// still 0.
		Assert.Equal(14f, cam.position.z, 1);
		Put(pen, 0f, 36f);
		Run("wait 3");
		Assert.Equal(90f, Values.camAngle, 1);
		Assert.True(cam.eulerAngles.y > 80f);
		Assert.True(pen.transform.eulerAngles.y > 80f);
	}

	[Fact]
	public void FishGenReleasesItsFishNearThePenguinAndTheyGo() {
		Pen pen = Playing();
		FishGen gen = Find<FishGen>("FishGen");
		Run("wait 2");
		Assert.Equal(10, gen.fishCount);
		Put(pen, 0f, 30f);
		List<int> released = new List<int>();
		// Each "wait 0" is counted as one frame, 25 * 60 = 1500 in all, and a frame in which
		// fishCount fell is recorded as a release.
		for (int frame = 0; frame < 25 * 60; ++frame) {
			int left = gen.fishCount;
			Run("wait 0");
			if (gen.fishCount < left) released.Add(frame);
		}
		Assert.Equal(10, released.Count);
		// Zip with Skip(1) pairs each release with the next, so this asks that releases be at
		// least 30 frames apart.
		Assert.True(released.Zip(released.Skip(1), (a, b) => b - a).Min() >= 30);
		Assert.Equal(10, Host.objects.Count(o => o.name.EndsWith("(Clone)") && o.GetComponent<Fish>() != null));
		Run("wait 6");
		Assert.True(Host.objects.Count(o => o.name.EndsWith("(Clone)") && o.GetComponent<Fish>() != null) < 10);
		Fish overSea = Find<Fish>("FishRed");
		// A fish moved to x 10, over the sea, must be destroyed within a second; the engine's ==
		// null reports the destroyed object.
		Put(overSea, 10f, 0f);
		Run("wait 1");
		Assert.True(overSea == null);
	}

	[Fact]
	public void GoalWith50FishClearsTheStageAndOpensTheNext() {
		Pen pen = Playing();
		Values.fishCnt = 50;
		// fishCnt is set straight to 50, and the penguin is placed at (19, 40) so that it reaches
		// the goal.
		Put(pen, 19f, 40f);
		string said = Run("wait 10.5");
		Assert.Contains("SendMsg Goal", said);
		Assert.False(Values.playing);
		Assert.Equal("50", Find<TextMesh>("GUI Camera/text2").text);
		Assert.True(Find<Renderer>("GUI Camera/text3").enabled);
		Assert.True(Find<ParticleSystem>("GUI Camera/Fireworks0").isPlaying);
		Assert.Equal(1, Values.ClearedStage);
		// Progress is stored in PlayerPrefs.txt as well as in Values.
		Assert.Contains("ClearedStage=1", File.ReadAllText("PlayerPrefs.txt"));
		Run("wait 7");
		Assert.Equal("Menu", Host.scene);
		Assert.True(Find<SelButton>("SelButton2").enable);
		Assert.Equal("SelRing2", SelectedRing());
	}

	[Fact]
	public void TutorialPlaysItselfThroughToTheMenu() {
		Load(2);
		string said = Run("wait 25");
		Assert.Contains("SendMsg GotFish", said);
		Assert.Equal(1, Values.fishCnt);
		Assert.True(Values.magnetBlue);
		Run("wait 6");
		Assert.Equal("No Fish, No Life", Find<TextMesh>("Text").text);
		Run("wait 4");
		Assert.Equal("Menu", Host.scene);
	}

	[Fact]
	public void QInAStageWritesAScreenshot() {
		// The old file is deleted first, so File.Exists proves that this run wrote it.
		File.Delete("screenshot.png");
		Load(3);
		Run("wait 0.1", "key Q");
		Assert.True(File.Exists("screenshot.png"));
	}
}
