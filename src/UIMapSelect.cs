/*
 * Manages the map selection panel and exposes a static _instance to other screens. Choosing an
 * open map sets Data.CurMapIndex, hides this panel and broadcasts 'ShowStore' with GAME_MAP so the
 * level setup opens. Maps 2 to 4 first ask mapsel whether they are unlocked, and otherwise call
 * ShowRewardAd with the map number.
 */
using UnityEngine;

public class UIMapSelect : MonoBehaviour {

	public GameObject MapUI;
	public static UIMapSelect _instance;
	public MapSelect mapsel;

	void Start () {
		_instance = this;
		MapUI.SetActive (false);
		Data.CurMapIndex = 1;
	}

	public void ShowMapUI(bool bShow)
	{
		if (bShow)
		{
			Data.YouxiZhuangTai = Data.GState.GAME_SELECTMAP;
			// GAME_NONE makes UIMenuBase keep its base panel while hiding every sub-panel beneath
			// this one.
			Messenger<Data.GState>.Broadcast ("ShowStore", Data.GState.GAME_NONE);
			MapUI.SetActive (true);

		}
		else {
			MapUI.SetActive (false);
		}
	}


	public void MapUIBtnClick (string btnStr)
	{
		switch (btnStr) {
		case "SMap1":
			Data.CurMapIndex = 1;
			MapUI.SetActive (false);
			Messenger<Data.GState>.Broadcast ("ShowStore", Data.GState.GAME_MAP);
			break;
		case "SMap2":
			// IsMapUnlocked takes the index one below the map number, so map 2 checks 1.
			if (!mapsel.IsMapUnlocked(1))
			{
				RiseSdk.Instance.ShowRewardAd(2);
			}
			else
			{
				Data.CurMapIndex = 2;
				MapUI.SetActive (false);
				Messenger<Data.GState>.Broadcast ("ShowStore", Data.GState.GAME_MAP);
			}
			break;
		case "SMap3":
			if (!mapsel.IsMapUnlocked(2))
			{
				RiseSdk.Instance.ShowRewardAd(3);
			}
			else
			{
				Data.CurMapIndex = 3;
				MapUI.SetActive (false);
				Messenger<Data.GState>.Broadcast ("ShowStore", Data.GState.GAME_MAP);
			}
			break;
		case "SMap4":
			if (!mapsel.IsMapUnlocked(3))
			{
				RiseSdk.Instance.ShowRewardAd(4);
			}
			else
			{
				Data.CurMapIndex = 4;
				MapUI.SetActive (false);
				Messenger<Data.GState>.Broadcast ("ShowStore", Data.GState.GAME_MAP);
			}
			break;
		}
	}


}	
