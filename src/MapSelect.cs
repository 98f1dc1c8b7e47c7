using UnityEngine;

/// <summary>
/// Which maps are open. Map indexes are 0-based, as in UIMenuBase.CreateMap.
/// </summary>
public class MapSelect : MonoBehaviour
{

	/// <summary>
	/// Map 0 is always open; another opens once its unlock, the reward that UIMapSelect asks the ad
	/// SDK for, is saved as 1.
	/// </summary>
	public bool IsMapUnlocked (int index)
	{
		return index == 0 || PlayerPrefs.GetInt ("DiTuJieSuo" + index, 0) == 1;
	}

}
