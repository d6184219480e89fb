/*
 * Collects small static helpers. Most of them are IEnumerator coroutines that the caller must
 * start on a MonoBehaviour and that finish by invoking a callback. The rest do one-shot work, such
 * as restarting a Sprite Studio animation or picking a weighted random index.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using Donuts.Common;
using Donuts.Datas;
using System.Collections.Generic;

/// <summary>
/// 汎用的な処理をまとめたクラス
/// </summary>
public static class GameUtility
{
  /// <summary>
  /// 指定したSprite Studioのアニメーションを巻き戻して再生する
  /// 再生完了後にコールバックを呼び出す
  /// </summary>
  public static void Replay(SsSprite ssSprite, Action onPlay = null)
  {
    SimpleReplay(ssSprite);

    // 見た目が白飛びする（最初にアニメーションが反映された状態で１フレーム表示されるため）のの修正
    ssSprite.ToggleMeshRenderer(false);

    ssSprite.StartCoroutine(
      WaitFrame(
        () => 
        {
          // 1フレームを表示した後再度表示して再生する
          ssSprite.ToggleMeshRenderer(true);
          if (onPlay != null)
          {
            onPlay();
          }
        }));
  }

  /// <summary>
  /// Sprite Studioの再生のみを行う（再生位置、表示の修正はしない）
  /// </summary>
  public static void SimpleReplay(SsSprite ssSprite)
  {
    ssSprite.gameObject.SetActive(true);
    ssSprite.AnimFrame = 0;
    ssSprite.Play();
  }

  /// <summary>
  /// 要素の重みに応じてランダムに配列のインデックスを抽選する
  /// </summary>
  public static int WeightRandomPickup(IList<int> weights)
  {
    // For example, weights 3,1,2 sum to 6 and Range gives 0..5. A draw of 4 becomes 1 after weight
    // 3, then 0, then -2, so index 2 is chosen with odds of 2 in 6.
    var pos = UnityEngine.Random.Range(0, weights.Sum());
    var ret = 0;
    while (true)
    {
      pos -= weights[ret];
      if (pos < 0) break;
      ret++;
    }
    
    return ret;
  }

  /// <summary>
  /// 指定したフレーム数待ってからコールバックを呼び出す
  /// </summary>
  public static IEnumerator WaitFrame(Action callback, int frames = 1)
  {
    while (frames > 0)
    {
      // Each yield waits one frame; with frames at 0 or below, the callback runs on the first step
      // without waiting.
      yield return 0;
      frames--;
    }

    callback();
  }

  /// <summary>
  /// 指定した秒数待ってからコールバックを呼び出す
  /// </summary>
  public static IEnumerator WaitSeconds(Action callback, float seconds = 1f)
  {
    yield return new WaitForSeconds(seconds);
    callback();
  }

  /// <summary>
  /// スクリーンの座標をワールド座標に変換して返します
  /// </summary>
  public static Vector3 ConvertScreenPosToWorldPos(Vector3 sPos)
  {
    float rayDistance = 0f;

    Ray ray = Camera.main.ScreenPointToRay(sPos);
    Plane plane = new Plane(Vector3.forward, Vector3.zero);
    // Intersects the camera ray with the z = 0 plane and returns the point at that distance along
    // the ray.
    plane.Raycast(ray, out rayDistance);
    return ray.GetPoint(rayDistance);
  }

  /// <summary>
  /// Easingが効いた数値を指定した時間かけて計算する
  /// </summary>
  public static IEnumerator Easing(float time, Action<float> onUpdate, Action onFinish = null)
  {
    // timeを1とした計算
    for (float t = 0; t < time; t += Time.deltaTime)
    {
      var r = 1 - t / time;

      // Gives an ease-out quadratic: at half the time r is 0.5 and the value is 0.75. The last
      // value inside the loop is below 1, so 1 is sent after it.
      onUpdate(1 - r * r);
      yield return null;
    }

    onUpdate(1f);

    if (onFinish != null)
    {
      onFinish();
    }
  }

  /// <summary>
  /// 指定された時間を表示して、カウントダウン
  /// 表示の秒数を置換したい場合は、第二要素にコールバックを指定
  /// 結構重いので一つと一つの切り替わり以外は使わないように
  /// </summary>
  /// <returns>The timer.</returns>
  /// <param name="limitTime">Limit time.</param>
  /// <param name="onUpdate">On update.</param>
  /// <param name="onFinished">On finished.</param>
  public static IEnumerator UpdateTimer(long limitTime, Action<long> onUpdate, Action onFinished = null)
  {
    var startTime = Utility.GetUnixTime();
    var time = limitTime;
    while (time >= 0)
    {
      onUpdate(time);

      yield return new WaitForSeconds(1);

      // Recomputes the remaining seconds from Unix time instead of counting ticks, so slow frames
      // don't stretch the countdown. For example, a limit of 10 started at 1000 and read at 1003
      // gives 7.
      time = limitTime - Utility.GetUnixTime() + startTime;
    }

    if (onFinished != null)
    {
      onFinished();
    }
  }
}
