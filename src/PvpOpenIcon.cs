/*
 * Icon that loads the PvP top sub scene on tap; SetBlink shows it only for the PvP event type and
 * starts the blink either way.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PVPトップへのアイコン
/// </summary>
public class PvpOpenIcon : AdditiveBlinkerBase
{
  [SerializeField]
  private Button button;

  public void Initialize()
  {
    button.onClick.AddListener(() =>
    {
      SoundManager.Instance.PlaySE(SE.ButtonTap);
      SceneManager.Instance.LoadSubScene(SubScene.PvpTop);
    });
  }

  public void SetBlink(long openEventType)
  {
    gameObject.SetActive(openEventType == (long)OpenEventType.PvP);
    startBlink(0.5f, 1f);
  }
}
