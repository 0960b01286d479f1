/*
 * Plays the title scene (0) and the beanstalk scenes (1 and 3) through typed commands, then checks
 * animations, transforms, masses and shared flags. Unlike the balance tests, each test opens its
 * own scene, either directly with Host.Start or through GrowTrunk, which also waits out the 2.5 s
 * opening and grows level 1's trunk. GrowBranch then picks a length and a weight and waits 6 s for
 * the branch. Waits add up, so each time checked is the sum of the waits before it.
 */
using UnityEngine;
using Xunit;

/// <summary>The title and the beanstalk scenes: what the player does there, then the rules it rests on.</summary>
public class BeanstalkTests : Play {
	[Fact]
	public void SpaceOnTheTitlePlaysAndLoadsTheFirstScene() {
		Host.Start(0);
		// The camera intro plays at 1 s and the title animation at 4 s; the fade is nearly full at
		// 8.4 s, and by 8.7 s level 3's root is loaded and the music is playing.
		Do("key Space", "wait 1");
		Assert.Equal("CameraIntro", Get<Animation>("Main Camera").playing);
		Do("wait 3");
		Assert.Equal("Title_anim", Get<Animation>("Title").playing);
		Do("wait 4.4");
		Assert.True(Get<iTween.CameraFade>("iTween Camera Fade").amount > 0.85f);
		Do("wait 0.3");
		Assert.NotNull(Get("Levels/Level3/Root"));
		Assert.True(Get<AudioSource>("BGSound").isPlaying);
	}

	[Fact]
	public void OpeningFadesInAndJackWavesButMayNotClimb() {
		Host.Start(1);
		// At 0.02 s the camera is still off; by 1.02 s it is on and the fade is midway, between
		// 0.3 and 0.6.
		Do("wait 0.02");
		Assert.False(Get<Camera>("Main Camera").enabled);
		Do("wait 1");
		Assert.True(Get<Camera>("Main Camera").enabled);
		float amount = Get<iTween.CameraFade>("iTween Camera Fade").amount;
		Assert.InRange(amount, 0.3f, 0.6f);
		// At 2.12 s Jack waves and may not move; at 4.12 s he idles and the fade has cleared to 0.
		Do("wait 1.1");
		Assert.Equal("wave", Get<Animation>("Jack_Animations").playing);
		Assert.False(Get<JackClimb>("Jack_Animations").moveEnable);
		Do("wait 2");
		Assert.Equal("idle", Get<Animation>("Jack_Animations").playing);
		Assert.Equal(0f, Get<iTween.CameraFade>("iTween Camera Fade").amount);
	}

	[Fact]
	public void TheCanFollowsTheMouseAndPours() {
		Host.Start(1);
		Do("wait 2.5", "point " + Root, "wait 0.1");
		// The can and the caterpillar picture follow to the same x and y, at depths -20 and -30.
		Near(new Vector3(0, 5, -20), Get("Water Can").transform.position);
		Near(new Vector3(0, 5, -30), Get("Caterpillar_pic").transform.position);
		Do("click", "wait 0.6");
		// 0.6 s after the click the can leans 45 degrees and pours; by 1.6 s the water has stopped
		// and by 2.6 s the can is upright.
		Assert.Equal(45f, Get("Water Can").transform.rotation.eulerAngles.z, 1f);
		Assert.True(Get<ParticleEmitter>("Water Can/Water").emit);
		Do("wait 1");
		Assert.False(Get<ParticleEmitter>("Water Can/Water").emit);
		Do("wait 1");
		Assert.Equal(0f, Get("Water Can").transform.rotation.eulerAngles.z, 1f);
	}

	[Fact]
	public void TheTrunkGrowsAndReadiesTheBranches() {
		Host.Start(1);
		Do("wait 2.5", "point " + Root, "click", "wait 0.9");
		// 0.9 s after the click the trunk model still has its start scale 0.5; at 1.6 s it lies
		// between 0.6 and 1.9, and by 4.6 s it has reached 2.
		Assert.Equal(0.5f, Get(Root + "/model").transform.localScale.z);
		Do("wait 0.7");
		Assert.InRange(Get(Root + "/model").transform.localScale.z, 0.6f, 1.9f);
		Do("wait 3");
		Assert.Equal(2f, Get(Root + "/model").transform.localScale.z, 0.01f);
		Assert.Equal(1f, Get<Rigidbody>(Root).mass, 0.01f);
		Near(new Vector3(0, 50, 0), Get<Rigidbody>(Root).centerOfMass);
		Near(new Vector3(0, 50, 0), Get<BoxCollider>(Root).center);
		Near(new Vector3(1, 1, 1), Get(Branch).transform.localScale);
		Assert.False(Get<BoxCollider>(Root).enabled);
		Assert.True(Get<ParticleEmitter>(Branch + "/Glow/Sparkle").emit);
		Assert.True(Grow.StalkReady);
		Assert.True(Get<JackClimb>("Jack_Animations").moveEnable);
	}

	[Fact]
	public void ChosenLengthAndWeightShapeTheBranch() {
		GrowTrunk();
		Do("point " + Branch, "click");
		// Clicking the branch stops Jack from moving until a length and a weight are chosen; long
		// and normal give mass 2 and a model height scale of 2 after 6 s.
		Assert.False(Get<JackClimb>("Jack_Animations").moveEnable);
		Do("point long", "click", "point normal", "click", "wait 6");
		Assert.Equal(2f, Get<Rigidbody>(Branch).mass, 0.01f);
		Assert.Equal(1f, Get(Branch).transform.localScale.x);
		Assert.Equal(2f, Get(Branch + "/model").transform.localScale.y, 0.01f);
		Assert.Equal("Open", Get<Animation>(Branch + "/Pod").playing);
		Assert.Equal("long_0", Get<Renderer>("longButton").material.mainTexture.name);
		Assert.True(Get<JackClimb>("Jack_Animations").moveEnable);
		// The icons are reset: a stray click changes nothing.
		Do("point heavy", "click");
		Assert.Equal(2f, Get<Rigidbody>(Branch).mass, 0.01f);
	}

	[Fact]
	public void JackClimbsToTheGrownTipAndFollowsIt() {
		GrowTrunk();
		GrowBranch("medium", "light");
		Do("key Space", "wait 5");
		// After 5 s of climbing Jack stands at the grown model's CrawlStartPoint, and the joint on
		// the MassPoint copy holds the branch's rigidbody.
		Vector3 tip = Get(Branch + "/model/CrawlStartPoint").transform.position;
		Near(tip, Get("Jack_Animations").transform.position);
		Assert.Equal(Get<Rigidbody>(Branch), Get<FixedJoint>("MassPoint(Clone)").connectedBody);
	}

	[Fact]
	public void LongBranchesWinEachLevelThenTheNextSceneLoads() {
		GrowTrunk();
		GrowBranch("long", "normal");
		Do("key Space", "wait 20");
		// After 20 s level 1 is won: level 2 is current, Jack and the cloud stand at level 2's
		// marks, the camera is at y 470 and level 1's platform is gone.
		Assert.Equal(2, Get<Controller>("Controller").curLevelNum);
		Near(Get("Levels/Level2/JackStartPos").transform.position, Get("Jack_Animations").transform.position);
		Near(Get("Levels/Level2/LevelCloudPos").transform.position, Get("Levels/Level2/LevelCloud").transform.position);
		Assert.Equal(470f, Get("Main Camera").transform.position.y, 0.1f);
		Assert.Null(Get("Levels/Level1/Platform"));
		Assert.NotNull(Get("CloudParticle(Clone)"));
		for (int level = 2; level <= 3; level++) {
			// Later levels grow without reopening the scene; the root click and the 3.5 s wait
			// match GrowTrunk, minus Host.Start and the 2.5 s opening.
			Do("point Levels/Level" + level + "/Root", "click", "wait 3.5");
			GrowBranch("long", "normal", "Levels/Level" + level + "/Root/Branches/TargetBranch");
			Do("key Space", "wait 20");
		}
		// Winning level 3 moves on to scene 2 at level 1, with Jack back at (-60, 0, 0).
		Assert.Equal(2, Controller.curSceneNum);
		Assert.Equal(1, Get<Controller>("Controller").curLevelNum);
		Near(new Vector3(-60, 0, 0), Get("Jack_Animations").transform.position);
	}

	[Fact]
	public void AShortBranchFailsAndTheResetIconRestoresTheLevel() {
		GrowTrunk();
		GrowBranch("short", "light");
		Do("key Space", "wait 5");
		// A short, light branch has failed by 5 s: the reset icon shows at level 1's mark and
		// branch changes are locked.
		Assert.True(Get<Renderer>("ResetIcon").enabled);
		Near(Get("Levels/Level1/ResetIconPos").transform.position, Get("ResetIcon").transform.position);
		Assert.False(Grow.EnableBranchChange);
		Do("point ResetIcon", "click", "wait 1.5");
		// 1.5 s after the reset both growths are undone, back to the start sizes 0.5 and 0.2 and a
		// zero branch scale.
		Near(new Vector3(-60, 0, 0), Get("Jack_Animations").transform.position);
		Assert.False(Get<Grow>(Root).ifGrown);
		Assert.False(Get<Grow>(Branch).ifGrown);
		Assert.Equal(0.5f, Get(Root + "/model").transform.localScale.z, 0.01f);
		Assert.Equal(0.2f, Get(Branch + "/model").transform.localScale.y, 0.01f);
		Near(Vector3.zero, Get(Branch).transform.localScale);
		Assert.False(Get<ParticleEmitter>(Branch + "/Glow/Sparkle").emit);
		Assert.False(Get<Renderer>("ResetIcon").enabled);
		Assert.True(Get<Renderer>("Water Can/Model").enabled);
	}

	[Fact]
	public void TheCaterpillarEatsAGrownBranchAfterScene2() {
		// Scene 3 is used because the caterpillar appears only after scene 2; hovering a grown
		// branch swaps the can model for the caterpillar picture, and moving away swaps them back.
		GrowTrunk(3);
		GrowBranch("long", "heavy");
		Do("point " + Branch, "wait 0.1");
		Assert.True(Get<Renderer>("Caterpillar_pic").enabled);
		Assert.False(Get<Renderer>("Water Can/Model").enabled);
		Do("point JackStartPos", "wait 0.1");
		Assert.False(Get<Renderer>("Caterpillar_pic").enabled);
		Assert.True(Get<Renderer>("Water Can/Model").enabled);
		Do("point " + Branch, "wait 0.1", "click", "wait 1.5");
		// 1.5 s after the click the caterpillar is eating; 3 s later the branch is back to model
		// height 0.2, its mass is near 0.001 and its pod is closed, while finalMass and the x
		// scale stay 1.
		Assert.Equal("eating", Get<Animation>("Caterpillar_model").playing);
		Do("wait 3");
		Assert.Equal(0.2f, Get(Branch + "/model").transform.localScale.y, 0.01f);
		Assert.Equal(0.001f, Get<Rigidbody>(Branch).mass, 0.01f);
		Assert.Equal(1f, Get<Grow>(Branch).finalMass);
		Assert.Equal(1f, Get(Branch).transform.localScale.x);
		Assert.Equal("Close", Get<Animation>(Branch + "/Pod").playing);
		Assert.False(Get<Grow>(Branch).ifGrown);
		// The head ends where CrawlEndPoint stood on the grown branch.
		Near(new Vector3(0, 100, 0), Get("Caterpillar_head").transform.position);
		Assert.True(Get<Renderer>("Water Can/Model").enabled);
	}

	[Fact]
	public void PouringOverAPodForASecondGrowsIt() {
		GrowTrunk();
		Do("point " + Branch, "click", "wait 1.1");
		// At 1.1 s the pod has no clip playing yet; podGrow has started by 1.6 s.
		Assert.Null(Get<Animation>(Branch + "/Pod").playing);
		Do("wait 0.5");
		Assert.Equal("podGrow", Get<Animation>(Branch + "/Pod").playing);
	}

	[Fact]
	public void Mistakes_DoNothing() {
		Host.Start(1);
		// Pressing Space before the trunk has grown leaves Jack at the start.
		Do("wait 2.5", "key Space", "wait 1");
		Near(new Vector3(-60, 0, 0), Get("Jack_Animations").transform.position);
		// A second click 0.5 s into the pour still leaves waterFlag set 1.8 s later.
		Do("point " + Root, "click", "wait 0.5", "click", "wait 1.8");
		Assert.True(Get<WaterCan>("Water Can").waterFlag);
		// Choosing a weight while the length is still awaited is ignored: finalMass stays 1 and
		// the category stays Length.
		Do("wait 1.5", "point " + Branch, "click", "point heavy", "click", "wait 0.1");
		Assert.Equal(1f, Get<GrowWithVariables>(Branch).finalMass);
		Assert.Equal("Length", UIIcon.Category);
	}

	[Fact]
	public void ClimbingAnUngrownBranchComesBackAndMayClimbAgain() {
		GrowTrunk();
		// Without a grown branch Jack climbs to a height of 80 to 90 by 2.8 s, is back at the
		// start by 5.8 s and may climb again, here with G.
		Do("key Space", "wait 2.8");
		Assert.InRange(Get("Jack_Animations").transform.position.y, 80f, 90f);
		Do("wait 3");
		Near(new Vector3(-60, 0, 0), Get("Jack_Animations").transform.position);
		Assert.True(Get<JackClimb>("Jack_Animations").moveEnable);
		Assert.True(Grow.EnableBranchChange);
		Do("key G", "wait 2.8");
		Assert.InRange(Get("Jack_Animations").transform.position.y, 80f, 90f);
	}

	[Fact]
	public void HoveringAGrownBranchDoesNothingInScene1() {
		GrowTrunk();
		GrowBranch("long", "heavy");
		Do("point " + Branch, "wait 0.1");
		// The same hover that shows the caterpillar in scene 3 shows nothing here.
		Assert.False(Get<Renderer>("Caterpillar_pic").enabled);
		Assert.False(Get<Grow>(Branch).ifCaterpillarExist);
	}
}
