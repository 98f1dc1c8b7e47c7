/*
 * Shows three short-lived in-game HUD elements: an enemy health slider, a kill message and a wave
 * banner. Each is shown by a Messenger event registered in Start and hidden by Update after its
 * own timeout. Every element has a timestamp and a show flag, which the show methods set and
 * Update compares against Time.time. Leaving the GAME_PLAY state hides all three at once.
 */
using UnityEngine;

public class UIGameInMsg : MonoBehaviour
{

	public UISlider EBloodSlider;
	public UILabel EMsgText;
	public UILabel WaveText;

	float showBloodTime;
	float showMsgTime;
	float showWaveTime;
	bool isShowBlood = false;
	bool isShowMsg = false;
	bool isShowWave = false;

	Vector3 startMsgPos;
	Vector3 startWavePos;
	/// <summary>
	/// Upward drift speed scaled by screen height against a 480-pixel base. On a 960-pixel-high
	/// screen the message moves 200 units per second.
	/// </summary>
	Vector3 moveMsg = new Vector3(0, 100f * Screen.height / 480f, 0);
	/// <summary>
	/// Rightward slide speed scaled by screen width against an 800-pixel base. An 800-pixel-wide
	/// screen gives 480 units per second.
	/// </summary>
	Vector3 moveWave = new Vector3(480f * Screen.width / 800f, 0, 0);

	void Start ()
	{
		// messenger passing
		Messenger<float>.AddListener ("showEnemyBlood", new Callback<float> (ShowEnemyBlood));
		Messenger<string>.AddListener ("showKillEnemyMsg", new Callback<string> (showKillEnemyMsg));
        Messenger<string>.AddListener("showWave", new Callback<string>(ShowWaveTips));

		// Start positions are captured because Update translates both labels every frame, and each
		// new message or wave must restart from here.
		startMsgPos = EMsgText.transform.position;

		startWavePos = WaveText.transform.position;

	}

	void Update ()
	{

		// Clearing the flags means a hidden element stays hidden when play resumes; a new event is
		// needed to show it again.
		if (Data.YouxiZhuangTai != Data.GState.GAME_PLAY) {
			if (isShowBlood) {
				EBloodSlider.gameObject.SetActive (false);
				isShowBlood = false;
			}
			if (isShowMsg) {
				EMsgText.gameObject.SetActive (false);
				isShowMsg = false;
			}
			if (isShowWave) {
				WaveText.gameObject.SetActive (false);
				isShowWave = false;
			}

			return;
		}

		if (isShowBlood) {
			// Each ShowEnemyBlood call restarts this 2-second window.
			if (Time.time - showBloodTime > 2f) {
				EBloodSlider.gameObject.SetActive (false);
				isShowBlood = false;
			}
		}

		if (isShowMsg) {
            if (Time.time - showMsgTime > 1.5f)
            {
                EMsgText.gameObject.SetActive(false);
                isShowMsg = false;
            }
            else
            {
                if (EMsgText.gameObject.active)
                {
                    // Multiplying by deltaTime keeps the drift speed independent of frame rate
                    // during the 1.5-second display.
                    EMsgText.transform.Translate(moveMsg * Time.deltaTime);
                }
            }
		}

		if (isShowWave) {
			// The wave banner lasts 5 seconds and slides right until then.
			if (Time.time - showWaveTime > 5) {
				WaveText.gameObject.SetActive (false);
				isShowWave = false;
			}
            else
            {
                WaveText.transform.Translate(moveWave * Time.deltaTime);
            }
		}

	}

	public void ShowEnemyBlood (float val)
	{
		// A value of exactly zero hides the slider at once and leaves the timer and flag
		// untouched.
		if (val == 0) {
			// diren siwang
			EBloodSlider.gameObject.SetActive (false);
		} else {
			EBloodSlider.gameObject.SetActive (true);
			EBloodSlider.sliderValue = val;
			showBloodTime = Time.time;
			isShowBlood = true;
		}
	}

	public void showKillEnemyMsg (string msg)
	{
		EMsgText.gameObject.SetActive (true);
		// Resetting the position and the timestamp lets back-to-back kills each restart the drift
		// and the 1.5-second timer.
		EMsgText.transform.position = startMsgPos;
		EMsgText.text = msg;
		showMsgTime = Time.time;
		isShowMsg = true;
	}


	/// <summary>
	/// Alternates green and red every 0.3 seconds; any colour other than green becomes green. It
	/// reschedules itself while isShowWave holds, and once Update clears the flag, the next call
	/// hides the text and ends the loop.
	/// </summary>
	public void ChangeWaveColor ()
	{

		if (WaveText.color == Color.green) {
			WaveText.color = Color.red;
		} else {
			WaveText.color = Color.green;
		}
		if (isShowWave) {
			Invoke ("ChangeWaveColor", 0.3f);
		} else {
			WaveText.gameObject.SetActive (false);
		}
	}

	public void ShowWaveTips (string str)
    {
        WaveText.text = str;
        WaveText.gameObject.transform.position = startWavePos;
		isShowWave = true;
		showWaveTime = Time.time;
		WaveText.gameObject.SetActive (true);
		// Starts the blink loop that ChangeWaveColor keeps alive.
		Invoke ("ChangeWaveColor", 0.3f);
	}

}
