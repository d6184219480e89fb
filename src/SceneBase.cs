using Donuts;
using Donuts.Common;
using Donuts.Network;
using UnityEngine;

public class SceneBase : MonoBehaviour
{
    protected void onLoadError()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.AbortLoadScene();
        Destroy(gameObject);
    }

    private void onErrorAPI<T>(Error error) where T : BaseResponse
    {
        onLoadError();
    }

    private void onErrorConnection<T>(Error error) where T : BaseResponse
    {
        onLoadError();
    }
}
