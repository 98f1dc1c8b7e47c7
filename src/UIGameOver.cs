/*
 * Builds the end-of-round screen after a 'showGameOver' event. ShowGameOverUI stores the result,
 * calls ShowAd and schedules ShowGameOverDelay half a second later. That method records totals
 * through Data, sets the state to GAME_OVER and fills the labels. On a Level-mode win it also
 * raises the unlocked level of the current map. Button clicks arrive as 'ResponseGameOverBtn'
 * strings and restart, return to map selection or go to the next level.
 */
using UnityEngine;

public class UIGameOver : MonoBehaviour
{

	public GameObject GameOverUI;
	public UILabel KillCount;
	public UILabel HeadShotCount;
	public GameObject winTexture, failTexture;
	public GameObject GameInUI;
	public GameObject NextBtnObj;
	public Transform RestartBtnObj;

	public UILabel GetCoinText;
	public UILabel LevelText;
	public UILabel GetScoreText;
	/// <summary>
	/// Carries the win flag from ShowGameOverUI to ShowGameOverDelay, because Invoke cannot pass
	/// arguments.
	/// </summary>
	bool isGameWin = false;

	void Start ()
	{
		Messenger<string>.AddListener ("ResponseGameOverBtn", new Callback<string> (GameOverBtnClick));
		Messenger<bool>.AddListener ("showGameOver", new Callback<bool> (ShowGameOverUI));
	}

	void ShowGameOverDelay ()
	{
		// 增加击杀总数
		Data.ZengJiaZongJiShaShu (Data.JiShaShu);
		
		GameInUI.SetActive (false);
		Data.BaoCunZiDan ();
		Data.YouxiZhuangTai = Data.GState.GAME_OVER;
		GameOverUI.SetActive (true);
		KillCount.text = "" + Data.KillCount;
		HeadShotCount.text = "" + Data.HeadShotCount;
		
		GetCoinText.text = "" + Data.RewardCoins;
		
		// Custom mode saves and shows the score and hides the level panel; Level mode does the
		// reverse. Parents are toggled because each label sits inside its panel.
		if (Data.MoShi == Data.Mode.Custom) {
			Data.BaoCunFenShu (Data.CurMapIndex, Data.RewardScores);
			GetScoreText.text = "" + Data.RewardScores;
			GetScoreText.transform.parent.gameObject.SetActive (true);
			LevelText.transform.parent.gameObject.SetActive (false);
		} else {
			LevelText.text = "" + UIMenuBase.CurrentSelectLevel;
			GetScoreText.transform.parent.gameObject.SetActive (false);
			LevelText.transform.parent.gameObject.SetActive (true);
		}
		
		if (isGameWin) {
			winTexture.SetActive (true);
			failTexture.SetActive (false);
			
			AudioManager.instance.PlayWin ();
			if (Data.MoShi == Data.Mode.Custom) {
				// With Next hidden, the Restart button moves into Next's position.
				NextBtnObj.SetActive (false);
				RestartBtnObj.localPosition = NextBtnObj.transform.localPosition;
				Data.ZengJiaShengLiShu ();
			} else {
				NextBtnObj.SetActive (true);
				RestartBtnObj.localPosition = new Vector3 (0,RestartBtnObj.localPosition.y,0);
				
				switch (Data.CurMapIndex) {
				case 1:
					// Progress only advances when the cleared level is at or above the stored
					// value. If 5 is stored, winning level 5 saves 6, while winning level 3 saves
					// nothing. Map indexes outside 1 to 4 change nothing.
					if (UIMenuBase.CurrentSelectLevel >= Data.GuanKaMoShi_DiTu1)
					{
						Data.GuanKaMoShi_DiTu1++;
						Data.BaoCunDiTuJinDu (Data.CurMapIndex, Data.GuanKaMoShi_DiTu1);
					}
					break;
				case 2:
					if (UIMenuBase.CurrentSelectLevel >= Data.GuanKaMoShi_DiTu2){
						Data.GuanKaMoShi_DiTu2++;
						Data.BaoCunDiTuJinDu (Data.CurMapIndex, Data.GuanKaMoShi_DiTu2);
					}
					break;
				case 3:
					if (UIMenuBase.CurrentSelectLevel >= Data.GuanKaMoShi_DiTu3){
						Data.GuanKaMoShi_DiTu3++;
						Data.BaoCunDiTuJinDu (Data.CurMapIndex, Data.GuanKaMoShi_DiTu3);
					}
					break;
				case 4:
					if (UIMenuBase.CurrentSelectLevel >= Data.GuanKaMoShi_DiTu4){
						Data.GuanKaMoShi_DiTu4++;
						Data.BaoCunDiTuJinDu (Data.CurMapIndex, Data.GuanKaMoShi_DiTu4);
					}
					break;
				}
			}
		} else {
			failTexture.SetActive (true);
			winTexture.SetActive (false);
			
			AudioManager.instance.PlayFail ();
			
			NextBtnObj.SetActive (false);
			RestartBtnObj.localPosition = NextBtnObj.transform.localPosition;
		}
		
		// PinjiaShu grows by one per game over until it reaches 2, then stays there.
		if (Data.PinjiaShu < 2) {
			Data.BaoCunPinjiaShu (Data.PinjiaShu + 1);
		}
	}
	
	public void ShowGameOverUI (bool bWin)
	{
		isGameWin = bWin;
	    RiseSdk.Instance.ShowAd("passlevel");
		Invoke ("ShowGameOverDelay", 0.5f);
	}

	public void GameOverBtnClick (string btnStr)
	{
		if ("RestartBtn".Equals (btnStr)) {
			GameOverUI.SetActive (false);
			Messenger.Broadcast ("startGame");
		} else if ("ShopBtn".Equals (btnStr)) {
			GameInUI.SetActive (false);
			GameOverUI.SetActive (false);
			// The shop button here opens map selection, not the shop panel.
			UIMapSelect._instance.ShowMapUI (true);
			
		} else if ("NextBtn".Equals (btnStr)) {
			// The level is advanced before 'startGame' is broadcast, so the new round uses the
			// following level.
			UIMenuBase.CurrentSelectLevel ++;
			GameOverUI.SetActive (false);
			Messenger.Broadcast ("startGame");
		}
	}

}
