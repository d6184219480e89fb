/*
 * Fires timed stage effects from a list of EffectData during a live. Initialize converts each
 * entry's measure:beat:tick string into seconds with LevelData. It then gives three named
 * background resources fixed times and sorts the list by time. Update receives the song time and
 * moves a cursor forward. It fires every effect whose time has been reached and hands it, by type,
 * to the stage manager or the unit manager.
 */
using UnityEngine;
using Donuts.Datas;
using System;

/// <summary>エフェクト管理</summary>
public class EffectManager : LiveStageJsonHead<EffectData>
{
    /// <summary>エフェクトの種類</summary>
    private enum Type
    {
        /// <summary>セクションの変更</summary>
        ChangeSection = 0,
        /// <summary>背景の変更</summary>
        ChangeBG,
        /// <summary>ユニットのグループ変更</summary>
        ChangeGroup,
        /// <summary>カードスキル</summary>
        CardSkill
    }

    /// <summary>ライブステージの管理クラス</summary>
    private LiveStageManager manager;
    /// <summary>アニメーション管理クラス</summary>
    private LiveStageUnitManager unitManager;
    /// <summary>現在実行しているデータのインデックス</summary>
    private int nowIndex;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="levelData"></param>
    public void Initialize(LevelData levelData, LiveStageManager manager, LiveStageUnitManager unitManager)
    {
        this.manager = manager;
        this.unitManager = unitManager;

        // _datalist is inherited from LiveStageJsonHead and has to be filled before this runs.
        for (int i = 0; i < _datalist.Length; ++i)
        {
	        _datalist[i].HitTime = levelData.ToFloatTime(_datalist[i]._hit);
            
            // These three resources take fixed times instead of their _hit value; for example
            // "11:01:000" is the start of measure 11, which at 120 BPM in 4/4 is 10 × 2 s = 20 s.
            if (_datalist[i]._meta_data_1 == "M14_GT_BG02_anime_1.ssax")
            {
                _datalist[i].HitTime = levelData.ToFloatTime("11:01:000");    
            }
            else if (_datalist[i]._meta_data_1 == "M14_GT_BG03_anime_1.ssax")
            {
                _datalist[i].HitTime = levelData.ToFloatTime("19:01:000");
            }
            else if (_datalist[i]._meta_data_1 == "M14_GT_BG04_anime_1.ssax")
            {
                _datalist[i].HitTime = levelData.ToFloatTime("28:01:000");
            }
        }

        // Update walks the array in order and stops at the first entry still in the future, so the
        // array must be sorted by HitTime in ascending order.
        Array.Sort(_datalist,
            (x, y) => x.HitTime.CompareTo(y.HitTime));
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="time">楽曲の再生時間</param>
    public void Update(float time)
    {
        // Several effects can fire in one call when all their times have passed; nowIndex only
        // moves forward, so each entry fires at most once.
        while (nowIndex < _datalist.Length)
        {
            EffectData data = _datalist[nowIndex];
            if (data.HitTime > time)
            {
                // 判定が発生する時間を過ぎていない
                break;
            }

            // ChangeSection and any unknown type have no case here; they are only passed over by
            // the index step.
            switch ((Type)data._type)
            {
                case Type.ChangeBG:
                    manager.ChangeBG(data._meta_data_1);
                    break;

                case Type.CardSkill:
                    // For card skills _meta_data_1 must hold an integer, or int.Parse throws.
                    unitManager.ApplySkill(int.Parse(data._meta_data_1));
                    break;

                case Type.ChangeGroup:
                    unitManager.ChangeGroup();
                    break;
            }

            ++nowIndex;
        }
    }
}
