// Stand-in for the NGUI widgets that src/ uses: each holds its value and draws nothing.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}
