/*
 * Shows the connecting indicator with a reference count, so overlapping requests keep it visible
 * until each has ended.
 */
using UnityEngine;
using Donuts.Common;

/// <summary>
/// 通信中の演出を管理するためのクラス
/// </summary>
public class ConnectingManager : SingletonMonoBehaviour<ConnectingManager>
{
  [SerializeField]
  private GameObject connectSsa;

  public bool IsReady
  {
    get;
    private set;
  }

  /// <summary>
  /// Two Activate calls then one Deactivate leave the count at 1 and the indicator shown; the count
  /// never drops below 0.
  /// </summary>
  private int activateCount;

  private void Start()
  {
    this.connectSsa.transform.SetLocalPositionX( ScreenManager.GetSsPositionX() );

    this.IsReady = true;
  }

  /// <summary> 演出を画面内に表示 </summary>
  public void Activate()
  {
    // Calls before Start has run are ignored and not counted.
    if( !this.IsReady ) return;

    this.connectSsa.SetActive( true );

    ++this.activateCount;
  }

  /// <summary> 演出を非表示に </summary>
  public void Deactivate()
  {
    if( !this.IsReady ) return;

    if(--this.activateCount < 0)
      this.activateCount = 0;

    this.connectSsa.SetActive(this.activateCount > 0);
  }

  /// <summary> 通信失敗などで呼び出され、演出を強制非表示に </summary>
  public void ForceDeactivate()
  {
    if( !this.IsReady ) return;

    this.activateCount = 0;
    this.connectSsa.SetActive(false);
  }
}
