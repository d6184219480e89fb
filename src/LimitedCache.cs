using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Adds most-recent-use tracking to Cache: each Get moves its key to the end of a log. Once the log
/// passes 150 keys, the oldest keys are dropped from both the log and the cache until 15 remain,
/// and then unused assets are unloaded.
/// </summary>
public class LimitedCache : Cache
{
  private const int LimitSize = 150; // キャッシュ格納上の限界
  private const int ReduceSize = 15; // この要素数になるまでキャッシュを削減する
  private ArrayList callLog = new ArrayList();

  public LimitedCache(MonoBehaviour parent) : base(parent)
  {

  }

  // キャッシュから要素を取得する
  public override bool Get<T>(object key, Action<T> callback)
  {
    // Get時に呼び出しログを更新する
    callLog.Remove(key);
    callLog.Add(key);

    // 既に制限数を超えていれば削除処理を行う
    if (callLog.Count > LimitSize)
    {
      // ReduceSizeまで削減
      while (callLog.Count > ReduceSize)
      {
        var callId = callLog[0];
        callLog.RemoveAt(0);
        cache.Remove(callId);
      }

      // 使用されていないアセットを解放する
      Resources.UnloadUnusedAssets();
    }

    // 親クラスのGetを呼び出す
    return base.Get<T>(key, callback);
  }
}
