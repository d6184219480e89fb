/*
 * Icon that opens the raid sub scene on its second tab when tapped; SetBlink shows it only while
 * raidRequest is above 0, then starts the blink.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PVPトップからFreeへのアイコン
/// </summary>
public class BossAppearIcon : AdditiveBlinkerBase
{
  [SerializeField]
  private Button button;

  public void Initialize(bool deleteSession = false)
  {
    button.onClick.AddListener(() =>
    {
      SoundManager.Instance.PlaySE(SE.ButtonTap);
      // deleteSession is passed through unchanged in the raid load parameter.
      var param = new RaidLoadParameter( TabLocation.Second, deleteSession );
      SceneManager.Instance.LoadSubScene(SubScene.Raid, param);
    });
  }

  public void SetBlink(NetworkModel.RaidBattle flg)
  {
    gameObject.SetActive(flg.raidRequest > 0);
    startBlink(0.5f, 1f);
  }
}
