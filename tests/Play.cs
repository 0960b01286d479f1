using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example host, as a player would type it.</summary>
public abstract class Play {
	protected const string Root = "Levels/Level1/Root";
	protected const string Branch = "Levels/Level1/Root/Branches/TargetBranch";

	protected Play() {
		Console.SetOut(TextWriter.Null);
		JackClimb.isJackReady = true;
		JackClimb.ifNextScene = false;
		Grow.StalkReady = false;
		Grow.EnableBranchChange = true;
		UIIcon.CurVine = null;
		UIIcon.Category = null;
		UIIcon.resetAll = false;
		UIIcon.ifFinishChosen = false;
		Input.mousePosition = Vector3.zero;
	}

	protected static void Do(params string[] commands) {
		foreach (string command in commands) Host.Do(command);
	}

	protected static GameObject Get(string path) { return GameObject.Find(path); }

	protected static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	/// <summary>Opens a beanstalk scene and grows level 1's trunk, after the opening fade.</summary>
	protected static void GrowTrunk(int scene = 1) {
		Host.Start(scene);
		Do("wait 2.5", "point " + Root, "click", "wait 3.5");
	}

	protected static void GrowBranch(string length, string weight, string branch = Branch) {
		Do("point " + branch, "click", "point " + length, "click", "point " + weight, "click", "wait 6");
	}

	protected static void Near(Vector3 expected, Vector3 actual) {
		Assert.True(Vector3.Distance(expected, actual) < 0.1f, "expected " + expected + ", got " + actual);
	}
}
