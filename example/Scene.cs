/*
 * Builds the game's UI scene in code. It clears the player loop, creates "UI Root", adds each UI
 * component to it and fills each component's public fields with new objects (from Obj) or with new
 * widgets (from Child). Objects are listed in the order they are made, so the root is always
 * PlayerLoop.Objects[0], and the tests' Get<T> reads components from there. A panel made hidden
 * also hides everything under it, because GameObject.active checks every parent. Start runs on the
 * next Frame; all these behaviours sit on the active root.
 */
using UnityEngine;

/// <summary>
/// The scene, built in code as the engine's inspector would wire it: one object per field of the
/// UI's components, panels the parents of their widgets. Missing art is a blank placeholder.
/// </summary>
public static class Scene
{

	public static void Build ()
	{
		// Reset comes first so that a second Build drops the earlier scene's objects, pending
		// Invokes and Messenger listeners instead of adding to them.
		PlayerLoop.Reset ();
		// Made first, so it is Objects[0].
		GameObject root = Obj ("UI Root", null);

		UIMainMenu mainMenu = root.AddComponent<UIMainMenu> ();
		mainMenu.MainMenuUI = Obj ("MainMenuUI", root);

		UIMapSelect mapSelect = root.AddComponent<UIMapSelect> ();
		mapSelect.MapUI = Obj ("MapUI", root);
		mapSelect.mapsel = root.AddComponent<MapSelect> ();

		UIMenuBase menu = root.AddComponent<UIMenuBase> ();
		// The hub starts hidden, so every panel under it counts as inactive until it is shown,
		// even though each panel is made shown.
		GameObject hub = menu.MenuBaseUI = Obj ("MenuBaseUI", root, false);
		GameObject levelUI = menu.SelectLevelUI = Obj ("SelectLevelUI", hub);
		menu.SelectWeaponUI = Obj ("SelectWeaponUI", hub);
		GameObject setting = menu.SettingUI = Obj ("SettingUI", hub);
		menu.ShopUI = Obj ("ShopUI", hub);
		menu.MusicToggle = Child<UISprite> ("MusicToggle", setting);
		menu.SoundToggle = Child<UISprite> ("SoundToggle", setting);
		menu.SensitivitySlider = Child<UISlider> ("SensitivitySlider", setting);
		menu.SensitivityVauleText = Child<UILabel> ("SensitivityVauleText", setting);
		menu.MapSkybox = new Material { name = "MapSkybox" };
		menu.ModeDescText = Child<UILabel> ("ModeDescText", levelUI);
		// Four icons in a row at y 150: i = 0..3 gives x = -300, -100, 100, 300. Map n's icon is
		// MapPositions[n - 1].
		menu.MapPositions = Enumerable.Range (0, 4).Select (i => Child<UISprite> ("MapPosition" + (i + 1), levelUI, true, new Vector3 (-300 + 200 * i, 150, 0))).ToArray ();
		menu.MapSelectedIcon = Obj ("MapSelectedIcon", levelUI);
		GameObject custom = menu.CustomSetShow = Obj ("CustomSetShow", levelUI);
		menu.IntelligentSlider = Child<UISlider> ("IntelligentSlider", custom);
		menu.IntelligentText = Child<UILabel> ("IntelligentText", custom);
		menu.EnemyCountText = Child<UILabel> ("EnemyCountText", custom);
		GameObject levelShow = Obj ("LevelShow", levelUI);
		menu.LevelShow = levelShow.transform;
		LevelSelectControl ctrl = levelUI.AddComponent<LevelSelectControl> ();
		ctrl.SelectCursor = Obj ("SelectCursor", levelShow, false);
		// Ten buttons in two rows of five: the column is i % 5 and the row is i / 5. For example,
		// i = 7 gives x = -200 + 100 * 2 = 0 and y = 50 - 100 * 1 = -50.
		ctrl.Levels = Enumerable.Range (0, 10).Select (i => Obj ("Level" + (i + 1), levelShow, true, new Vector3 (-200 + 100 * (i % 5), 50 - 100 * (i / 5), 0))).ToArray ();
		// Nums and Locks run parallel to Levels, and each sits under its own level button.
		ctrl.Nums = ctrl.Levels.Select ((l, i) => Child<UILabel> ("Num" + (i + 1), l)).ToArray ();
		ctrl.Locks = ctrl.Levels.Select ((l, i) => Obj ("Lock" + (i + 1), l)).ToArray ();
		// Prefabs stand outside the scene until CreateMap builds one.
		GameObject prefabs = Obj ("Prefabs", null, false);
		// FindGameObjectsWithTag only returns active objects, so these hidden prefabs never count.
		// Instantiate copies the tag but sets no parent, so a clone stands active at the top.
		menu.MapPrefabs = Enumerable.Range (1, 4).Select (i => Obj ("Map" + i, prefabs)).ToArray ();
		foreach (GameObject map in menu.MapPrefabs) {
			map.tag = "MAP";
		}

		UIGameInMsg msg = root.AddComponent<UIGameInMsg> ();
		// The notices start hidden at separate positions, so the tests can see them move.
		msg.EBloodSlider = Child<UISlider> ("EBloodSlider", root, false, new Vector3 (0, 200, 0));
		msg.EMsgText = Child<UILabel> ("EMsgText", root, false, new Vector3 (0, 100, 0));
		msg.WaveText = Child<UILabel> ("WaveText", root, false, new Vector3 (-300, 0, 0));

		root.AddComponent<UIGamePause> ().PauseUIObj = Obj ("PauseUIObj", root);

		UIGameOver over = root.AddComponent<UIGameOver> ();
		GameObject result = over.GameOverUI = Obj ("GameOverUI", root, false);
		over.KillCount = Child<UILabel> ("KillCount", result);
		over.HeadShotCount = Child<UILabel> ("HeadShotCount", result);
		over.GetCoinText = Child<UILabel> ("GetCoinText", result);
		over.LevelText = Child<UILabel> ("LevelText", Obj ("LevelRow", result));
		over.GetScoreText = Child<UILabel> ("GetScoreText", Obj ("ScoreRow", result));
		over.winTexture = Obj ("winTexture", result);
		over.failTexture = Obj ("failTexture", result);
		over.NextBtnObj = Obj ("NextBtnObj", result, true, new Vector3 (150, -150, 0));
		// This field holds a Transform, not a GameObject. Restart starts at x -150 and Next at x
		// 150.
		over.RestartBtnObj = Obj ("RestartBtnObj", result, true, new Vector3 (-150, -150, 0)).transform;

		UIGameIn gameIn = root.AddComponent<UIGameIn> ();
		// One object is shared by both components.
		over.GameInUI = gameIn.GameInUI = Obj ("GameInUI", root, false);

		AudioManager audio = root.AddComponent<AudioManager> ();
		audio.MusicSource = Child<AudioSource> ("MusicSource", root);
		// These names are what Print shows for a clip that is playing.
		audio.MusicSource.clip = new AudioClip { name = "MenuMusic" };
		audio.SoundSource = Child<AudioSource> ("SoundSource", root);
		audio.WinClip = new AudioClip { name = "WinClip" };
		audio.FailClip = new AudioClip { name = "FailClip" };

		// Eleven hidden guns, Gun0..Gun10, indexed by gun id.
		root.AddComponent<Show3dGunsCtrl> ().Guns = Enumerable.Range (0, 11).Select (i => Obj ("Gun" + i, root, false)).ToArray ();
	}

	/// <summary>
	/// A null parent makes a top-level object. The default position of (0, 0, 0) is the one Print
	/// leaves out.
	/// </summary>
	static GameObject Obj (string name, GameObject parent, bool shown = true, Vector3 localPosition = default)
	{
		GameObject g = new GameObject (name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = localPosition;
		g.SetActive (shown);
		return g;
	}

	static T Child<T> (string name, GameObject parent, bool shown = true, Vector3 localPosition = default) where T : Component, new()
	{
		return Obj (name, parent, shown, localPosition).AddComponent<T> ();
	}

}
