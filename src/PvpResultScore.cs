/*
 * Initializes the player and rival panels from the same data and calls onFinish when the
 * designated last tween finishes showing.
 */
using Donuts;
using UIParts;
using UnityEngine;
using NetworkModel;

public class PvpResultScore : MonoBehaviour
{
    [SerializeField]
    PvpResultPanel myPanel;
    [SerializeField]
    PvpResultPanel enemyPanel;
    [SerializeField]
    FrameTween lastTween;
    public void Initialize(TaskQueue task, PvpResultManager.Data data, System.Action onFinish)
    {
        myPanel.Initialize(task, data);
        enemyPanel.Initialize(task, data);
        lastTween.OnShowFinish.AddListener(() => onFinish());
    }
}
