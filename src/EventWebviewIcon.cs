using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// イベント用GoUrlアイコン
/// </summary>
public class EventWebviewIcon : MonoBehaviour
{
  [SerializeField]
  private Button button;

  [SerializeField]
  private RawImage image;

  public void SetUrl(long openEventType, string url, TaskQueue task)
  {
    // Only EventWebview shows this icon. Each call with it adds another click listener.
    gameObject.SetActive(openEventType == (long)OpenEventType.EventWebview);

    if (openEventType == (long)OpenEventType.EventWebview)
    {
      task.EnqueueLoadTexture("event_webview_banner.png", tex => image.texture = tex);

      button.onClick.AddListener(() =>
      {
        SoundManager.Instance.PlaySE(SE.ButtonTap);
        WebViewManager.Instance.Open(url);
      });
    }
  }
}
