/*
 * Builds the objects for levels that match no named scene. Every such level gets a camera, and
 * "SM3DLevel-1" also gets a screenTransition; only "SM3DLevel-1Change" goes on to the rest. That
 * rest is one object per behaviour, with its fields wired to objects made beside it, such as a
 * shared "target" for the looker and the player camera. Combine and Rend supply mesh and sprite
 * setups with named materials.
 */
using System;
using UnityEngine;

// The small behaviours that belong to no screen: "SM3DLevel-1" fades to "SM3DLevel-1Change", which holds one object each.
public static partial class Scenes
{
	static partial void Behaviours(string level)
	{
		// Made for every level name that reaches here, even unknown ones; it is handed to the fill
		// below.
		Camera cam = UICamera();
		if (level == "SM3DLevel-1") Make("screenTransition").AddComponent<screenTransition>();
		if (level != "SM3DLevel-1Change") return;
		// Placed at x 5; this one transform is followed by both the looker and the player camera.
		Transform target = Make("target", null, 5, 0, 0).transform;

		testwordbse words = Make("testwordbse").AddComponent<testwordbse>();
		words.alphabets = new GameObject[26];
		for (int i = 0; i < 26; i++)
		{
			GameObject a = Make(((char)('A' + i)).ToString());
			// Registered as "alphabets/A" to "alphabets/Z". The same objects go into the array in
			// order, so index 0 is A.
			Resources.Register("alphabets/" + a.name, a);
			words.alphabets[i] = a;
		}

		Make("rotator").AddComponent<RotateBehaviour>().RotationAmount = new Vector3(0, 90, 0);
		Make("looker").AddComponent<LookAtBehaviour>().Target = target;
		Make("billboard", null, 3, 2, 5).AddComponent<LookAtCameraBehaviour>();
		Make("PlayerCamera", null, 0, 5, -15).AddComponent<PlayerCamera>().target = target;
		Make("spinner").AddComponent<spinner>().myHero = Make("hero");
		Make("latern").AddComponent<MenuLaternScript>();
		Make("charLoader").AddComponent<charSelectLoader>();
		GameObject fish = Make("fish", null, 10, 0, 0);
		Make("SmashBoxAttacher", fish.transform);
		fish.AddComponent<pingPong2>();
		GameObject jumper = Make("jumper", null, 0, 0, 40);
		jumper.AddComponent<Rigidbody>();
		jumper.AddComponent<BoxCollider>();
		jumper.AddComponent<jumpingObject>();
		Make("blink").AddComponent<blinkEffect>();

		Rend(Make("scroller")).gameObject.AddComponent<ScrollBehaviour>();
		Make("curve").AddComponent<CurveControllerScript>();
		Rend(Make("curvedTrack"), "Platogo/CurvedAlpha");
		Rend(Make("plainTrack"));
		// Two plain objects named "scaled0" and "scaled1".
		Make("scaler").AddComponent<SpriteScallingScript>().spriteToBeScalled = Many("scaled", 2);
		GameObject fill = Make("fill");
		Rend(fill).sprite = Sprite("background");
		fill.AddComponent<SpriteFillScreen>()._Camera = cam;

		Make("slider").AddComponent<objectsSlide>().targetObj = Make("slideTarget");
		GameObject rope = Make("rope", null, 0, 0, 20);
		rope.AddComponent<Rigidbody>().useGravity = false; // the hinge holds it; the stand-in's joint has no physics
		rope.AddComponent<BoxCollider>();
		rope.AddComponent<HingeJoint>();
		rope.AddComponent<playerControl>();

		Rend(Button("moregames")).gameObject.AddComponent<moregamesBtn>();
		// Three children: the two "rock" ones share one material and "grass" gets its own, making
		// two materials; "meshesOne" ends with one.
		Combine("meshes", "rock", "rock", "grass");
		Combine("meshesOne", "rock", "rock");
	}

	/// <summary>A parent with CombineChildren and one triangle child per named material (same name, same material).</summary>
	static void Combine(string name, params string[] mats)
	{
		GameObject root = Make(name, null, 0, -20, 0);
		root.AddComponent<CombineChildren>();
		// Materials are shared by name only within one call, so "meshes" and "meshesOne" each make
		// their own "rock".
		var shared = new System.Collections.Generic.Dictionary<string, Material>();
		for (int i = 0; i < mats.Length; i++)
		{
			// Children sit one unit apart along x (0, 1, 2, ...) under a parent at y -20.
			GameObject c = Make(name + i, root.transform, i, 0, 0);
			c.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "tri", vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } };
			if (!shared.ContainsKey(mats[i])) shared[mats[i]] = new Material(Shader.Find("Diffuse")) { name = mats[i] };
			c.AddComponent<MeshRenderer>().sharedMaterials = new[] { shared[mats[i]] };
		}
	}

	/// <summary>Gives the object a sprite renderer (or its existing one) whose material has the named shader.</summary>
	static SpriteRenderer Rend(GameObject g, string shader = "Sprites/Default")
	{
		// Whatever materials the renderer had are replaced by one new material named after its
		// shader.
		SpriteRenderer r = g.GetComponent<SpriteRenderer>() ?? g.AddComponent<SpriteRenderer>();
		r.sharedMaterials = new[] { new Material(Shader.Find(shader)) { name = shader } };
		return r;
	}
}
