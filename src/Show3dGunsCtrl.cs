using UnityEngine;

/// <summary>
/// The 3D guns of the weapon panel.
/// </summary>
public class Show3dGunsCtrl : MonoBehaviour
{

	/// <summary>
	/// By gun id, 0..10.
	/// </summary>
	public GameObject[] Guns;

	public static Show3dGunsCtrl instance;

	void Start ()
	{
		instance = this;
	}

	/// <summary>
	/// Shows gun id and hides the others; -1 hides them all.
	/// </summary>
	public void ShowGunById (int id)
	{
		for (int i = 0; i < Guns.Length; i++) {
			Guns [i].SetActive (i == id);
		}
	}

}
