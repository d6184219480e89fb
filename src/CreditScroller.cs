/*
 * Scrolls the credits upward on their own and lets the player grab them. A press stops both the
 * automatic slide and the ScrollRect's momentum. A release waits for the drag momentum to settle,
 * then resumes the slide from the current position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;


public class CreditScroller : MonoBehaviour, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
	const float Speed = 0.01f;
	const float MoveDelta = 1f;
	/// <summary>
	///ドラッグ中のぬるごい判定精度
	/// </summary>
	const float ElasticBorder = 10f;
	/// <summary>
	/// 対象（本体RectTransform）
	/// </summary>
	[SerializeField]
	RectTransform target;
	/// <summary>
	/// 文章部分（追加距離用）
	/// </summary>
	[SerializeField]
	RectTransform textArea;
	/// <summary>
	/// スクロール制御用
	/// </summary>
	[SerializeField]
	ScrollRect scrollRect;

	float defaultSizeY;

	/// <summary>
	/// スライド開始メソッド
	/// </summary>
	public void StartSilde()
	{
		// Keeps the original height, then grows the target by the text area's height, which
		// becomes the distance the slide covers.
		defaultSizeY = target.sizeDelta.y;
		target.sizeDelta = new Vector2(target.sizeDelta.x, target.sizeDelta.y + textArea.sizeDelta.y);
		StartCoroutine(slideAnimation());
	}

	/// <summary>
	/// スライドアニメーション
	/// </summary>
	/// <returns></returns>
	private IEnumerator slideAnimation()
	{
		// Moves up one unit per wait until y reaches the added height, e.g. height 800 with text
		// 3000 stops at y 3000.
		while (target.anchoredPosition.y < target.sizeDelta.y - defaultSizeY) {
			target.anchoredPosition = new Vector2(target.anchoredPosition.x, target.anchoredPosition.y + MoveDelta);
			yield return new WaitForSeconds(Speed);
		}
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StopAllCoroutines();
        scrollRect.StopMovement();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        StopAllCoroutines();
        StartCoroutine(checkElastic());
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        StopAllCoroutines();
        StartCoroutine(checkElastic());
    }

	private IEnumerator checkElastic()
	{
		var oldVelocity = 0f;
		// Polls each frame until the squared speed changes by at most 10 between frames, or the
		// ScrollRect is disabled; a release at rest passes straight through.
		while (scrollRect.enabled && Mathf.Abs(oldVelocity - scrollRect.velocity.sqrMagnitude) > ElasticBorder) {
			oldVelocity = scrollRect.velocity.sqrMagnitude;
			yield return null;
		}
		scrollRect.StopMovement();
		StartCoroutine(slideAnimation());
	}
}
