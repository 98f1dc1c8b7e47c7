/*
 * Pauses and resumes play by setting Time.timeScale and swapping Data.YouxiZhuangTai with
 * GAME_PAUSE, remembering the earlier state for resume. Start sets the static instance for other
 * scripts to reach. The Menu button unfreezes time, destroys enemy objects by tag and returns to
 * map selection.
 */
using UnityEngine;

public class UIGamePause : MonoBehaviour
{

    public GameObject PauseUIObj;
    Data.GState preState;
    public static UIGamePause instance;

    void Start()
    {
        instance = this;
        PauseUIObj.SetActive(false);
    }

    public void ShowPauseUI(bool bShow)
    {
        if (bShow)
        {
            Time.timeScale = 0;
            // The prior state must be saved before it is overwritten so that resuming restores it.
            preState = Data.YouxiZhuangTai;
            Data.YouxiZhuangTai = Data.GState.GAME_PAUSE;
            PauseUIObj.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            Data.YouxiZhuangTai = preState;
            PauseUIObj.SetActive(false);
        }
    }

    public void PauseUIBtnClick(string btnStr)
    {
        if ("Resume".Equals(btnStr))
        {
            ShowPauseUI(false);
        }
        else if ("Menu".Equals(btnStr))
        {
            // Time is restored here because leaving through Menu does not pass through
            // ShowPauseUI(false).
            Time.timeScale = 1;
            PauseUIObj.SetActive(false);
            Data.BaoCunZiDan();
            // Both dead and living enemies are found by tag and destroyed so none remain on the
            // next map.
            GameObject[] gs = GameObject.FindGameObjectsWithTag("GangstersDeath");
            for (int i = 0; i < gs.Length; i++)
            {
                Destroy(gs[i]);
            }
            gs = GameObject.FindGameObjectsWithTag("Gangsters");
            for (int i = 0; i < gs.Length; i++)
            {
                Destroy(gs[i]);
            }
            Data.BaoCunZiDan();
            Messenger<bool>.Broadcast("ShowPlay", false);
            UIMapSelect._instance.ShowMapUI(true);
        }
    }

}
