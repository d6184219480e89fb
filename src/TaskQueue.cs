/*
 * Runs asynchronous loads one at a time: each enqueued task calls a ResourceManager loader, and
 * the completion runs the caller's callback and then Next. Next dequeues and starts the following
 * task. Start begins the chain, which stops once the queue is empty.
 */
using Donuts;
using Donuts.Common;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// タスクリスト（アクションのキューを作って順につなげていく）
/// </summary>
public class TaskQueue : Queue<System.Action>
{
    public void Start()
    {
        Next();
    }

    public void Next()
    {
        // An empty queue ends the chain quietly, and a task added later waits for another Start or
        // Next. Actions added with the inherited Enqueue must call Next themselves to keep the
        // chain going.
        if(Count > 0) Dequeue().Invoke();
    }

    public void EnqueueLoadSprite(SpriteID spriteId, System.Action<Sprite> callback)
    {
        Enqueue(() => {
            // Next runs only after the callback returns, so a callback that throws or a loader
            // that never calls back halts every task behind it.
            ResourceManager.Instance.LoadSprite(spriteId, s => { callback(s); Next(); });
        });
    }

    public void EnqueueLoadText(string fileName, System.Action<string> callback)
    {
        Enqueue(() =>
        {
            ResourceManager.Instance.LoadText(fileName, tex => { callback(tex); Next(); });
        });
    }

    public void EnqueueLoadTexture(string fileName, System.Action<Texture2D> callback)
    {
        Enqueue(() =>
        {
            ResourceManager.Instance.LoadTexture(fileName, tex => { callback(tex); Next(); });
        });
    }

    public void EnqueueInstantiatePrefab(string prefabName, System.Action<GameObject> callback)
    {
        Enqueue(() =>
        {
            ResourceManager.Instance.InstantiatePrefab(prefabName, obj => { callback(obj); Next(); });
        });
    }

    public void EnqueueInstantiatePrefab<T>(string fileName, System.Action<T> callback) where T : MonoBehaviour
    {
        Enqueue(() =>
        {
            ResourceManager.Instance.InstantiatePrefab(fileName, (T obj) => { callback(obj); Next(); });
        });
    }

    public void EnqueueLoadFromResources<T>(string filePath, System.Action<T> callback) where T : Object
    {
        Enqueue(() =>
        {
            ResourceManager.Instance.LoadFromResources(filePath, (T obj) => { callback(obj); Next(); });
        });
    }
}
