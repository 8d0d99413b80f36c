using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The one scene-building helper: each test starts from an empty scene in an emptied folder and does the
// engine's part through the Host API.
public abstract class SceneTest {
	protected SceneTest() {
		Host.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "scene-tests");
		if (Directory.Exists(dir))
			Directory.Delete(dir, true);
		Directory.CreateDirectory(dir);
		Directory.SetCurrentDirectory(dir);
	}

	protected static GameObject Make(string name, Vector3 position, params Type[] components) {
		var g = new GameObject(name);
		g.transform.position = position;
		foreach (Type t in components)
			g.AddComponent(t);
		return g;
	}

	protected static GameObject Child(GameObject parent, string name, Vector3 local, params Type[] components) {
		GameObject g = Make(name, Vector3.zero, components);
		g.transform.parent = parent.transform;
		g.transform.localPosition = local;
		return g;
	}

	// A wide box whose top is at y = 0.5.
	protected static GameObject Ground() {
		GameObject g = Make("Ground", Vector3.zero, typeof(BoxCollider));
		g.GetComponent<BoxCollider>().size = new Vector3(40, 1, 40);
		return g;
	}

	// The player "FPS" as the level scenes hold it, with its camera and sound children.
	protected static GameObject Player(Vector3 position) {
		GameObject p = Make("FPS", position, typeof(Rigidbody), typeof(CapsuleCollider), typeof(AudioSource),
			typeof(RigidController), typeof(Health), typeof(Pickup), typeof(MouseLook), typeof(SavableCharacter));
		p.tag = "Player";
		Child(p, "Main Camera", new Vector3(0, 0.8f, 0), typeof(Camera), typeof(MouseLook));
		foreach (string n in new[] { "HeartBeat", "Impact", "Crack" })
			Child(p, n, Vector3.zero, typeof(AudioSource));
		return p;
	}

	// The camera's look, which pitches.
	protected static MouseLook Pitch(GameObject player) { return player.transform.GetComponentInChildren<Camera>().GetComponent<MouseLook>(); }

	protected static bool Shows(string start) { return Host.Shown.Any(s => s.StartsWith(start)); }

	protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) {
		Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected + ", got " + actual);
	}

	protected static AudioClip Clip(float seconds) { return AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false); }
}
