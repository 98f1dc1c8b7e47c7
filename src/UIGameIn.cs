using UnityEngine;

/// <summary>
/// The in-game HUD: shown while a game is on, and its pause button.
/// </summary>
public class UIGameIn : MonoBehaviour
{

	public GameObject GameInUI;

	public static UIGameIn instance;

	void Start ()
	{
		instance = this;
		Messenger<bool>.AddListener ("ShowPlay", new Callback<bool> (ShowPlay));
		Messenger.AddListener ("startGame", new Callback (StartGame));
	}

	void ShowPlay (bool bShow)
	{
		GameInUI.SetActive (bShow);
	}

	/// <summary>
	/// Sets GAME_PLAY, so that after Restart or Next the notices show and Escape pauses again.
	/// </summary>
	void StartGame ()
	{
		Data.YouxiZhuangTai = Data.GState.GAME_PLAY;
		GameInUI.SetActive (true);
	}

	public void GameInBtnClick (string btnname)
	{
		if ("PauseBtn".Equals (btnname)) {
			UIGamePause.instance.ShowPauseUI (true);
		}
	}

}
