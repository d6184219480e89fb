/*
 * Rule explanation popup paged by arrow buttons or horizontal swipes. Show blocks input and runs
 * one-time setup that queues the frame, arrow and page textures. It then slides the popup to y 0,
 * and iTween calls Release on the InputBlocker when the slide ends. Hide only moves it back to
 * HideY, so setup runs on the first Show only.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// ルール説明ポップアップ
/// </summary>
public class EventRulePopup : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
  private const float MoveTime = 0.2f;
  private const int HideY = -640;

  /// <summary>
  /// Must be set before the first Show; pages 1 through NumberOfPages are loaded then.
  /// </summary>
  public long NumberOfPages {get; set; }

  /// <summary>
  /// Formatted with the page number, starting at 1.
  /// </summary>
  [Header("例: pvp_live_1a_rule_{0:D2}.png")]
  [SerializeField]
  private string baseFileName;

  [SerializeField]
  private Button overlay;

  [SerializeField]
  private Button closeButton;

  [SerializeField]
  private RawImage frame;

  [SerializeField]
  private RawImage ruleImage;

  [SerializeField]
  private RawImage arrowLeft;

  [SerializeField]
  private RawImage arrowRight;

  [SerializeField]
  private Button arrowLeftButton;

  [SerializeField]
  private Button arrowRightButton;
  
  /// <summary>
  /// Kept across Hide and Show, so the popup reopens on the last page viewed.
  /// </summary>
  private int currentIndex;

  private List<Texture2D> ruleImages = new List<Texture2D>();

  private bool initialized;

  private void initialize(TaskQueue queue)
  {
    // Listeners are added only here, so this guard stops repeated Shows from stacking them.
    if (initialized) return;

    overlay.onClick.AddListener(Hide);
    overlay.AddCancelSE();

    arrowLeftButton.AddTapSE();
    arrowRightButton.AddTapSE();

    queue.EnqueueLoadTexture("pvp_live_1a_bg_popup.png", t => frame.texture = t);
    queue.EnqueueLoadTexture("pvp_live_1a_arrow_left.png", t => arrowLeft.texture = t);
    queue.EnqueueLoadTexture("pvp_live_1a_arrow_right.png", t => arrowRight.texture = t);


    for (var i = 1; i <= NumberOfPages; i++)
    {
      var fileName = string.Format(baseFileName, i);
      queue.EnqueueLoadTexture(fileName, t => ruleImages.Add(t));
    }

    // Queued after the page loads, so the current page is shown once its texture exists.
    queue.Enqueue(() =>
    {
      ruleImage.texture = ruleImages[currentIndex];
      queue.Next();
    });

    // 左矢印
    arrowLeftButton.onClick.AddListener(() => shiftRule(Carousel.MoveDir.Left));

    // 右矢印
    arrowRightButton.onClick.AddListener(() => shiftRule(Carousel.MoveDir.Right));

    // close button
    closeButton.AddCancelSE();
    closeButton.onClick.AddListener(Hide);

    initialized = true;
  }

  private void shiftRule(Carousel.MoveDir direction)
  {
    // The direction's integer value is added and the result is clamped to the range from 0 to the
    // last loaded page.
    currentIndex = Mathf.Clamp(currentIndex + (int)direction, 0, ruleImages.Count - 1);
    ruleImage.texture = ruleImages[currentIndex];

    arrowLeftButton.gameObject.SetActive(currentIndex != 0);
    arrowRightButton.gameObject.SetActive(currentIndex != ruleImages.Count - 1);
  }

  public void Show()
  {
    InputBlocker.Instance.Block();
    overlay.gameObject.SetActive(true);

    var task = new TaskQueue();

    initialize(task);

    task.Enqueue(() =>
    {
      iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", MoveTime, "easeType", iTween.EaseType.linear,
                                            "onComplete", "Release", "onCompleteTarget", InputBlocker.Instance.gameObject));
    });

    task.Start();
  }

  public void Hide()
  {
    overlay.gameObject.SetActive(false);
    transform.SetLocalPositionY(HideY);
  }

  public void OnBeginDrag(PointerEventData eventData)
  {
  }

  public void OnDrag(UnityEngine.EventSystems.PointerEventData ped)
  {
  }

  public void OnEndDrag(PointerEventData eventData)
  {
    var start = eventData.pressPosition;
    var diff = start.x - eventData.position.x;
    // Dragging leftward (press x greater than release x) moves right; any other drag, including
    // zero distance, moves left.
    var direction = diff > 0 ? Carousel.MoveDir.Right : Carousel.MoveDir.Left;

    shiftRule(direction);
  }
}
