/*
 * On Android only, pressing the hardware back key, which Unity reports as Escape, makes the scene
 * manager go back, as long as the assigned button is interactable and input is not blocked.
 */
using UnityEngine;
using Common = Donuts.Common;

/// <summary>
/// Android入力の戻るボタンを受け取り、一つ前に戻る動作を行う
/// </summary>
public class AndroidBackButton : MonoBehaviour
{
    [SerializeField]
    UnityEngine.UI.Button button;//戻るを実行するボタン

    void Start() {
        if (Application.platform != RuntimePlatform.Android)
        {
            Destroy(this);
        }
    }
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) && button.interactable)
        {
            if (!InputBlocker.Instance.IsBlocking)  Common.SingletonMonoBehaviour<SceneManager>.Instance.Back(null);
        }
    }
}
