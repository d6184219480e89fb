/*
 * Shows scrolling messages in one shared ticker and queues texts that arrive while it is on
 * screen. The first call instantiates the prefab, loads the window texture and starts the entry
 * tween, then shows that first text once the tween ends. Each time the message bar finishes, the
 * next queued text is shown, or the ticker is destroyed when the queue is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 連続してメッセージを表示するUIオブジェクトのTicker Tape(テロップ)を管理 <br />
/// Tickerの使用箇所で、以下のコードを記述 <br />
/// Ticker.ShowMessage("MESSAGE"); <br />
/// 表示中に呼ばれたメッセージはキューに積まれ、順番に表示される
/// </summary>
public class Ticker : MonoBehaviour {
    private static Ticker currentInstance;
    [SerializeField]
    private Tween tween;//tickerの表示をトゥイーンさせる
    [SerializeField]
    private MessageBar messageBar; //テロップが移動して行くバーのテキスト部分を動かす
    [SerializeField]
    private RawImage window;//テロップが表示されている窓部分
    private Queue<string> messageQueue = new Queue<string>();
    public static void ShowMessage(string text) {
        if (currentInstance != null) {
            currentInstance.messageQueue.Enqueue(text);
        } else {
            TaskQueue task = new TaskQueue();
            task.EnqueueInstantiatePrefab<Ticker>("Ticker", ticker => {
                // Set before loading finishes, so calls made during loading are queued instead of
                // creating a second ticker.
                currentInstance = ticker;
                task.EnqueueLoadTexture("ticker_window.png", t => ticker.window.texture = t);
                task.Enqueue(() => {
                    ticker.tween.StartTween();
                    ticker.window.SetNativeSize();
                    ticker.tween.OnFinish += () => {
                        ticker.messageBar.OnFinish += () => {
                            if (ticker.messageQueue.Count > 0) {
                                ticker.messageBar.UpdateText(ticker.messageQueue.Dequeue());
                            } else {
                                GameObject.Destroy(ticker.gameObject);
                            }
                        };
                        ticker.messageBar.UpdateText(text);
                    };
                });
            });
            task.Start();
        }
    }
}
