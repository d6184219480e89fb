/*
 * Loads the LiveStageMain scene additively and asynchronously when this scene's onShow event
 * fires.
 */
using Donuts.Datas;
using Constants;
using Donuts;
using Donuts.Common;
using Donuts.Repositorys;
using Donuts.Models;
using UnityEngine;
using SaveKey = Constants.SaveKey;

/// <summary>ライブシーンをロードするのに使う</summary>
public class LiveStageLoader : MainSceneBase
{
    void Start()
    {
        // ライブシーンの読み込み開始
        onShow += () => Application.LoadLevelAdditiveAsync("LiveStageMain");
        Show();
    }
}
