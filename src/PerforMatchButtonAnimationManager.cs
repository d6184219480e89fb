/*
 * Keeps two wave effects looping in step. Each wave reports to FinishedAnimation when its cycle
 * ends, and after both have reported, both replay together. cnt holds the number of reports so
 * far. Initialize must run first so the waves know whom to report to.
 */
using UnityEngine;

public class PerforMatchButtonAnimationManager : MonoBehaviour
{
    public enum WaveType : int
    {
        Vertical = 0,   //縦
        Horizontal, //横
    }

    [SerializeField]
    private PerforMatchButtonWave verticalWave;
    [SerializeField]
    private PerforMatchButtonWave horizontalWave;

    private int cnt;

    public void Initialize()
    {
        verticalWave.Initialize(this);
        horizontalWave.Initialize(this);
    }

    //すでにアニメーションしていたら最初から
    public void PlayAnimation(WaveType type)
    {
        // The chosen wave restarts visibly. The other is reset and replayed without changing
        // whether it is shown, so both cycles line up again.
        cnt = 0;
        if (type == WaveType.Vertical)
        {
            verticalWave.ShowAnimation();
            horizontalWave.ResetAnimation();
            horizontalWave.Play();
        }
        else
        {
            horizontalWave.ShowAnimation();
            verticalWave.ResetAnimation();
            verticalWave.Play();
        }
    }

    public void PlayBothAnimation()
    {
        cnt = 0;
        verticalWave.ShowAnimation();
        horizontalWave.ShowAnimation();
    }

    public void HideBothAnimation()
    {
        verticalWave.HideAnimation();
        verticalWave.ResetAnimation();
        horizontalWave.HideAnimation();
        horizontalWave.ResetAnimation();
    }

    public void HideAnimation(WaveType type)
    {
        if (type == WaveType.Vertical)
        {
            verticalWave.HideAnimation();
        }
        else
        {
            horizontalWave.HideAnimation();
        }
    }

    //縦横同時に再生
    public void FinishedAnimation()
    {
        cnt++;
        // First report makes 1 and waits; second makes 2, resets to 0 and restarts both waves at
        // once.
        if (cnt == 2)
        {
            cnt = 0;
            verticalWave.Play();
            horizontalWave.Play();
        }
    }
}
