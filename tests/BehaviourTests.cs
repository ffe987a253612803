/*
 * Drives individual game scripts inside a loaded level and checks what they do to transforms,
 * materials, audio, input-driven physics and static fields. Most tests call Level and then advance
 * simulated time with Engine.Run or Engine.Frame before asserting. Level resets static state
 * through Fresh.Start before loading, so nothing carries over from an earlier test. Each scene
 * test ends by requiring Engine.Errors to be empty, so a script that logs an error fails the test
 * even when every position matched. The helpers at the top look objects up by name, compare values
 * within a tolerance, and press keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BehaviourTests
{
	static GameObject G(string name) { return Engine.Find(name); }
	static Transform T(string name) { return G(name).transform; }
	/// <summary>
	/// The range is inclusive on both ends: with want 90 and tol 2, any value from 88 to 92 passes.
	/// </summary>
	static void Near(float want, float got, float tol = 0.05f) { Assert.InRange(got, want - tol, want + tol); }
	/// <summary>
	/// Unlike the float overload, this is a strict bound on the length of the difference. The
	/// message shows both vectors when the check fails.
	/// </summary>
	static void Near(Vector3 want, Vector3 got, float tol = 0.05f) { Assert.True((want - got).magnitude < tol, want + " vs " + got); }
	/// <summary>
	/// eulerAngles reports 0 to 360, so values above 180 are shifted down. For example, 357 becomes
	/// -3, which lets a swing to either side of zero be compared by sign.
	/// </summary>
	static float Tilt(string name) { float x = T(name).eulerAngles.x; return x > 180 ? x - 360 : x; }
	/// <summary>
	/// The 0.1 s run after the press lets the scripts react before the caller reads any state.
	/// </summary>
	static void Key(KeyCode k) { Input.PressKey(k); Engine.Run(0.1f); }

	static void Level() { Fresh.Start(); Engine.Load("SM3DLevel-1Change"); }

	[Fact]
	public void Words_KeyA_TakesTheShownLetterThenStartsTheNextWord()
	{
		Level();
		Engine.Run(0.1f);
		Assert.True(GameObject.Find("B(Clone)"));
		// One press takes the shown letter B into str, removes its clone and shows the next
		// letter, H.
		Key(KeyCode.A);
		testwordbse w = G("testwordbse").GetComponent<testwordbse>();
		Assert.Equal("B", w.str);
		Assert.False(GameObject.Find("B(Clone)"));
		Assert.True(GameObject.Find("H(Clone)"));
		// These five presses finish the first word. The next word, RAT, is then current with an
		// empty str, its first letter R is shown, and the earlier U is gone.
		for (int i = 0; i < 5; i++) Key(KeyCode.A);
		Assert.Equal("RAT", w.word);
		Assert.Equal("", w.str);
		Assert.True(GameObject.Find("R(Clone)"));
		Assert.False(GameObject.Find("U(Clone)"));
		for (int i = 0; i < 31; i++) Key(KeyCode.A); // the other words, to the end of the list
		Assert.Equal("BHASSU", w.word);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Turners_RotateLookAndSpin()
	{
		Level();
		Engine.Run(1);
		// After one second, the rotator stands at 90 degrees about y (within 2), the spinner at 50
		// degrees, and the camera and the turned objects face the asserted directions.
		Near(90, T("rotator").eulerAngles.y, 2);
		Near(Vector3.right, T("looker").forward);
		Near(new Vector3(-3, 0, -15).normalized, T("billboard").forward);
		Near(new Vector3(0, 5, -15), T("PlayerCamera").position);
		Near(new Vector3(5, -5, 15).normalized, T("PlayerCamera").forward);
		Near(50, T("spinner").eulerAngles.y, 0.5f);
		// Each arrow key moves hero to a set local position: x 16 after left, then x 25 after
		// right.
		Key(KeyCode.LeftArrow);
		Near(new Vector3(16, 0, 0), T("hero").localPosition);
		Key(KeyCode.RightArrow);
		Near(new Vector3(25, 0, 0), T("hero").localPosition);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Movers_SwingPingPongJumpBlinkAndLoaderSpin()
	{
		Level();
		// A single frame reads the lantern near the start of its swing, so only the size of the
		// tilt (3 degrees) is fixed, not its sign.
		Engine.Frame();
		float tilt = Tilt("latern");
		Near(3, Math.Abs(tilt), 0.1f);
		// charLoader starts inactive with no iTween on it; its spin only begins once it is
		// activated further down.
		Assert.False(G("charLoader").activeSelf);
		Assert.Null(G("charLoader").GetComponent<iTween>());
		Engine.Run(0.98f);
		Near(-3, T("fish").position.y);
		Near(10, T("fish").position.x);
		// This reading, taken 0.98 s after the load, is compared again later to show the jump
		// repeats.
		Vector3 arc = T("jumper").position;
		Assert.True(arc.x > 10 && arc.y > 10, arc.ToString());
		Near(Vector3.one, T("blink").localScale, 0.001f);
		// Two seconds later, the lantern has swung to the opposite tilt and blink has grown from 1
		// to 1.1.
		Engine.Run(2);
		Near(-tilt, Tilt("latern"), 0.2f);
		Near(1.1f, T("blink").localScale.x, 0.02f);
		Engine.Run(2.02f);
		// This check comes after 0.98 + 2 + 2.02 = 5 s since the load, which is 4.02 s after the
		// first reading, and the jumper is back within 0.5 of the recorded point.
		Near(arc, T("jumper").position, 0.5f);
		G("charLoader").SetActive(true);
		Engine.Run(0.5f);
		// Half a second after activation, the loader has turned half a circle about z.
		Near(180, T("charLoader").eulerAngles.z, 3);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Setters_ScrollCurveScaleAndFill()
	{
		Level();
		Engine.Run(1);
		Near(1, G("scroller").renderer.materials[0].mainTextureOffset.x);
		// The call is made directly rather than waiting for a frame. Only curvedTrack's material
		// receives _QOffset and _Dist; plainTrack's material does not.
		G("curve").GetComponent<CurveControllerScript>().setShaderRotationValue();
		Material curved = G("curvedTrack").renderer.materials[0];
		Assert.Equal(new Vector4(-10, -5, 0, 0), (Vector4)curved.values["_QOffset"]);
		Assert.Equal(100f, curved.values["_Dist"]);
		Assert.False(G("plainTrack").renderer.materials[0].values.ContainsKey("_QOffset"));
		// The expected scale works out to (800/1280, 1280/720, 1) = (0.625, 1.777…, 1).
		Near(new Vector3(800 / 1280f, 1280 / 720f, 1), T("scaled1").localScale, 0.001f);
		// The expected scale works out to (10·1280/720, 10, 1) ≈ (17.78, 10, 1). The 720f divisor
		// makes the division float rather than integer.
		Near(new Vector3(10 * 1280 / 720f, 10, 1), T("fill").localScale, 0.001f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Slide_DragMovesTheTargetWithinItsBounds()
	{
		Level();
		// The swipe moves the target at once. After 3 s it rests at -4.199, and after a right
		// swipe and 4 s it rests at 0.599; these are the two bounds it stops at.
		Player.Swipe("left");
		float x = T("slideTarget").position.x;
		Assert.True(x < -0.1f, x.ToString());
		Engine.Run(3);
		Near(-4.199f, T("slideTarget").position.x, 0.001f);
		Player.Swipe("right");
		Engine.Run(4);
		Near(0.599f, T("slideTarget").position.x, 0.001f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlayerControl_TiltButtonsKeysAndDown()
	{
		Level();
		Rigidbody body = G("rope").rigidbody;
		// A sideways tilt of 0.5 gives a velocity x of 1.2 after one frame.
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Engine.Frame();
		Near(1.2f, body.velocity.x, 0.001f);
		// The press at (50, height - 25) lasts one frame and is then released. The velocity
		// recorded 0.1 s later is the baseline for the key and button checks.
		Input.SetMouse(new Vector2(50, Screen.height - 25), true);
		Engine.Frame();
		Input.SetMouse(new Vector2(50, Screen.height - 25), false);
		Engine.Run(0.1f);
		float v = body.velocity.x;
		Input.PressKey(KeyCode.LeftArrow);
		Engine.Frame();
		Near(v - 1.2f, body.velocity.x, 0.001f);
		// Holding the button near the right edge cancels the left arrow's -1.2 and brings velocity
		// back to v.
		Input.SetMouse(new Vector2(Screen.width - 50, 75), true);
		Engine.Frame();
		Near(v, body.velocity.x, 0.001f);
		Assert.True(G("rope").GetComponent<HingeJoint>());
		// The down arrow removes the rope's HingeJoint.
		Key(KeyCode.DownArrow);
		Assert.False(G("rope").GetComponent<HingeJoint>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GuiControl_ButtonCalculationsChainTheirSteps()
	{
		guiControl.buttoncalculations(200, 100, 1000, 500);
		Assert.Equal(new[] { 2f, 100f, 5f, 10f }, new[] { guiControl.xval, guiControl.xdashval, guiControl.ydashval, guiControl.zval });
		// With zeros as the middle arguments, the test expects positive infinity rather than an
		// exception, which is what float division by zero yields.
		guiControl.buttoncalculations(200, 0, 0, 500);
		Assert.True(float.IsPositiveInfinity(guiControl.xval) && float.IsPositiveInfinity(guiControl.xdashval));
	}

	[Fact]
	public void PrintMy_LogsOnlyMessagesWithDoubleUnderscore()
	{
		var log = new List<string>();
		// The finally block restores the previous sink even if a call throws, so later tests log
		// normally.
		Action<string> old = Debug.Output;
		Debug.Output = log.Add;
		// Of these inputs, only "a__b" is logged: a single underscore is not enough, and the
		// non-string 42 is ignored.
		try { printMy.printMyResult("plain"); printMy.printMyResult("_ one"); printMy.printMyResult("a__b"); printMy.printMyResult(42); }
		finally { Debug.Output = old; }
		Assert.Equal(new[] { "a__b" }, log);
	}

	[Fact]
	public void BGSound_MusicCarriesAcrossScenesWithVolumeAndMute()
	{
		Fresh.Start();
		BGSoundManager bg = BGSoundManager.Instance;
		Assert.Same(G("BGSoundManager").GetComponent<BGSoundManager>(), bg);
		AudioClip clip = Scenes.Clip("menu");
		bg.PlayAudioClip(clip);
		// Loading a scene keeps the same manager, and its clip keeps playing on loop.
		Engine.Load("SM3DLevel-1Change");
		Assert.Same(bg, BGSoundManager.Instance);
		Assert.True(bg && bg.audio.isPlaying && bg.audio.loop);
		Assert.Same(clip, bg.audio.clip);
		// SetVolume takes a percentage: 50 becomes an audio volume of 0.5.
		bg.SetVolume(50);
		Near(0.5f, bg.audio.volume, 0.0001f);
		bg.IsMute = true;
		Assert.True(bg.audio.mute && bg.IsMute);
		bg.StopPlaying();
		Assert.False(bg.audio.isPlaying);
		// After the object is destroyed and one frame has passed, Instance supplies a different
		// manager that has its own AudioSource.
		UnityEngine.Object.Destroy(bg.gameObject);
		Engine.Frame();
		BGSoundManager made = BGSoundManager.Instance;
		Assert.True(made && made != bg && made.audio);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ScreenTransition_FadesToItsLevelOnce()
	{
		Fresh.Start();
		int loads = 0;
		Action<string> build = Engine.SceneBuilder;
		// The wrapper counts scene builds while still calling the original builder. The expected 2
		// is the initial load plus exactly one transition.
		Engine.SceneBuilder = n => { loads++; build(n); };
		Engine.Load("SM3DLevel-1");
		Engine.Run(0.9f);
		Assert.Equal("SM3DLevel-1", Application.loadedLevelName);
		Assert.True(GameObject.Find("AutoFade"));
		Engine.Run(3);
		Assert.Equal("SM3DLevel-1Change", Application.loadedLevelName);
		Assert.Equal(2, loads);
		Assert.False(GameObject.Find("AutoFade"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MoreGames_TapAsksTheDeviceOnceTheMenuMadeJo()
	{
		Level();
		// Before gameConfigs.jo is set, a tap makes no Android call.
		Player.Tap("moregames");
		Assert.Empty(AndroidJavaClass.Calls);
		gameConfigs.jo = new AndroidJavaClass("com.example.passmsg.MainActivity"); // as MenuPage does
		Assert.Equal("tapped moregames", Player.Tap("moregames"));
		Assert.Equal(new[] { "moreGames()" }, AndroidJavaClass.Calls);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CombineChildren_OneMeshPerMaterial()
	{
		Level();
		Engine.Frame();
		var made = new Dictionary<string, int>();
		// Under "meshes", each child named "Combined mesh" is recorded as material name → vertex
		// count. Every other child must have had its renderer disabled.
		foreach (Transform c in T("meshes"))
			if (c.name == "Combined mesh") made[c.GetComponent<Renderer>().sharedMaterial.name] = c.GetComponent<MeshFilter>().mesh.vertices.Length;
			else Assert.False(c.GetComponent<Renderer>().enabled);
		// One combined mesh is made per material: 6 vertices for rock and 3 for grass.
		Assert.Equal(new Dictionary<string, int> { { "rock", 6 }, { "grass", 3 } }, made);
		// meshesOne holds a single rock object. It keeps its own renderer enabled and its two
		// children.
		GameObject one = G("meshesOne");
		Assert.Equal("rock", one.renderer.sharedMaterial.name);
		Assert.True(one.renderer.enabled);
		Near(new Vector3(2, 0, 0), one.GetComponent<MeshFilter>().mesh.vertices[5]);
		Assert.Equal(2, one.transform.childCount);
		Assert.Empty(Engine.Errors);
	}
}
