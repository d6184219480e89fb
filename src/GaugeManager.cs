/*
 * Keeps a stamina or charisma gauge in step with Player. StartUpdate starts a coroutine that reads
 * the current and maximum values once a second. Only when the text changes does it rescale the
 * bar, update the text and show buttonParent while the value is not at maximum. OnEnable restarts
 * polling after the first StartUpdate.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;

/// <summary>
/// 右上に表示される完了報酬ゲージ用
/// </summary>
public class GaugeManager : MonoBehaviour
{
  [SerializeField]
  private Type type;

  [SerializeField]
  private GameObject gauge;

  [SerializeField]
  private Button buttonParent;

  [SerializeField]
  public Image Base;

  [SerializeField]
  public Image Cover;

  [SerializeField]
  public ImageString Text;

  private bool initialized;

  public enum Type
  {
    Stamina,
    Charisma,
  }

  public void StartUpdate()
  {
    StartCoroutine(updateOneSec());

    this.initialized = true;
  }

  public void StopUpdate()
  {
    StopAllCoroutines();
  }

  private IEnumerator updateOneSec()
  {
    var p = Player.Instance;

    var prev = string.Empty;

    while (true)
    {
      var now = type == Type.Stamina ? p.GetCurrentStamina() : p.GetCurrentCharisma();
      var max = type == Type.Stamina ? p.UserStatus.maxStamina : p.UserStatus.maxCharisma;

      // Example: now 45 and max 120 give text " 45/120" and bar scale 0.375; values above max show
      // as max.
      var param = (long)Mathf.Clamp(now, 0, max);
      var text = string.Format("{0,3}/{1,3}", param, max);

      // A max of 0 skips the update, avoiding a division by zero in the scale.
      if (prev != text && max != 0)
      {
        gauge.transform.SetLocalScaleX((float)param / max);
        Text.SetText(text);
        prev = text;

        setButton();
      }

      // 1秒待機
      yield return new WaitForSeconds(1f);
    }
  }
  private void setButton()
  {
    var flg = false;

    // スタミナの表示の場合
    if (type == Type.Stamina)
      flg = (Player.Instance.GetCurrentStamina() != Player.Instance.UserStatus.maxStamina);
    else if (type == Type.Charisma)
      flg = (Player.Instance.GetCurrentCharisma() != Player.Instance.UserStatus.maxCharisma);
    
    buttonParent.gameObject.SetActive(flg);
  }

  public void SetStatusShortagePopup()
  {
    // チュートリアル中なら打ち消し
    if( TutorialManager.Instance.InTutorial ) return;

    SimplePopup.CreateRecoveryItemListWindow(this.type);
  }

  /// <summary>
  /// Deactivating the GameObject stops its coroutines, so this restarts polling on re-enable, but
  /// only once StartUpdate has run.
  /// </summary>
  private void OnEnable()
  {
    // 初期化前の場合は打ち消し
    if( !this.initialized ) return;

    // このクラスが自立的に現在のスタミナ、魅了値を監視
    // 処理に負荷がかかるようであれば時間を伸ばす
    this.StartCoroutine( this.updateOneSec() );
  }
}
