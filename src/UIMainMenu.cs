/*
 * Drives the main menu by registering listeners for 'MenuBtnResponse' and 'ShowMenu'. It also maps
 * the Escape key to a back action for the current Data.YouxiZhuangTai. Escape is turned into the
 * same string messages the on-screen buttons send, so each screen's own handler decides the
 * result.
 */
using UnityEngine;

public class UIMainMenu : MonoBehaviour
{

	public GameObject MainMenuUI;

	public static UIMainMenu instance;

	void Start ()
	{
	
		instance = this;
	
		Messenger<string>.AddListener ("MenuBtnResponse", new Callback<string> (MainMenuBtnClick));
		Messenger.AddListener ("ShowMenu", new Callback (ShowMainMenu));
	
		MainMenuUI.SetActive (true);

	}
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape pauses during play, exits from the menu, acts as Back on the store-type
            // screens, and returns to map selection from game over. Other states, such as
            // GAME_PAUSE and GAME_SELECTMAP, ignore it.
            switch (Data.YouxiZhuangTai)
            {
                case Data.GState.GAME_PLAY:
                    UIGameIn.instance.GameInBtnClick("PauseBtn");
                    break;
                case Data.GState.GAME_MENU:
                    Messenger<string>.Broadcast("MenuBtnResponse", "ExitBtn");
                    break;
                case Data.GState.GAME_SELECTWEAPON:
                case Data.GState.GAME_SETTING:
                case Data.GState.GAME_SHOP: 
                case Data.GState.GAME_STORE: 
                case Data.GState.GAME_MAP: 
                    Messenger<string>.Broadcast("ResponseStoreBtn", "BackBtn");
                    break;
                case Data.GState.GAME_OVER:
                    Messenger<string>.Broadcast("ResponseGameOverBtn", "ShopBtn");
                    break;

            }
        }
    }
	public void MainMenuBtnClick (string btnname)
	{

		if ("PlayBtn".Equals (btnname)) {
			UIMapSelect._instance.ShowMapUI (true);
			MainMenuUI.SetActive (false);
		} else if ("ShopBtn".Equals (btnname)) {
			MainMenuUI.SetActive (false);
			Messenger<Data.GState>.Broadcast ("ShowStore", Data.GState.GAME_SHOP);
		} else if ("SettingBtn".Equals (btnname)) {
			MainMenuUI.SetActive (false);
			Messenger<Data.GState>.Broadcast ("ShowStore", Data.GState.GAME_SETTING);
		} else if ("ExitBtn".Equals (btnname)) {
			RiseSdk.Instance.OnExit();
		} 

	}

	/// <summary>
	/// Restoring GAME_MENU makes the next Escape press mean exit.
	/// </summary>
	void ShowMainMenu ()
	{
		Data.YouxiZhuangTai = Data.GState.GAME_MENU;
		MainMenuUI.SetActive (true);
	}

}
