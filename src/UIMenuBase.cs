/*
 * Runs the menu panels around a game: weapon select, settings, shop, and level or custom-mode
 * setup. 'ShowStore' events call ShowMenuBase, which sets Data.YouxiZhuangTai and activates one
 * matching sub-panel. 'ResponseStoreBtn' strings go to MenuBaseBtnClick, which handles global
 * buttons first. Map, page, mode, enemy count and level buttons act only in GAME_MAP. Pressing
 * Play there starts a game half a second later by building the map prefab and broadcasting
 * 'startGame'. Music and sound flags live in PlayerPrefs and are mirrored into Data.
 */
using UnityEngine;

public class UIMenuBase : MonoBehaviour
{

	public GameObject MenuBaseUI;
	public GameObject SelectLevelUI;
	public GameObject SelectWeaponUI;
	public GameObject SettingUI;
	public GameObject ShopUI;
	public GameObject MapSelectedIcon;
	public UISprite MusicToggle;
	public UISprite SoundToggle;
	public UISlider SensitivitySlider;
	public UILabel SensitivityVauleText;
	public UISlider IntelligentSlider;
	public UILabel IntelligentText;
	public UILabel EnemyCountText;
	public Material MapSkybox;
	public UILabel ModeDescText;
	public GameObject CustomSetShow;
	public Transform LevelShow;
	public UISprite[] MapPositions;
	public GameObject[] MapPrefabs;

	// temp data
	int currentPage = 0;
	/// <summary>
	/// Each page shows 10 level buttons, so page 0 covers levels 1 to 10 and page 2 covers 21 to
	/// 30.
	/// </summary>
	int pageLevelNum = 10;
	int pageNum = 10;
	/// <summary>
	/// Static so UIGameOver can read and advance it. A value of -1 means no level was chosen, and
	/// StartGameDelay then falls back to the map's unlocked level.
	/// </summary>
	public static int CurrentSelectLevel = -1;
	/// <summary>
	/// The level last clicked on the grid, used when SelectLevelSelect is called with true.
	/// </summary>
	int selectLevel = 1;

	/// <summary>
	/// Read from PlayerPrefs on every access and treated as on when the key is missing. The setter
	/// updates the toggle sprite before saving.
	/// </summary>
	public bool IsMusicOn {
		get {
			return PlayerPrefs.GetInt ("ismusic", 1) == 1;
		}
		set {
			SetMusic(value);
			PlayerPrefs.SetInt ("ismusic", value ? 1 : 0);
		}
	}

	void SetMusic (bool b)
	{
		if (b) {
			MusicToggle.spriteName = "on";
		} else {
			MusicToggle.spriteName = "off";
		}
		
	}
	

	public bool IsSoundOn {
		get {
			return PlayerPrefs.GetInt ("issound", 1) == 1;
		}
		set {
			SetSound (value);
			PlayerPrefs.SetInt ("issound", value ? 1 : 0);
		}
	}

	void SetSound (bool  b)
	{
		if (b) {
			SoundToggle.spriteName = "on";
		} else {
			SoundToggle.spriteName = "off";
		}
		
	}

	public void MusicToggleClick ()
	{
		// Flips the stored value, then reads it back into Data so audio follows the saved setting.
		IsMusicOn = !IsMusicOn;
		Data.YinyueKai = IsMusicOn;
		if (Data.YinyueKai) {
			AudioManager.instance.PlayMenuAudio ();
		} else {
			AudioManager.instance.PauseMusic ();
		}
	}

	public void SoundToggleClick ()
	{
		IsSoundOn = !IsSoundOn;
		Data.ShenyinKai = IsSoundOn;
	}

	void Start ()
	{
		// Settings are copied into Data and the sprites before the listeners are registered.
		// MapSelectedSet takes a zero-based index, hence the minus one.
		Data.ShenyinKai = IsSoundOn;
		Data.YinyueKai = IsMusicOn;
		SetSound (Data.ShenyinKai);
		SetMusic (Data.YinyueKai);
		Messenger<Data.GState>.AddListener ("ShowStore", new Callback<Data.GState> (ShowMenuBase));
		Messenger<string>.AddListener ("ResponseStoreBtn", new Callback<string> (MenuBaseBtnClick));

		MapSelectedSet (Data.CurMapIndex - 1);
	}



	void Update ()
	{
	}

	public void ShowMenuBase (Data.GState gameState)
	{
		// Only weapon select clears the skybox and shows a gun; ShiYongQiang values above 10 fall
		// back to gun 0. Every other state passes -1.
		if (gameState == Data.GState.GAME_SELECTWEAPON) {
			RenderSettings.skybox = null;
			Show3dGunsCtrl.instance.ShowGunById ((Data.ShiYongQiang > 10) ? 0 : Data.ShiYongQiang);

		} else {
			Show3dGunsCtrl.instance.ShowGunById (-1);
		}
		switch (gameState) {
		case Data.GState.GAME_SELECTWEAPON:
			Data.YouxiZhuangTai = Data.GState.GAME_SELECTWEAPON;
			MenuBaseUI.SetActive (true);
			SelectLevelUI.SetActive (false);
			SelectWeaponUI.SetActive (true);
			SettingUI.SetActive (false);
			ShopUI.SetActive (false);
			UIMapSelect._instance.ShowMapUI (false);
			
			Messenger.Broadcast ("ShowWeapons");
			Messenger.Broadcast ("ShowWeapon");
			Messenger.Broadcast ("updateStoreData");
			
			break;
		case Data.GState.GAME_SETTING:
			Data.YouxiZhuangTai = Data.GState.GAME_SETTING;
			MenuBaseUI.SetActive (true);
			SelectLevelUI.SetActive (false);
			SelectWeaponUI.SetActive (false);
			SettingUI.SetActive (true);
			ShopUI.SetActive (false);
			UIMapSelect._instance.ShowMapUI (false);
			
			Messenger.Broadcast ("updateStoreData");
			
			break;
		case Data.GState.GAME_SHOP:
			Data.YouxiZhuangTai = Data.GState.GAME_SHOP;
			MenuBaseUI.SetActive (true);
			SelectLevelUI.SetActive (false);
			SelectWeaponUI.SetActive (false);
			SettingUI.SetActive (false);
			ShopUI.SetActive (true);
			UIMapSelect._instance.ShowMapUI (false);
			Messenger.Broadcast ("updateStoreData");
			
			break;
		case Data.GState.GAME_MAP:
			// Inverse of OnIntelligent: DiRenZhiLi 1 gives slider 0, and 51 gives 0.5.
			IntelligentSlider.sliderValue = (Data.DiRenZhiLi - 1) * 0.01f;
			Data.YouxiZhuangTai = Data.GState.GAME_MAP;
			MenuBaseUI.SetActive (true);
			SelectLevelUI.SetActive (true);
			SelectWeaponUI.SetActive (false);
			SettingUI.SetActive (false);
			ShopUI.SetActive (false);
			UIMapSelect._instance.ShowMapUI (false);
			Messenger.Broadcast ("updateStoreData");
			
			if (Data.MoShi == Data.Mode.Level) {
				LevelShow.gameObject.SetActive (true);
				CustomSetShow.SetActive (false);
				SelectLevelSelect (false);
			} else {
				
				LevelShow.gameObject.SetActive (false);
				CustomSetShow.SetActive (true);
				ShowCustomData ();
			}
			
			break;
		// Leaves the state and the map panel alone, because ShowMapUI(true) sends GAME_NONE itself
		// while opening the map panel.
		case Data.GState.GAME_NONE:
			MenuBaseUI.SetActive (true);
			SelectLevelUI.SetActive (false);
			SelectWeaponUI.SetActive (false);
			SettingUI.SetActive (false);
			ShopUI.SetActive (false);
			break;
		// Reached by GAME_PLAY from StartGameDelay and GAME_MENU from Back, and hides every panel.
		default:
			MenuBaseUI.SetActive (false);
			SelectLevelUI.SetActive (false);
			SelectWeaponUI.SetActive (false);
			SettingUI.SetActive (false);
			ShopUI.SetActive (false);
			UIMapSelect._instance.ShowMapUI (false);
			break;
		}

	}

	void ShowCustomData ()
	{
		ModeDescText.text = string.Empty;
		IntelligentText.text = "Terrorist Intelligent:          [00ff00]" + Data.DiRenZhiLi + "[-]";
		EnemyCountText.text = "" + Data.ZiDingYiMoShi_DiRenShu;
	}
	
	void SelectLevelSelect (bool bSelectedLevel)
	{
		MapSelectedSet (Data.CurMapIndex - 1);
		
		LevelSelectControl ctrl = SelectLevelUI.GetComponent<LevelSelectControl> ();
		ctrl.SelectCursor.SetActive (false);
		
		// Page 1, for example, reads "Level 11 -- 20".
		ModeDescText.text = "Level " + ((currentPage * pageLevelNum) + 1) + " -- " + ((currentPage + 1) * pageLevelNum);
		for (int i = 0; i < pageLevelNum; i++) {
			int level = (currentPage * pageLevelNum) + i + 1;
			ctrl.Nums [i].text = "" + level;
			
			// adjust lock state
			int openLevel = 1;
			// openLevel stays 1 unless the mode is Level and the map is 1 to 4.
			if (Data.MoShi == Data.Mode.Level) {
				switch (Data.CurMapIndex) {
				case 1:
					openLevel = Data.GuanKaMoShi_DiTu1;
					break;
				case 2:
					openLevel = Data.GuanKaMoShi_DiTu2;
					break;
				case 3:
					openLevel = Data.GuanKaMoShi_DiTu3;
					break;
				case 4:
					openLevel = Data.GuanKaMoShi_DiTu4;
					break;
				}
			}
			
			// Levels above openLevel are locked; with openLevel 7, buttons 1 to 7 open.
			if (openLevel >= level) {
				ctrl.Locks [i].SetActive (false);
			} else {
				ctrl.Locks [i].SetActive (true);
			}
			// With false, the cursor goes to the highest unlocked level; with true, it goes to the
			// clicked selectLevel. The value is the same on every pass.
			if (!bSelectedLevel) {
				CurrentSelectLevel = openLevel;
			}
			else {
				CurrentSelectLevel = selectLevel;
			}
			
			// The cursor only appears when the chosen level falls on the current page; otherwise
			// it stays hidden from the earlier SetActive(false).
			if (CurrentSelectLevel == level) {
				ctrl.SelectCursor.SetActive (true);
				ctrl.SelectCursor.transform.localPosition = ctrl.Levels [i].transform.localPosition;
			}
		}
	}
	
	
	void StartGameDelay ()
	{
		// With no level chosen, the game uses the unlocked level of the current map.
		if (CurrentSelectLevel == -1) {
			switch (Data.CurMapIndex)
			{
			case 1:
				CurrentSelectLevel=Data.GuanKaMoShi_DiTu1;
				break;
			case 2:
				CurrentSelectLevel=Data.GuanKaMoShi_DiTu2;
				break;
			case 3:
				CurrentSelectLevel=Data.GuanKaMoShi_DiTu3;
				break;
			case 4:
				CurrentSelectLevel=Data.GuanKaMoShi_DiTu4;
				break;
			}
		}
		
		// CreateMap expects a zero-based prefab index.
		CreateMap (Data.CurMapIndex - 1);	
		Data.YouxiZhuangTai = Data.GState.GAME_PLAY;
		
		// GAME_PLAY falls into the default case and hides all menu panels before the game starts.
		ShowMenuBase (Data.GState.GAME_PLAY);
		Messenger.Broadcast ("startGame");
	}
	
	
	public void MenuBaseBtnClick (string btnname)
	{
		if ("MapBtn".Equals (btnname)) {
			UIMapSelect._instance.ShowMapUI (true);
			return;
		} else if ("CoinsBtn".Equals (btnname)) {
			ShowMenuBase (Data.GState.GAME_SHOP);
			return;
		} else if ("SettingsBtn".Equals (btnname)) {
		    // Inverse of OnSensitivity with rounding: LingMinDu 0.53 gives 50.5, truncated to 50,
		    // so the slider reads 0.5.
		    SensitivitySlider.sliderValue = (int)((Data.LingMinDu - 0.03f) * 100 + 0.5f) * 0.01f;
			ShowMenuBase (Data.GState.GAME_SETTING);
			return;
		} else if ("WeaponsBtn".Equals (btnname)) {
			ShowMenuBase (Data.GState.GAME_SELECTWEAPON);
			return;
			
		} else if ("PlayBtn".Equals (btnname)) {
			// From any other screen, the first Play press opens level setup; only a press in
			// GAME_MAP starts the game.
			if (Data.YouxiZhuangTai != Data.GState.GAME_MAP) {
				ShowMenuBase (Data.GState.GAME_MAP);
				return;
			}
			RiseSdk.Instance.ShowAd("start");
			Invoke ("StartGameDelay", 0.5f);
			return;
		} else if ("BackBtn".Equals (btnname)) {
			// Back from map selection goes to the main menu; from any other store screen it
			// returns to map selection.
			if (Data.YouxiZhuangTai == Data.GState.GAME_SELECTMAP) {
				Messenger.Broadcast ("ShowMenu");
				ShowMenuBase (Data.GState.GAME_MENU);
			}
			else {
				UIMapSelect._instance.ShowMapUI (true);	
			}
		
			return;
		}
		
		switch (Data.YouxiZhuangTai) {
		case Data.GState.GAME_MAP: {
				if ("Map1Btn".Equals (btnname)) {
					Data.CurMapIndex = 1;
					
					SelectLevelSelect (false);
				} else if ("Map2Btn".Equals (btnname)) {
					Data.CurMapIndex = 2;
					
					SelectLevelSelect (false);
				} else if ("Map3Btn".Equals (btnname)) {
					Data.CurMapIndex = 3;
					
					SelectLevelSelect (false);
				} else if ("Map4Btn".Equals (btnname)) {
					Data.CurMapIndex = 4;
					
					SelectLevelSelect (false);
				} else if ("PreBtn".Equals (btnname)) {
					if (currentPage <=0) {
						return;
					}
					currentPage--;
					SelectLevelSelect (false);
				} else if ("NextBtn".Equals (btnname)) {
					// currentPage can reach pageNum, so the last page shows levels 101 to 110.
					if (currentPage >=pageNum) {
						return;
					}
					currentPage++;
					SelectLevelSelect (false);
				} else if ("ChangeModeBtn".Equals (btnname)) {
					if (Data.MoShi == Data.Mode.Custom) {
						Data.MoShi = Data.Mode.Level;
					} else {
						Data.MoShi = Data.Mode.Custom;
					}
					// Panels are swapped as in ShowMenuBase so the display matches the new mode.
					if (Data.MoShi == Data.Mode.Level) {
						LevelShow.gameObject.SetActive (true);
						CustomSetShow.SetActive (false);
						SelectLevelSelect (false);
					} else {
						ShowCustomData ();
						LevelShow.gameObject.SetActive (false);
						CustomSetShow.SetActive (true);
					}
				}
				// zi ding yi mo shi
				if ("TAdd".Equals (btnname)) {
					// The enemy count stays between 2 and 100, and the pre-increment saves the new
					// value.
					if (Data.ZiDingYiMoShi_DiRenShu >= 100) {
						return;
					}
					Data.BaoCunDiRenShu (++Data.ZiDingYiMoShi_DiRenShu);
					EnemyCountText.text = "" + Data.ZiDingYiMoShi_DiRenShu;
				} else if ("TReduce".Equals (btnname)) {
					if (Data.ZiDingYiMoShi_DiRenShu <= 2) {
						return;
					}
					Data.BaoCunDiRenShu (--Data.ZiDingYiMoShi_DiRenShu);
					EnemyCountText.text = "" + Data.ZiDingYiMoShi_DiRenShu;
				}
				else if (btnname.StartsWith ("Level")) {
					// The slot number in the button name is offset by the page; "Level3" on page 2
					// gives level 23.
					int cur = int.Parse (btnname.Replace ("Level", string.Empty)) + pageLevelNum * currentPage ;
					// update cursor ui
					int openLevel = 1;
					switch (Data.CurMapIndex) {
					case 1:
						openLevel = Data.GuanKaMoShi_DiTu1;
						break;
					case 2:
						openLevel = Data.GuanKaMoShi_DiTu2;
						break;
					case 3:
						openLevel = Data.GuanKaMoShi_DiTu3;
						break;
					case 4:
						openLevel = Data.GuanKaMoShi_DiTu4;
						break;
					}
					// Clicks on locked levels are ignored.
					if (cur <= openLevel) {
						selectLevel = cur;
						SelectLevelSelect (true);
					}
				}
			}
			break;
		}
	}

	void MapSelectedSet (int i)
	{
		// MapPositions is indexed from zero, so map 1 uses element 0.
		MapSelectedIcon.transform.position = MapPositions [i].transform.position;
	}

	void CreateMap (int index)
	{
		// DestroyImmediate removes earlier maps tagged MAP at once, leaving only the new prefab in
		// the scene.
		GameObject[] gs = GameObject.FindGameObjectsWithTag ("MAP");
		for (int i = 0; i < gs.Length; i++) {
			DestroyImmediate (gs [i]);
		
		}
		Instantiate (MapPrefabs [index]);
	}

	public void OnSensitivity ()
	{
		// Sensitivity is 0.03 plus whole slider percent; slider 0.456 gives 45, so 0.48.
		Data.LingMinDu = 0.03f + (int)(SensitivitySlider.sliderValue * 100) * 0.01f;
		SensitivityVauleText.text  = "Adjust Sensitivity:     " + Data.LingMinDu;

	}

	public void OnIntelligent ()
	{
		// Maps the slider range of 0 to 1 onto 1 to 101; 0.5 gives 51.
		Data.DiRenZhiLi = 1+(int)( IntelligentSlider.sliderValue * 100);
		IntelligentText.text = "Terrorist Intelligent:          [00ff00]" + Data.DiRenZhiLi + "[-]";
	}

}
