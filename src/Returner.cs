/*
 * Owns the shared back and my-page buttons. Start wires the back button to run OnBackButtonTapped
 * when a handler is attached and SceneManager.Back otherwise. It wires my-page to load MyPage and
 * hides both buttons. Screens then show them with the Activate methods and clear the back handler
 * with ResetBackAction.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;

/// <summary>
/// ReturnerButtonの機能をここに集約
/// </summary>
public class Returner : SingletonMonoBehaviour<Returner>
{
  [SerializeField]
  private Tween backButton;

  [SerializeField]
  private Tween myPageButton;

  public event System.Action OnBackButtonTapped;

  public Vector2 BackButtonPosition
  {
    get
    {
      return this.backButton.transform.position;
    }
  }

  private void Start()
  {
    //戻る
    var btn = this.backButton.GetComponent<CanvasButton>();
    btn.SetType(CanvasButton.Type.Back);
    btn.ButtonTapped += () =>
    {
      // A subscribed handler replaces the default back navigation rather than running before it.
      if( this.OnBackButtonTapped != null )
        this.OnBackButtonTapped( );
      else
        SceneManager.Instance.Back();
    };

    //マイページ
    var mypage = this.myPageButton.GetComponent<Button>();
    mypage.AddTapSE();
    mypage.onClick.AddListener(() => SceneManager.Instance.LoadScene(Scene.MyPage));

    this.Deactivate();
  }

  public void ActivateMyPageButton()
  {
    this.activateButton( this.myPageButton );
  }

  public void ActivateBackButton()
  {
    this.activateButton( this.backButton );
  }

  private void activateButton( Tween button )
  {
    // iPadにおいて、buttonが表示される時に他のアイコンと色味が異なるのを防ぐため
    // 一旦Tweenを初期化しSetActiveしてからStartTweenする。
    button.gameObject.SetActive( true );
    button.StartTween();

    // During a tutorial the button is shown but does not accept taps.
    button.GetComponent<Button>().interactable = !TutorialManager.Instance.InTutorial;
  }

  /// <summary>
  /// 非表示
  /// </summary>
  public void Deactivate()
  {
    this.myPageButton.gameObject.SetActive( false );
    this.backButton.gameObject.SetActive( false );
  }

  public void ResetBackAction()
  {
    this.OnBackButtonTapped = null;
  }
}
