/*
 * Keeps objects in a hashtable under caller keys, with a marker value for keys whose value is
 * still being fetched. The first Get for a key stores the marker and returns false, so that caller
 * fetches the object and calls Set. Later Gets return true and start a coroutine on the parent
 * that waits for Set to replace the marker.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

//Textureなどのメモリ消費の大きいオブジェクトのキャッシュのための仕組み
public class Cache
{
  //キャッシュ取得処理中を示すフラグ
  private const int WaitFlg = 324234;

  //コルーチン使用のための参照
  private MonoBehaviour parent;

  //キャッシュを登録しておくすべての辞書型文書のコンテナ
  //辞書形
  protected System.Collections.Hashtable cache = new Hashtable();
  
  public Cache(MonoBehaviour parent)
  {
    this.parent = parent;
  }

  //キャッシュを登録する
  public void Set(object key, object value)
  {
    cache[key] = value;
  }

  // キャッシュからオブジェクトを取得する
  // 戻り値はコールバックが実行されたかどうか（キャッシュに格納されていたか）
  public virtual bool Get<T>(object key, Action<T> callback)
  {
    //キーが存在する場合
    if (cache.Contains(key))
    {
      parent.StartCoroutine(waiting(key, callback));
      return true;
    }

    //キーを新たに登録
    cache[key] = WaitFlg;
    return false;
  }

  // キャッシュの取得処理が終わるまで待つ
  private IEnumerator waiting<T>(object key, Action<T> callback)
  {
    // 他の場所で同じキーを使用してGetが呼ばれているのに取得できていない場合、値が入るまで待つ。
    while (cache[key].Equals(WaitFlg))
    {
      yield return null;
    }

    // Casts whatever Set stored, so a stored value of another type throws here.
    callback((T)cache[key]);
  }

  //キャッシュをクリアする
  public void ClearCache()
  {
    cache.Clear();
  }
}
