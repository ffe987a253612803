using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds, for each scene name the game loads, just the objects that scene's scripts look up or are
/// handed, named as they look them up, with blank placeholders for art.
/// </summary>
public static partial class Scenes
{
	/// <summary>Starts the game as the player does: prefabs registered, then the splash scene.</summary>
	public static void Start(Action<string> onLoad = null, string first = "Splash")
	{
		Engine.Reset();
		Engine.SceneBuilder = name => { if (onLoad != null) onLoad(name); Build(name); };
		Engine.Build(() => Prefabs());
		Engine.Load(first);
	}

	public static void Build(string name)
	{
		slot = 0;
		switch (name)
		{
			case "Splash": Splash(); break;
			case "MainMenu": case "Menu": Menu(); break;
			case "selectYourGameMode": GameMode(); break;
			case "characterSelection": CharacterSelection(); break;
			case "StorePage": Store(); break;
			case "LevelSelection": LevelSelection(); break;
			case "LoadingScene": LoadingScene(); break;
			case "Game_Single": case "Game": Game(); break;
			default: Behaviours(name); break;
		}
	}

	static int slot;

	static partial void Prefabs();
	static partial void Menu();
	static partial void GameMode();
	static partial void CharacterSelection();
	static partial void Store();
	static partial void LevelSelection();
	static partial void LoadingScene();
	static partial void Game();
	static partial void Behaviours(string level);

	/// <summary>The splash, with the managers that the game keeps across loads.</summary>
	static void Splash()
	{
		UICamera();
		Make("Splash").AddComponent<Wait>();
		Make("gameConfigs").AddComponent<gameConfigs>();
		Make("MironoMultiManager").AddComponent<MironoMultiManager>();
		Make("InitializeParseUser").AddComponent<InitializeParseUser>();
		Make("BGSoundManager").AddComponent<BGSoundManager>();
		Make("SoundManager").AddComponent<SoundManager>();
		PopupManager popups = Make("PopupManager").AddComponent<PopupManager>();
		GameObject[] p = Many("", 5, popups.transform);
		string[] names = { "blurBoard", "joiningRoom", "waitingPop", "waitingClose", "loadingAnim" };
		for (int i = 0; i < 5; i++) { p[i].name = names[i]; p[i].SetActive(false); }
		p[3].transform.localPosition = new Vector3(7, -4, -1);
		p[3].AddComponent<BoxCollider>();
		popups.blurBoard = p[0]; popups.joiningRoom = p[1]; popups.waitingPop = p[2]; popups.waitingPopClose = p[3]; popups.loadingAnim = p[4];
	}

	public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (parent) g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		GameObject g = Make(name, parent);
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}

	/// <summary>A tappable object: a collider in its own place on the screen of the scene's orthographic camera.</summary>
	public static GameObject Button(string name, Transform parent = null)
	{
		GameObject g = Make(name, parent, -8f + (slot % 8) * 2.25f, 4.2f - (slot / 8) * 1.2f, 0);
		slot++;
		g.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
		g.AddComponent<SpriteRenderer>();
		return g;
	}

	public static TextMesh Text(string name, Transform parent = null, string text = "")
	{
		TextMesh t = Make(name, parent).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	/// <summary>The scene's orthographic camera at z -10 looking along z, tagged MainCamera.</summary>
	public static Camera UICamera(string name = "Main Camera")
	{
		GameObject g = Make(name, null, 0, 0, -10);
		g.tag = "MainCamera";
		Camera c = g.AddComponent<Camera>();
		c.orthographic = true;
		return c;
	}

	public static GameObject[] Many(string prefix, int count, Transform parent = null)
	{
		var list = new List<GameObject>();
		for (int i = 0; i < count; i++) list.Add(Make(prefix + i, parent));
		return list.ToArray();
	}

	public static Sprite Sprite(string name) { return new Sprite { name = name }; }
	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
}
