using UnityEngine;

/// <summary>
/// The game's state, settings and saved progress. The saved values are read from PlayerPrefs when
/// Data is first used; each BaoCun saves one of them.
/// </summary>
public static class Data
{

	public enum GState
	{
		GAME_NONE,
		GAME_MENU,
		GAME_SELECTMAP,
		GAME_MAP,
		GAME_SELECTWEAPON,
		GAME_SETTING,
		GAME_SHOP,
		GAME_STORE,
		GAME_PLAY,
		GAME_PAUSE,
		GAME_OVER
	}

	public enum Mode
	{
		Level,
		Custom
	}

	/// <summary>
	/// The main menu shows first, so Escape at start means Exit.
	/// </summary>
	public static GState YouxiZhuangTai = GState.GAME_MENU;
	public static Mode MoShi = Mode.Level;
	/// <summary>
	/// 1-based.
	/// </summary>
	public static int CurMapIndex = 1;

	// set during play by the rest of the game
	public static int JiShaShu;
	public static int KillCount;
	public static int HeadShotCount;
	public static int RewardCoins;
	public static int RewardScores;
	public static int ShiYongQiang;
	public static int ZiDanShu = PlayerPrefs.GetInt ("ZiDanShu", 0);

	// settings
	public static bool YinyueKai = true;
	public static bool ShenyinKai = true;
	public static float LingMinDu = 0.53f;
	/// <summary>
	/// Whole numbers 1..101.
	/// </summary>
	public static int DiRenZhiLi = 51;

	/// <summary>
	/// Level mode: the highest unlocked level of each map.
	/// </summary>
	public static int GuanKaMoShi_DiTu1 = PlayerPrefs.GetInt ("GuanKaMoShi_DiTu1", 1);
	public static int GuanKaMoShi_DiTu2 = PlayerPrefs.GetInt ("GuanKaMoShi_DiTu2", 1);
	public static int GuanKaMoShi_DiTu3 = PlayerPrefs.GetInt ("GuanKaMoShi_DiTu3", 1);
	public static int GuanKaMoShi_DiTu4 = PlayerPrefs.GetInt ("GuanKaMoShi_DiTu4", 1);
	/// <summary>
	/// Custom mode's enemy count, 2..100.
	/// </summary>
	public static int ZiDingYiMoShi_DiRenShu = PlayerPrefs.GetInt ("ZiDingYiMoShi_DiRenShu", 10);
	public static int PinjiaShu = PlayerPrefs.GetInt ("PinjiaShu", 0);

	public static void BaoCunDiTuJinDu (int map, int level)
	{
		switch (map) {
		case 1:
			GuanKaMoShi_DiTu1 = level;
			break;
		case 2:
			GuanKaMoShi_DiTu2 = level;
			break;
		case 3:
			GuanKaMoShi_DiTu3 = level;
			break;
		case 4:
			GuanKaMoShi_DiTu4 = level;
			break;
		}
		PlayerPrefs.SetInt ("GuanKaMoShi_DiTu" + map, level);
	}

	public static void BaoCunDiRenShu (int n)
	{
		ZiDingYiMoShi_DiRenShu = n;
		PlayerPrefs.SetInt ("ZiDingYiMoShi_DiRenShu", n);
	}

	public static void BaoCunPinjiaShu (int n)
	{
		PinjiaShu = n;
		PlayerPrefs.SetInt ("PinjiaShu", n);
	}

	/// <summary>
	/// Custom mode's score on the map.
	/// </summary>
	public static void BaoCunFenShu (int map, int score)
	{
		PlayerPrefs.SetInt ("ZiDingYiMoShi_FenShu" + map, score);
	}

	public static void BaoCunZiDan ()
	{
		PlayerPrefs.SetInt ("ZiDanShu", ZiDanShu);
	}

	public static void ZengJiaZongJiShaShu (int n)
	{
		PlayerPrefs.SetInt ("ZongJiShaShu", PlayerPrefs.GetInt ("ZongJiShaShu", 0) + n);
	}

	public static void ZengJiaShengLiShu ()
	{
		PlayerPrefs.SetInt ("ShengLiShu", PlayerPrefs.GetInt ("ShengLiShu", 0) + 1);
	}

}
