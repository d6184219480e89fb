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
    // Only event type 5 shows this icon. Each call with type 5 adds another click listener.
    gameObject.SetActive(openEventType == 5);

    if (openEventType == 5)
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
