using UnityEngine;

/// <summary>
/// The level page's widgets, one per level button, for UIMenuBase.SelectLevelSelect.
/// </summary>
public class LevelSelectControl : MonoBehaviour
{

	public GameObject SelectCursor;
	public UILabel[] Nums;
	public GameObject[] Locks;
	public GameObject[] Levels;

}
