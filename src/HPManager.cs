/*
 * Tracks the player's HP during a live and shows it on a meter sprite. Initialize fills HP and the
 * meter and reads the HP change for each evaluation from LiveStageConfig.Instance, so the config
 * must be loaded first. Every change goes through AddHP. It clamps HP, sets the meter frame and
 * turns the danger effects on or off as HP crosses 20 percent. Outside the tutorial it plays the
 * game-over overlay when HP reaches zero.
 */
using UnityEngine;
using Donuts.Datas;
using System;

/// <summary>HP管理</summary>
public class HPManager : MonoBehaviour
{
    /// <summary>危険状態となる割合</summary>
    private const float DangerBorder = 0.2f;
    /// <summary>ライブステージの管理クラス</summary>
    [SerializeField]
    private LiveStageManager manager;
    /// <summary>ゲージ</summary>
    [SerializeField]
    private SsSprite meter;
    /// <summary>危険状態演出</summary>
    [SerializeField]
    private GameObject[] dangers;
    /// <summary>メーターアニメーションのスプライト</summary>
    [SerializeField]
    private SsSprite bar;
    /// <summary>通常のアニメーションデータ</summary>
    [SerializeField]
    private SsAnimation barNormal;
    /// <summary>危険状態のアニメーションデータ</summary>
    [SerializeField]
    private SsAnimation barDanger;
    /// <summary>評価ごとの増減量</summary>
    private FluctuationPoint[] fluctuations;

    /// <summary>HP</summary>
    public int HP { get; private set; }
    /// <summary>最大HP</summary>
    public int MaxHP { get; private set; }
    /// <summary>危険状態か</summary>
    public bool IsDanger { get; private set; }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="maxHP"></param>
    public void Initialize(int maxHP)
    {
        HP = maxHP;
        MaxHP = maxHP;

        meter.AnimFrame = meter.EndFrame;

        fluctuations = LiveStageConfig.Instance._fluctuation_life_point_table;
    }

    /// <summary>
    /// HP更新
    /// </summary>
    /// <param name="evaluation"></param>
    public void UpdateHP(Evaluation evaluation)
    {
        // The table is indexed by the enum's integer value, so its entries must be in the same
        // order as Evaluation.
        AddHP(fluctuations[(int)evaluation].value);
    }

    public void AddHP(int hp) 
    {
        // HP stays within 0 to MaxHP, whatever the sign or size of the change.
        HP = Mathf.Clamp(HP + hp, 0, MaxHP);

        float rate = (float)HP / MaxHP;
        // The meter frame is proportional to HP; with MaxHP 500 and HP 250 it sits at half of
        // EndFrame.
        meter.AnimFrame = Mathf.Lerp(0f, meter.EndFrame, rate);

        // The IsDanger check makes the effects switch only when HP crosses the border: at MaxHP
        // 500, HP 100 (rate 0.2) starts them and HP 101 ends them, while further changes on the
        // same side do nothing.
        if (!IsDanger && rate <= DangerBorder)
        {
            // 危険演出を開始
            IsDanger = true;
            dangers.ForEach(d => d.SetActive(true));

            bar.Animation = barDanger;
        }
        else if (IsDanger && rate > DangerBorder)
        {
            // 危険演出を終了
            IsDanger = false;
            dangers.ForEach(d => d.SetActive(false));

            bar.Animation = barNormal;
        }

        if (HP == 0 && !TutorialManager.Instance.InTutorial)
        {
            // Session deletion and the move to the song list run only once the game-over overlay
            // calls back; normal lives go to Tunes and all others to EventTunes.
            Action action = () =>
            { 
                //ゲームオーバー時にセッションが削除されるのでセッションを消す 
                Player.Instance.DeleteSession(SessionKey.LiveStageChart);
                Player.Instance.DeleteSession(SessionKey.LiveStageGuest);
                Player.Instance.DeleteSession(SessionKey.LiveStageUnit);
                manager.MoveScene(manager.Type == LiveType.Normal ? SubScene.Tunes : SubScene.EventTunes);            
            };
            manager.PlayOverlay(OverlayType.GameOver, action);
        }            
    }
}
