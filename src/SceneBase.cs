/*
 * Base for scenes that fetch data while loading: makeSceneRequest builds an ApiClient request,
 * wrapping loose param elements in DefaultParam, and hooks its OnError so an API error aborts the
 * pending scene load through SceneManager and destroys this scene's GameObject.
 */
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

    protected Request<T> makeSceneRequest<T>(params IParamElement[] paramElements) where T : BaseResponse
    {
        return makeSceneRequest<T>(new DefaultParam(paramElements));
    }

    protected Request<T> makeSceneRequest<T>(IParam param) where T : BaseResponse
    {
        var req = ApiClient.Instance.MakeRequest<T>(param);
        req.OnError += onErrorAPI<T>;
        return req;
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
