/*
 * Icon that loads the PerforMatch entry sub scene on tap; SetBlink shows it only for the
 * PerforMatch event type, or always when IsAlwaysShow is set, and starts blinking.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PVPトップからPerforMatchへのアイコン
/// </summary>
public class PerforMatchOpenIcon : AdditiveBlinkerBase
{
  [SerializeField]
  private Button button;

  [Header("常に表示（デバッグ用）")]
  [SerializeField]
  private bool IsAlwaysShow;

  public void Initialize()
  {
    button.onClick.AddListener(() =>
    {
      SoundManager.Instance.PlaySE(SE.ButtonTap);
      SceneManager.Instance.LoadSubScene(SubScene.PerforMatchEntry);
    });
  }

  public void SetBlink(long openEventType)
  {
    gameObject.SetActive(openEventType == (long)OpenEventType.PerforMatch);

    if (IsAlwaysShow)
    {
      gameObject.SetActive(true);
    }

    startBlink(0.5f, 1f);
  }
}
