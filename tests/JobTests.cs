/*
 * Tests that drive the built scene directly. Each test calls Load, which rebuilds the scene and
 * runs one frame so the Start methods set their instances and listeners. It then clicks handlers,
 * broadcasts messages and runs frames with PlayerLoop.Wait so that Invoke timers come due. The
 * assertions read widgets' active flags, text and positions, Data's static fields and PlayerPrefs.
 * Neither Data nor PlayerPrefs is reset by Load: PlayerPrefs lives in PlayerPrefs.txt in the
 * working folder. So each test either sets the values it depends on or compares against a value it
 * read beforehand. The last test runs the program itself twice in one folder.
 */
using System.Diagnostics;
using UnityEngine;
using Xunit;

// The UI keeps static state (Data, the Messenger, the components' instances).
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the player does, then the rules they rest on. Each loads the scene
/// as the start does and drives it as the player and the rest of the game do.
/// </summary>
public class JobTests
{

	/// <summary>
	/// Both come from UI Root, where Scene.Build adds every UI component.
	/// </summary>
	static UIMenuBase Menu => Get<UIMenuBase> ();
	static UIGameOver Over => Get<UIGameOver> ();

	static T Get<T> () where T : Component
	{
		// This relies on Scene.Build making UI Root first and on Reset having cleared the objects
		// of earlier tests.
		return PlayerLoop.Objects [0].GetComponent<T> ();
	}

	/// <summary>
	/// The scene after its first frame, on the main menu.
	/// </summary>
	static void Load ()
	{
		Scene.Build ();
		// This first frame runs Start on the root's behaviours; as AudioManager and UIGameIn show,
		// Start sets the static instances and adds the Messenger listeners that the tests call.
		PlayerLoop.Frame ();
		// Data is static and outlives each test, so the state is put back to the main menu.
		Data.YouxiZhuangTai = Data.GState.GAME_MENU;
	}

	static void OpenLevelSetup ()
	{
		UIMainMenu.instance.MainMenuBtnClick ("PlayBtn");
		// SMapN checks the unlock of map index N - 1, as the map-selection test shows. So SMap1 is
		// map 0, which MapSelect always opens, and this path needs no saved unlock.
		UIMapSelect._instance.MapUIBtnClick ("SMap1");
	}

	static void Play ()
	{
		OpenLevelSetup ();
		Menu.MenuBaseBtnClick ("PlayBtn");
		// 0.6 s is 30 frames of 0.02 s each. That passes the half second after which the game
		// starts: the state is still GAME_MAP at 0.4 s.
		PlayerLoop.Wait (0.6f);
	}

	static void EndGame (bool win)
	{
		// The same broadcast the rest of the game sends when a game ends.
		Messenger<bool>.Broadcast ("showGameOver", win);
		// Waits so that any Invoke due within 0.6 s has run before the test asserts.
		PlayerLoop.Wait (0.6f);
	}

	[Fact]
	public void MainMenuOpensMapSelectionShopSettingsAndExit ()
	{
		Load ();
		UIMainMenu.instance.MainMenuBtnClick ("PlayBtn");
		Assert.True (UIMapSelect._instance.MapUI.active);
		Assert.False (UIMainMenu.instance.MainMenuUI.active);
		Assert.Equal (Data.GState.GAME_SELECTMAP, Data.YouxiZhuangTai);
		UIMainMenu.instance.MainMenuBtnClick ("ShopBtn");
		Assert.True (Menu.ShopUI.active);
		UIMainMenu.instance.MainMenuBtnClick ("SettingBtn");
		Assert.True (Menu.SettingUI.active);
		Assert.False (Menu.ShopUI.active);
		UIMainMenu.instance.MainMenuBtnClick ("ExitBtn");
		Assert.Equal ("exit", RiseSdk.Instance.Last);
	}

	[Fact]
	public void EscapeActsByGameState ()
	{
		Load ();
		// Cleared so the next assertion shows that this Escape frame made the exit request, not an
		// earlier test.
		RiseSdk.Instance.Last = null;
		// The key counts as down for this one frame only.
		PlayerLoop.Frame (KeyCode.Escape);
		Assert.Equal ("exit", RiseSdk.Instance.Last);
		UIMainMenu.instance.MainMenuBtnClick ("ShopBtn");
		PlayerLoop.Frame (KeyCode.Escape);
		Assert.False (Menu.ShopUI.active);
		Assert.True (UIMapSelect._instance.MapUI.active);
		// ignored in map selection
		PlayerLoop.Frame (KeyCode.Escape);
		Assert.Equal (Data.GState.GAME_SELECTMAP, Data.YouxiZhuangTai);
		Assert.True (UIMapSelect._instance.MapUI.active);
		Play ();
		EndGame (false);
		// Escape on the result screen goes back to map selection.
		PlayerLoop.Frame (KeyCode.Escape);
		Assert.False (Over.GameOverUI.active);
		Assert.True (UIMapSelect._instance.MapUI.active);
		Play ();
		// Escape during play pauses the game.
		PlayerLoop.Frame (KeyCode.Escape);
		Assert.Equal (Data.GState.GAME_PAUSE, Data.YouxiZhuangTai);
		// ignored while paused
		PlayerLoop.Frame (KeyCode.Escape);
		Assert.Equal (Data.GState.GAME_PAUSE, Data.YouxiZhuangTai);
		Assert.True (UIGamePause.instance.PauseUIObj.active);
	}

	[Fact]
	public void MapSelectionOpensUnlockedMapsAndAsksAnAdForLockedOnes ()
	{
		Load ();
		// Both unlocks are set, because saved values from earlier runs would otherwise decide
		// which map is locked.
		PlayerPrefs.SetInt ("DiTuJieSuo1", 1);
		PlayerPrefs.SetInt ("DiTuJieSuo2", 0);
		UIMainMenu.instance.MainMenuBtnClick ("PlayBtn");
		// A locked map asks for a reward ad with its number and leaves CurMapIndex and the panel
		// unchanged.
		UIMapSelect._instance.MapUIBtnClick ("SMap3");
		Assert.Equal ("reward ad 3", RiseSdk.Instance.Last);
		Assert.Equal (1, Data.CurMapIndex);
		Assert.True (UIMapSelect._instance.MapUI.active);
		UIMapSelect._instance.MapUIBtnClick ("SMap2");
		Assert.Equal (2, Data.CurMapIndex);
		Assert.Equal (Data.GState.GAME_MAP, Data.YouxiZhuangTai);
		Assert.True (Menu.SelectLevelUI.active);
		Assert.False (UIMapSelect._instance.MapUI.active);
	}

	[Fact]
	public void MenuPanelsShowTheirPartsAndMoveBetweenMenus ()
	{
		Load ();
		// The weapon panel should then show only Guns[3].
		Data.ShiYongQiang = 3;
		Data.LingMinDu = 0.53f;
		OpenLevelSetup ();
		Menu.MenuBaseBtnClick ("WeaponsBtn");
		Assert.True (Menu.SelectWeaponUI.active);
		Assert.Single (Show3dGunsCtrl.instance.Guns, g => g.active);
		Assert.True (Show3dGunsCtrl.instance.Guns [3].active);
		Menu.MenuBaseBtnClick ("CoinsBtn");
		Assert.True (Menu.ShopUI.active);
		Assert.DoesNotContain (Show3dGunsCtrl.instance.Guns, g => g.active);
		Menu.MenuBaseBtnClick ("SettingsBtn");
		Assert.True (Menu.SettingUI.active);
		// A sensitivity of 0.53 shows as 0.5 on the slider, the reverse of the slider test below.
		Assert.Equal (0.5f, Menu.SensitivitySlider.sliderValue);
		Menu.MenuBaseBtnClick ("MapBtn");
		Assert.True (UIMapSelect._instance.MapUI.active);
		Menu.MenuBaseBtnClick ("BackBtn");
		Assert.True (UIMainMenu.instance.MainMenuUI.active);
		Assert.False (Menu.MenuBaseUI.active);
		Assert.Equal (Data.GState.GAME_MENU, Data.YouxiZhuangTai);
	}

	[Fact]
	public void LevelSetupShowsLocksFromProgressAndMovesTheCursor ()
	{
		Load ();
		Data.MoShi = Data.Mode.Level;
		// Progress 3 on map 1 opens levels 1..3. So three locks are hidden, Lock4 (index 3) shows,
		// and the cursor starts on Levels[2].
		Data.BaoCunDiTuJinDu (1, 3);
		Data.BaoCunDiTuJinDu (2, 1);
		OpenLevelSetup ();
		LevelSelectControl ctrl = Menu.SelectLevelUI.GetComponent<LevelSelectControl> ();
		// The first page numbers its buttons 1..10.
		Assert.Equal ("10", ctrl.Nums [9].text);
		Assert.Equal (3, ctrl.Locks.Count (l => !l.active));
		Assert.True (ctrl.Locks [3].active);
		Assert.Equal (ctrl.Levels [2].transform.localPosition, ctrl.SelectCursor.transform.localPosition);
		Menu.MenuBaseBtnClick ("Level2");
		Assert.Equal (ctrl.Levels [1].transform.localPosition, ctrl.SelectCursor.transform.localPosition);
		// a locked level is ignored
		Menu.MenuBaseBtnClick ("Level5");
		Assert.Equal (ctrl.Levels [1].transform.localPosition, ctrl.SelectCursor.transform.localPosition);
		// The next page relabels the same ten buttons 11..20 and hides the cursor.
		Menu.MenuBaseBtnClick ("NextBtn");
		Assert.Equal ("Level 11 -- 20", Menu.ModeDescText.text);
		Assert.Equal ("11", ctrl.Nums [0].text);
		Assert.False (ctrl.SelectCursor.active);
		Menu.MenuBaseBtnClick ("PreBtn");
		// Map 2 has progress 1, so only Level1 is open and the cursor moves back to Levels[0].
		Menu.MenuBaseBtnClick ("Map2Btn");
		Assert.Equal (2, Data.CurMapIndex);
		Assert.True (ctrl.Locks [1].active);
		Assert.Equal (ctrl.Levels [0].transform.localPosition, ctrl.SelectCursor.transform.localPosition);
		// Compared by world position, since the icon and the map icons have different parents.
		Assert.Equal (Menu.MapPositions [1].transform.position, Menu.MapSelectedIcon.transform.position);
	}

	[Fact]
	public void CustomModeSwitchesAndSavesTheEnemyCount ()
	{
		Load ();
		Data.MoShi = Data.Mode.Level;
		// Starts from 10, so TAdd gives 11 and TReduce gives 10 again. The saved value is checked
		// after each click.
		Data.BaoCunDiRenShu (10);
		OpenLevelSetup ();
		Menu.MenuBaseBtnClick ("ChangeModeBtn");
		Assert.Equal (Data.Mode.Custom, Data.MoShi);
		Assert.True (Menu.CustomSetShow.active);
		Assert.False (Menu.LevelShow.gameObject.active);
		Menu.MenuBaseBtnClick ("TAdd");
		Assert.Equal ("11", Menu.EnemyCountText.text);
		Assert.Equal (11, PlayerPrefs.GetInt ("ZiDingYiMoShi_DiRenShu", 0));
		Menu.MenuBaseBtnClick ("TReduce");
		Assert.Equal (10, PlayerPrefs.GetInt ("ZiDingYiMoShi_DiRenShu", 0));
		Menu.MenuBaseBtnClick ("ChangeModeBtn");
		Assert.Equal (Data.Mode.Level, Data.MoShi);
		Assert.True (Menu.LevelShow.gameObject.active);
	}

	[Fact]
	public void PlayInLevelSetupStartsTheGameHalfASecondAfterAnAd ()
	{
		Load ();
		OpenLevelSetup ();
		Menu.MenuBaseBtnClick ("PlayBtn");
		// The ad is asked for at once, before the game starts.
		Assert.Equal ("ad start", RiseSdk.Instance.Last);
		// 20 frames reach 0.4 s, still before the start; 10 more reach 0.6 s.
		PlayerLoop.Wait (0.4f);
		Assert.Equal (Data.GState.GAME_MAP, Data.YouxiZhuangTai);
		PlayerLoop.Wait (0.2f);
		Assert.Equal (Data.GState.GAME_PLAY, Data.YouxiZhuangTai);
		// Exactly one active map: a clone of one of the hidden prefabs.
		Assert.Single (GameObject.FindGameObjectsWithTag ("MAP"));
		Assert.True (UIGameIn.instance.GameInUI.active);
		Assert.False (Menu.MenuBaseUI.active);
		// a new game replaces the map
		Play ();
		// A second game must remove the first map, not add a second one.
		Assert.Single (GameObject.FindGameObjectsWithTag ("MAP"));
	}

	[Fact]
	public void SettingsTogglesFlipSaveAndTakeEffect ()
	{
		Load ();
		// Both saved switches are set on, so each first click turns its setting off.
		PlayerPrefs.SetInt ("ismusic", 1);
		PlayerPrefs.SetInt ("issound", 1);
		Menu.MusicToggleClick ();
		Assert.Equal ("off", Menu.MusicToggle.spriteName);
		Assert.False (Data.YinyueKai);
		Assert.False (AudioManager.instance.MusicSource.isPlaying);
		Menu.MusicToggleClick ();
		Assert.Equal ("on", Menu.MusicToggle.spriteName);
		Assert.Equal (1, PlayerPrefs.GetInt ("ismusic", 0));
		Assert.True (AudioManager.instance.MusicSource.isPlaying);
		Menu.SoundToggleClick ();
		Assert.Equal ("off", Menu.SoundToggle.spriteName);
		Assert.Equal (0, PlayerPrefs.GetInt ("issound", 1));
		Assert.False (Data.ShenyinKai);
		Play ();
		EndGame (true);
		// With sound off, AudioManager.PlaySound skips Play, so the win sound never starts.
		Assert.False (AudioManager.instance.SoundSource.isPlaying);
	}

	[Fact]
	public void NoticesShowForTheirTimeAndOnlyInPlay ()
	{
		Load ();
		UIGameInMsg msg = Get<UIGameInMsg> ();
		// Notices only show during play.
		Data.YouxiZhuangTai = Data.GState.GAME_PLAY;
		// The start positions, to check that the texts move.
		Vector3 msgAt = msg.EMsgText.transform.position, waveAt = msg.WaveText.transform.position;
		Messenger<float>.Broadcast ("showEnemyBlood", 0.5f);
		Messenger<string>.Broadcast ("showKillEnemyMsg", "Headshot!");
		Messenger<string>.Broadcast ("showWave", "Wave 2");
		PlayerLoop.Wait (0.4f);
		Assert.Equal (0.5f, msg.EBloodSlider.sliderValue);
		Assert.Equal ("Headshot!", msg.EMsgText.text);
		Assert.True (msg.EMsgText.transform.position.y > msgAt.y);
		Assert.True (msg.WaveText.transform.position.x > waveAt.x);
		Assert.Equal (Color.green, msg.WaveText.color);
		// After 1.7 s in all, the kill message is gone but the blood bar still shows; after 2.1 s
		// the bar is gone too.
		PlayerLoop.Wait (1.3f);
		Assert.False (msg.EMsgText.gameObject.active);
		Assert.True (msg.EBloodSlider.gameObject.active);
		PlayerLoop.Wait (0.4f);
		Assert.False (msg.EBloodSlider.gameObject.active);
		// timers wait while time is stopped
		Time.timeScale = 0;
		// A timeScale of 0 makes deltaTime 0, so Time.time stays put and no Invoke comes due over
		// these 250 frames.
		PlayerLoop.Wait (5);
		Assert.True (msg.WaveText.gameObject.active);
		Time.timeScale = 1;
		PlayerLoop.Wait (3);
		Assert.False (msg.WaveText.gameObject.active);
		Messenger<float>.Broadcast ("showEnemyBlood", 0.5f);
		Data.YouxiZhuangTai = Data.GState.GAME_MENU;
		PlayerLoop.Frame ();
		// The bar is hidden within one frame once the state leaves play.
		Assert.False (msg.EBloodSlider.gameObject.active);
	}

	[Fact]
	public void PauseStopsTimeAndMenuLeavesTheGame ()
	{
		Load ();
		Play ();
		UIGameIn.instance.GameInBtnClick ("PauseBtn");
		// Pausing stops time.
		Assert.Equal (0, Time.timeScale);
		Assert.True (UIGamePause.instance.PauseUIObj.active);
		UIGamePause.instance.PauseUIBtnClick ("Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (Data.GState.GAME_PLAY, Data.YouxiZhuangTai);
		// Tagged objects the Menu button is expected to remove.
		new GameObject ("Gangster") { tag = "Gangsters" };
		new GameObject ("Dying") { tag = "GangstersDeath" };
		// The saved bullet count differs from the count in memory, so the assertion shows Menu
		// saved it.
		PlayerPrefs.SetInt ("ZiDanShu", 0);
		Data.ZiDanShu = 42;
		UIGameIn.instance.GameInBtnClick ("PauseBtn");
		UIGamePause.instance.PauseUIBtnClick ("Menu");
		// Destroy only removes objects at the end of a frame, so a frame runs before the check.
		PlayerLoop.Frame ();
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Gangsters"));
		Assert.Empty (GameObject.FindGameObjectsWithTag ("GangstersDeath"));
		Assert.Equal (42, PlayerPrefs.GetInt ("ZiDanShu", 0));
		Assert.Equal (1, Time.timeScale);
		Assert.False (UIGameIn.instance.GameInUI.active);
		Assert.True (UIMapSelect._instance.MapUI.active);
	}

	[Fact]
	public void ResultScreenShowsAndSavesTheGame ()
	{
		Load ();
		Data.MoShi = Data.Mode.Level;
		Data.ShenyinKai = true;
		// Progress 4 puts the cursor, and so the level played, on level 4.
		Data.BaoCunDiTuJinDu (1, 4);
		Data.BaoCunPinjiaShu (0);
		Play ();
		Data.JiShaShu = 5;
		Data.KillCount = 7;
		Data.HeadShotCount = 2;
		Data.RewardCoins = 30;
		// Total kills outlive each run, so the test compares against the value read before the
		// game ends.
		int kills = PlayerPrefs.GetInt ("ZongJiShaShu", 0);
		EndGame (false);
		Assert.Equal ("ad passlevel", RiseSdk.Instance.Last);
		Assert.Equal (Data.GState.GAME_OVER, Data.YouxiZhuangTai);
		Assert.False (UIGameIn.instance.GameInUI.active);
		// KillCount is shown, while JiShaShu (5) is added to the total kills.
		Assert.Equal (new [] { "7", "2", "30", "4" }, new [] { Over.KillCount.text, Over.HeadShotCount.text, Over.GetCoinText.text, Over.LevelText.text });
		Assert.True (Over.LevelText.transform.parent.gameObject.active);
		Assert.False (Over.GetScoreText.transform.parent.gameObject.active);
		Assert.True (Over.failTexture.active);
		Assert.False (Over.winTexture.active);
		Assert.False (Over.NextBtnObj.active);
		// On a loss, Next hides and Restart takes its place.
		Assert.Equal (Over.NextBtnObj.transform.localPosition, Over.RestartBtnObj.localPosition);
		Assert.Same (AudioManager.instance.FailClip, AudioManager.instance.SoundSource.clip);
		Assert.Equal (kills + 5, PlayerPrefs.GetInt ("ZongJiShaShu", 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("PinjiaShu", 0));
		// A loss leaves the progress where it was.
		Assert.Equal (4, Data.GuanKaMoShi_DiTu1);
		Over.GameOverBtnClick ("RestartBtn");
		Assert.False (Over.GameOverUI.active);
		Assert.True (UIGameIn.instance.GameInUI.active);
		Assert.Equal (Data.GState.GAME_PLAY, Data.YouxiZhuangTai);
	}

	[Fact]
	public void WinsRaiseProgressOnlyOnTheTopLevelAndCustomWinsMoveRestart ()
	{
		Load ();
		Data.MoShi = Data.Mode.Level;
		// Progress 5 means level 5 is played, so a win opens level 6 and centres Restart beside
		// the shown Next.
		Data.BaoCunDiTuJinDu (1, 5);
		Play ();
		EndGame (true);
		Assert.Equal (6, PlayerPrefs.GetInt ("GuanKaMoShi_DiTu1", 0));
		Assert.True (Over.NextBtnObj.active);
		Assert.Equal (0, Over.RestartBtnObj.localPosition.x);
		Over.GameOverBtnClick ("NextBtn");
		Assert.Equal (6, UIMenuBase.CurrentSelectLevel);
		// A win on a level below the top, here 3, leaves the progress at 6.
		UIMenuBase.CurrentSelectLevel = 3;
		EndGame (true);
		Assert.Equal (6, Data.GuanKaMoShi_DiTu1);
		Data.MoShi = Data.Mode.Custom;
		Data.RewardScores = 80;
		// The saved score is cleared so that 80 can be seen being saved.
		PlayerPrefs.SetInt ("ZiDingYiMoShi_FenShu1", 0);
		int wins = PlayerPrefs.GetInt ("ShengLiShu", 0);
		EndGame (true);
		Assert.Equal (wins + 1, PlayerPrefs.GetInt ("ShengLiShu", 0));
		Assert.False (Over.NextBtnObj.active);
		Assert.Equal (Over.NextBtnObj.transform.localPosition, Over.RestartBtnObj.localPosition);
		Assert.Equal ("80", Over.GetScoreText.text);
		Assert.True (Over.GetScoreText.transform.parent.gameObject.active);
		Assert.Equal (80, PlayerPrefs.GetInt ("ZiDingYiMoShi_FenShu1", 0));
	}

	[Fact]
	public void EnemyCountStopsAt2And100 ()
	{
		Load ();
		OpenLevelSetup ();
		// Each bound is set first, so the clicks must leave the count unchanged.
		Data.BaoCunDiRenShu (100);
		Menu.MenuBaseBtnClick ("TAdd");
		Assert.Equal (100, Data.ZiDingYiMoShi_DiRenShu);
		Data.BaoCunDiRenShu (2);
		Menu.MenuBaseBtnClick ("TReduce");
		Assert.Equal (2, Data.ZiDingYiMoShi_DiRenShu);
	}

	[Fact]
	public void SliderMiddleGivesSensitivity053AndIntelligence51 ()
	{
		Load ();
		Menu.SensitivitySlider.sliderValue = 0.5f;
		// A middle slider value gives a sensitivity of 0.53.
		Menu.OnSensitivity ();
		Assert.Equal (0.53f, Data.LingMinDu);
		Menu.IntelligentSlider.sliderValue = 0.5f;
		// On the 1..101 scale, the middle gives 51.
		Menu.OnIntelligent ();
		Assert.Equal (51, Data.DiRenZhiLi);
		Assert.Contains ("51", Menu.IntelligentText.text);
	}

	/// <summary>
	/// Level progress and the enemy count, saved in one run of the start, are read back in the next.
	/// </summary>
	[Fact]
	public void SavesLastFromOneRunToTheNext ()
	{
		// A new empty folder, so PlayerPrefs.txt starts empty, and both runs share it.
		string dir = Directory.CreateTempSubdirectory ().FullName;
		string setup = "UIMainMenu.MainMenuBtnClick PlayBtn\nUIMapSelect.MapUIBtnClick SMap1\n";
		// The first run wins level 1 of map 1, opening level 2. It then leaves the result screen,
		// returns to level setup, switches to custom mode and raises the enemy count from 10 to
		// 11.
		Start (dir, setup + "UIMenuBase.MenuBaseBtnClick PlayBtn\nwait 0.6\nsend showGameOver true\nwait 0.6\n"
			+ "UIGameOver.GameOverBtnClick ShopBtn\n" + setup + "UIMenuBase.MenuBaseBtnClick ChangeModeBtn\nUIMenuBase.MenuBaseBtnClick TAdd\n");
		// The second run only opens custom mode and prints what it read back.
		string screens = Start (dir, setup + "UIMenuBase.MenuBaseBtnClick ChangeModeBtn\n");
		// Print lists only active objects, so a missing Lock2 means that lock is hidden.
		Assert.DoesNotContain ("Lock2", screens);
		Assert.Contains ("Lock3", screens);
		Assert.Contains ("EnemyCountText: 11", screens);
	}

	static string Start (string dir, string input)
	{
		// Runs the built program, whose Main reads commands, in the given folder.
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", typeof (Scene).Assembly.Location) {
			WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true
		};
		using Process p = Process.Start (start);
		p.StandardInput.Write (input);
		// Closing input makes ReadLine return null, which ends Main's loop so the process exits.
		p.StandardInput.Close ();
		// Output is read to its end before waiting, so a full output pipe cannot block the child
		// process.
		string output = p.StandardOutput.ReadToEnd ();
		p.WaitForExit ();
		return output;
	}

}
