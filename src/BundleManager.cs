/*
 * Reads a local asset bundle through WWW in a coroutine and passes it to the callback. It then
 * unloads the bundle but keeps the assets already taken from it.
 */
using UnityEngine;
using System.Collections;
using System;

public class BundleManager : Donuts.Common.SingletonMonoBehaviour<BundleManager>
{
  private const string Url = "http://resource-host.example/resource/us-dev/AssetBundle/";
  private const string Platform = "Android";

  public void Load(string fileName, Action<AssetBundle> callback)
  {
    var path = "file://" + ResourceManager.Instance.LocalFilePath + fileName + ".and";

    WWW www = new WWW(path);
    StartCoroutine(load(www, callback));
  }

  private IEnumerator load(WWW www, Action<AssetBundle> callback)
  {
    // Wait for download to complete
    yield return www;

    var bundle = www.assetBundle;
    callback(bundle);

    // AssetBundleは使い終わったら即時破棄する
    // - AssetBundleを保持しているとAssets内の参照回数を正しく把握できない
    if (bundle != null)
    {
      // Passing false keeps loaded assets alive, so the callback must take everything it needs
      // from the bundle before it returns.
      bundle.Unload(false);
    }
  }
}
