/*
 * Drives scene 4 through typed commands: pointing at and clicking pods, weights and the scissors
 * area, turning the plank and waiting for timed events, then checks the state that results. The
 * base constructor resets the shared static flags first, and only then does this constructor open
 * scene 4, so every test starts from the scene's own beginning. Each waiting time in a test adds
 * to the waits before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The balance scene: what the player does there, then the rules it rests on.</summary>
public class BalanceTests : Play {
	public BalanceTests() { Host.Start(4); }

	/// <summary>
	/// Counts only the pod's direct children named Flower(Clone), the name Instantiate gives a
	/// copy; deeper descendants are not counted.
	/// </summary>
	static int Flowers(string pod) {
		return Get(pod).transform.Cast<Transform>().Count(t => t.name == "Flower(Clone)");
	}

	[Fact]
	public void APodClickGrowsAFlowerThatWeighsOnItsWeight() {
		Do("point PodLeft", "wait 0.1");
		Assert.True(Get<Light>("PodLeft/Light").enabled);
		// One click costs one step of the gauge, leaving 4, and puts a flower at (-75, 82, 0); 5 s
		// later its world scale has reached 10.
		Do("click");
		Assert.Equal(4, Get<BalanceGUI>("Logic").waterLevelCont);
		Near(new Vector3(-75, 82, 0), Get("PodLeft/Flower(Clone)").transform.position);
		Do("wait 5");
		Assert.True(Get("PodLeft/Flower(Clone)").transform.lossyScale.x >= 10);
		Assert.Equal(1.5f, Get<Rigidbody>("Plank/WeightLeft").mass);
	}

	[Fact]
	public void BugsFallOnBothSidesAndWeighTheirWeights() {
		// At 10.5 s four bugs exist, listed in the order FindGameObjectsWithTag gives them: the
		// first two on the left at x -75, the other two on the right at x 75.
		Do("wait 10.5");
		GameObject[] bugs = GameObject.FindGameObjectsWithTag("Bug");
		Assert.Equal(new[] { "bug_0", "bug_1", "bug_2", "bug_3" }, bugs.Select(b => b.name).ToArray());
		Assert.All(bugs.Take(2), b => Assert.Equal(-75f, b.transform.position.x, 0.5f));
		Assert.All(bugs.Skip(2), b => Assert.Equal(75f, b.transform.position.x, 0.5f));
		Assert.Equal(2f, Get<Rigidbody>("Plank/WeightLeft").mass);
		Assert.True(Get<WeightBehavior>("Plank/WeightRight").hasBug);
		Assert.Equal("Open", Get<Animation>("PodRight").playing);
		// With a bug on the right weight, a click on the right pod grows no flower.
		Do("point PodRight", "click");
		Assert.Equal(0, Flowers("PodRight"));
	}

	[Fact]
	public void ClicksAddAndTakeMass() {
		Do("point WeightLeft", "click", "wait 0.1");
		Assert.Equal(2f, Get<Rigidbody>("Plank/WeightLeft").mass);
		Assert.Equal("2", Get<TextMesh>("Plank/WeightLeft/MassText").text);
		// "click 1" takes one unit off again, so the label goes from 2 back to 1.
		Do("click 1", "wait 0.1");
		Assert.Equal("1", Get<TextMesh>("Plank/WeightLeft/MassText").text);
	}

	[Fact]
	public void BarsFollowTheTorqueFromABaseAtY15() {
		Do("point WeightLeft", "click", "wait 0.1");
		// After one click on the left weight the bar heights are 7.5 and 3.75, while the right
		// bar's box still starts at y 15.
		Assert.Equal(7.5f, Get("BarLeft").transform.localScale.y, 0.01f);
		Assert.Equal(3.75f, Get("BarRight").transform.localScale.y, 0.01f);
		Assert.Equal(15f, Get<BoxCollider>("BarRight").bounds.min.y, 0.01f);
		// Left Control toggles: the first press hides BarLeft and the second shows BarRight again.
		Do("key LeftControl", "wait 0.1");
		Assert.False(Get<Renderer>("BarLeft").enabled);
		Do("key LeftControl", "wait 0.1");
		Assert.True(Get<Renderer>("BarRight").enabled);
	}

	[Fact]
	public void JackFollowsThePlankAngle() {
		Do("turn Plank 20", "wait 0.1");
		Assert.Equal("jack_Tipping2", Get<Animation>("Jack").playing);
		Do("turn Plank -30", "wait 0.1");
		Assert.Equal("jack_Fall", Get<Animation>("Jack").playing);
		Do("turn Plank 0", "wait 0.1");
		Assert.Equal("jack_Idle_Balance", Get<Animation>("Jack").playing);
	}

	[Fact]
	public void TheBackgroundScrollsDownAndLoops() {
		Do("wait 1");
		Assert.Equal(50f, Get("Background").transform.position.y, 1f);
		// At 4.2 s the y lies between 50 and 100 again, so the background wrapped instead of
		// scrolling on below 50.
		Do("wait 3.2");
		Assert.InRange(Get("Background").transform.position.y, 50f, 100f);
	}

	[Fact]
	public void ScissorsShowBelowYZeroAndTheCanAbove() {
		Do("point PodRight", "wait 0.1", "point ScissorsArea", "wait 0.1");
		Assert.False(Get<Renderer>("WaterCan/watercan").enabled);
		Assert.False(Get<Renderer>("WaterCan/watercan/watercan").enabled);
		Assert.True(Get<Renderer>("WaterCan/scissors").enabled);
		Do("point PodRight", "wait 0.1");
		Assert.True(Get<Renderer>("WaterCan/watercan").enabled);
		Assert.True(Get<Renderer>("WaterCan/watercan/watercan").enabled);
		Assert.False(Get<Renderer>("WaterCan/scissors").enabled);
	}

	[Fact]
	public void PodsRefuseAFourthFlowerAndStopAtAnEmptyGauge() {
		// The fourth click is refused and costs nothing: three flowers take the gauge from 5 to 2,
		// and two flowers on the right then empty it.
		Do("point PodLeft", "click", "click", "click", "click");
		Assert.Equal(3, Flowers("PodLeft"));
		Assert.Equal(2, Get<BalanceGUI>("Logic").waterLevelCont);
		Do("point PodRight", "click", "click");
		Assert.Equal(0, Get<BalanceGUI>("Logic").waterLevelCont);
		// Pointing away and back lets the pod relight, but with an empty gauge it stays dark and a
		// click adds nothing, so the count stays 2.
		Do("point WeightRight", "wait 0.1", "point PodRight", "wait 0.1");
		Assert.False(Get<Light>("PodRight/Light").enabled);
		Do("click");
		Assert.Equal(2, Flowers("PodRight"));
	}

	[Fact]
	public void MassNeverFallsBelowZero() {
		// Taking mass twice leaves it at 0.00001, not at zero or below.
		Do("point WeightRight", "click 1", "click 1");
		Assert.Equal(0.00001f, Get<Rigidbody>("Plank/WeightRight").mass);
	}
}
