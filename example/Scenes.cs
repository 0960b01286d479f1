// The example host's scenes by build index, built as the engine would load them: just the objects,
// names, tags, components, clips and inspector values that the scripts look up. 0 title; 1, 2, 3
// beanstalk scenes of three levels each; 4 balance. World units are screen pixels (Camera).
using System;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Engine.Load runs the builder at a build index after clearing the old scene; indexes 1 to 3
	/// share one builder, so those scenes are built alike, and an index outside 0 to 4 loads
	/// nothing.
	/// </summary>
	public static readonly Action[] All = { Title, Beanstalk, Beanstalk, Beanstalk, Balance };

	static GameObject Obj(string name, GameObject parent, float x, float y, float z = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// Set after parenting, so the numbers are offsets in the parent's space: a WinZone at
		// local y 140 in Level3 (y 800) lands at world y 940.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static BoxCollider Box(GameObject go, float width, float height, bool trigger = false, float depth = 20) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		// Depth is the z extent, which Engine's overlap and ray tests check too: the default 20
		// spans z -10 to 10 about z 0, so a WinZone at z 10 (0 to 20) still meets a vine at z 0.
		box.size = new Vector3(width, height, depth);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>Clips by name and length in seconds; the first is the default clip.</summary>
	static void Clips(GameObject go, params object[] clips) {
		Animation animation = go.AddComponent<Animation>();
		// Arguments alternate name and length; a length must be a float such as 2f, since unboxing
		// an int as float throws InvalidCastException, and an odd count throws on the missing
		// length.
		for (int i = 0; i < clips.Length; i += 2) {
			AnimationClip clip = new AnimationClip { name = (string)clips[i], length = (float)clips[i + 1] };
			animation.AddClip(clip, clip.name);
			// The parameterless Animation.Play starts this first clip.
			if (i == 0) animation.clip = clip;
		}
	}

	static GameObject MainCamera(float x, float y) {
		// Rays from this camera start at its z, -100, and run along +z, so a smaller z is a nearer
		// hit.
		GameObject cam = Obj("Main Camera", null, x, y, -100);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam;
	}

	static GameObject Prefab(string name) {
		GameObject go = new GameObject(name);
		// Out of the scene, it gets no Start, Update or physics until instantiated; components
		// added after this call still belong to it.
		Engine.Prefab(go);
		return go;
	}

	static void Title() {
		Clips(MainCamera(0, 0), "CameraIntro", 2f);
		Clips(Obj("Title", null, 0, 100), "Title_anim", 1.5f);
		Obj("BGSound", null, 0, 0).AddComponent<AudioSource>();
		Obj("TitleScreen", null, 0, 0).AddComponent<TitleScreen>();
	}

	/// <summary>Three levels 400 units apart. A long branch's tip (y 140 in its level) lies in the WinZone,
	/// a medium (115) or short (102.5) one's does not.</summary>
	static void Beanstalk() {
		Obj("Controller", null, 0, 0).AddComponent<Controller>().Levels = new GameObject[3];
		GameObject cam = MainCamera(0, 70);
		cam.AddComponent<PCInputController>();
		GameObject levels = Obj("Levels", null, 0, 0);
		for (int i = 1; i <= 3; i++) Level(Obj("Level" + i, levels, 0, 400 * (i - 1)));

		GameObject jack = Obj("Jack_Animations", null, 0, 0);
		JackClimb climb = jack.AddComponent<JackClimb>();
		climb.testPath = new GameObject[2];
		climb.testSpeed = 40;
		climb.massPointPrefab = Prefab("MassPoint");
		climb.massPointPrefab.AddComponent<FixedJoint>();
		climb.CloudParticle_prefab = Prefab("CloudParticle");
		Clips(jack, "idle", 1f, "wave", 2f, "climb", 1f, "walk", 1f);
		Box(jack, 10, 10);

		// The box spans z -20 to 0, so a ray from -100 meets it at distance 80, before a vine at z
		// 0 (90); where both lie under the pointer, the icon gets mouse-over.
		GameObject reset = Obj("ResetIcon", null, 0, 0, -10);
		reset.AddComponent<ResetIcon>();
		reset.AddComponent<Renderer>();
		Box(reset, 20, 20);

		GameObject can = Obj("Water Can", null, 0, 0, -20);
		can.AddComponent<WaterCan>();
		can.AddComponent<AudioSource>();
		GameObject water = Obj("Water", can, 0, 0);
		water.tag = "Water";
		water.AddComponent<ParticleEmitter>();
		Obj("Model", can, 0, 0).AddComponent<Renderer>();

		GameObject picture = Obj("Caterpillar_pic", null, 0, 0, -30);
		picture.AddComponent<Caterpillar>();
		picture.AddComponent<Renderer>();
		GameObject caterpillar = Obj("Caterpillar_model", null, 200, 0);
		Clips(caterpillar, "crawling", 3f, "eating", 2f);
		Obj("caterpillar_body", caterpillar, 0, 0).AddComponent<Renderer>();
		Obj("Caterpillar_head", caterpillar, 0, 0);

		string[] lengths = { "long", "medium", "short" }, weights = { "heavy", "normal", "light" };
		for (int i = 0; i < 3; i++) {
			// Children of the camera, so they move with it: rows at y 200, 140 and 80, lengths at
			// x -450, weights at x -380.
			Icon<ChooseLength>(cam, "Length", lengths[i], -450, 200 - 60 * i);
			Icon<UIChooseWeight>(cam, "Weight", weights[i], -380, 200 - 60 * i);
		}
	}

	static void Level(GameObject level) {
		Obj("JackStartPos", level, -60, 0);
		Obj("LevelStartPos", level, 100, -20);
		Obj("LevelCamPos", level, 0, 70, -100);
		Obj("LevelCloud", level, -150, -40);
		Obj("LevelCloudPos", level, -150, 0);
		Obj("ResetIconPos", level, -100, 60, -10);
		Obj("LevelWinPoint", Obj("Platform", level, 60, 140), 0, 0);
		GameObject win = Obj("WinZone", level, 0, 140, 10);
		win.tag = "WinZone";
		// The trigger covers y 125 to 155, the range that the branch tips are measured against.
		Box(win, 30, 30, true);

		// The branch starts before the trunk, which shrinks it: its own Start reads the authored scale.
		GameObject branch = Obj("TargetBranch", null, 0, 0);
		// No object in these scenes carries the Attribute tag.
		branch.AddComponent<GrowWithVariables>().varsCategory = new[] { "Length", "Weight", "Attribute" };
		// Grows between local y 4 and 16, 8 wide; the trunk below uses 10 to 100, 10 wide.
		Vine(branch, 4, 16, 8);
		branch.AddComponent<HingeJoint>();
		Obj("Branches", branch, 0, 0);
		Obj("Sparkle", Obj("Glow", branch, 0, 8), 0, 0).AddComponent<ParticleEmitter>();
		GameObject pod = Obj("Pod", branch, 0, -6);
		Clips(pod, "Open", 1f, "Close", 1f, "podGrow", 1f);
		pod.AddComponent<Pod>();
		Box(pod, 6, 6);
		GameObject model = Obj("model", branch, 0, 0);
		// The 0.2 y scale shrinks the crawl points' heights: 25 and 5 become 5 and 1 in the
		// branch's space.
		model.transform.localScale = new Vector3(1, 0.2f, 1);
		Obj("CrawlStartPoint", model, 0, 25);
		Obj("CrawlEndPoint", model, 0, 5);

		GameObject root = Obj("Root", level, 0, 0);
		root.AddComponent<Grow>().ifBranch = false;
		Vine(root, 10, 100, 10);
		Obj("model", root, 0, 0).transform.localScale = new Vector3(1, 1, 0.5f);
		// This second object named Branches, under the trunk, holds the branch; the first, under
		// the branch, stays empty.
		branch.transform.parent = Obj("Branches", root, 0, 0).transform;
		branch.transform.localPosition = new Vector3(0, 90, 0);
	}

	/// <summary>What the trunk and a branch share: the body, its box and the points it grows between.</summary>
	static void Vine(GameObject vine, float start, float end, float width) {
		vine.AddComponent<COMMove>();
		vine.AddComponent<Rigidbody>();
		vine.AddComponent<AudioSource>();
		Box(vine, width, 1);
		Obj("StartPoint", vine, 0, start);
		Obj("EndPoint", vine, 0, end);
	}

	static void Icon<T>(GameObject cam, string tag, string flag, float x, float y) where T : UIIcon, new() {
		GameObject button = Obj(flag + "Button", cam, x, y, 50);
		button.AddComponent<Renderer>();
		GameObject icon = Obj(flag, button, 0, 0);
		icon.tag = tag;
		// The icon, not its button, carries the tag, the box and the script, so tag lookups and
		// mouse-over land on it.
		Box(icon, 40, 40);
		T ui = icon.AddComponent<T>();
		ui.IconFlag = flag;
		ui.textures = new[] { new Texture2D(64, 64) { name = flag + "_0" }, new Texture2D(64, 64) { name = flag + "_1" } };
	}

	/// <summary>One plank space each side, their triggers at y 63 to 81, where bugs falling from y 220 land
	/// in under 2 s. The can's collider lies behind the pods; the scissors area is below y 0.</summary>
	static void Balance() {
		MainCamera(0, 100).AddComponent<PCInputController>();
		GameObject bug = Prefab("Bug");
		bug.tag = "Bug";
		bug.AddComponent<BugBehavior>();
		Box(bug, 8, 8);
		GameObject flower = Prefab("Flower");
		flower.AddComponent<FlowerBehavior>();

		GameObject logic = Obj("Logic", null, 0, 0);
		logic.tag = "Logic";
		GameLogic game = logic.AddComponent<GameLogic>();
		game.bug = bug;
		game.startBackgroundPosition = new Vector3(0, 100, 100);
		logic.AddComponent<BalanceGUI>();

		GameObject plank = Obj("Plank", null, 0, 60);
		plank.tag = "Plank";
		plank.AddComponent<Rigidbody>();
		// The plank's box spans x -130 to 130 and y 57 to 63; it is no trigger.
		Box(plank, 260, 6);
		Pod("PodLeft", -150, Weight(plank, "WeightLeft", -75), flower);
		Pod("PodRight", 150, Weight(plank, "WeightRight", 75), flower);

		GameObject jack = Obj("Jack", null, 0, 80);
		jack.AddComponent<JackBehavior>();
		Clips(jack, "jack_Idle_Balance", 1f, "jack_Tipping", 1f, "jack_Tipping2", 1f, "jack_Fall", 1f, "jack_Fall2", 1f);

		// z 40 puts the can's box at z 30 to 50, behind the pods' (z -10 to 10), so a ray crossing
		// both reports the pods first.
		GameObject can = Obj("WaterCan", null, 0, 150, 40);
		can.tag = "water can";
		can.AddComponent<WaterCan>();
		can.AddComponent<MouseMeshBehavior>();
		can.AddComponent<AudioSource>();
		Box(can, 20, 20);
		GameObject water = Obj("Water", can, 0, 0);
		water.tag = "Water";
		water.AddComponent<ParticleEmitter>();
		Obj("Model", can, 0, 0).AddComponent<Renderer>();
		GameObject watercan = Obj("watercan", can, 0, 0);
		watercan.AddComponent<Renderer>();
		Obj("watercan", watercan, 0, 0).AddComponent<Renderer>();
		Obj("scissors", can, 0, 0).AddComponent<Renderer>().enabled = false;

		GameObject area = Obj("ScissorsArea", null, 0, -60);
		area.AddComponent<AreaScissorsBehaviour>();
		// Covers y -110 to -10, below y 0, and z -100 to 100.
		Box(area, 1000, 100, true, 200);

		EnergyCount energy = Obj("EnergyCount", null, 0, 0).AddComponent<EnergyCount>();
		energy.barLeft = Bar("BarLeft", -300);
		energy.barRight = Bar("BarRight", 300);
		Obj("Background", null, 0, 100, 100).AddComponent<BackgroundDown>();
	}

	static Transform Weight(GameObject plank, string name, float x) {
		// Local y 12 on the plank at 60 gives y 72; the 18-high trigger spans 63 to 81.
		GameObject weight = Obj(name, plank, x, 12);
		weight.tag = "PlankSpace";
		weight.AddComponent<Rigidbody>();
		Box(weight, 60, 18, true);
		weight.AddComponent<FixedJoint>();
		weight.AddComponent<PlankSpaceTrigger>();
		weight.AddComponent<WeightBehavior>();
		weight.AddComponent<Attach>();
		Obj("MassText", weight, 0, -20).AddComponent<TextMesh>();
		return weight.transform;
	}

	static void Pod(string name, float x, Transform weight, GameObject flower) {
		GameObject pod = Obj(name, null, x, 120);
		PodBehavior behavior = pod.AddComponent<PodBehavior>();
		behavior.weight = weight;
		behavior.flower = flower.transform;
		Obj("Light", pod, 0, 10).AddComponent<Light>();
		Clips(pod, "Open", 1f, "Close", 1f);
		Box(pod, 20, 20);
	}

	static GameObject Bar(string name, float x) {
		GameObject bar = Obj(name, null, x, 15);
		bar.AddComponent<Renderer>();
		Box(bar, 1, 1);
		return bar;
	}
}
