/*
 * Scrolls a row of CarouselNode children horizontally so that one pickup node sits at targetX.
 * Initialize parents the nodes, wires taps to centring and picks the starting node. A deferred
 * callback then measures the row for the scrollbar and moves the pickup into place. Dragging
 * shifts the row and switches the pickup to the nearest active node; releasing or tapping eases
 * the pickup onto targetX. An optional auto-move then steps to a neighbour after each interval. In
 * infinite mode, changePickup moves an end child to the other end and shifts the row by one node
 * width.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Donuts.Common;

/// <summary>
/// カルーセル体
/// </summary>
public class Carousel : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	/// <summary>
	/// Left and Right are added to array indices in MovePickup; First centres the first active
	/// node.
	/// </summary>
	public enum MoveDir
	{
		None = 0,
		Left = -1,
		Right = 1,
		First = 2
	}

	const float MoveTime = 0.5f;
	const float AutoMoveInterval = 2.5f;

	[SerializeField] Scrollbar scrollBar;
	[SerializeField] bool moveFirst = true;
	[SerializeField] bool playSE = true;

	public CarouselNode[] Nodes{ get; private set; }
	public CarouselNode PickupNode{ get; private set; }
	public int PickupIndex { get { return Nodes.FirstIndexOf (n => n == PickupNode); } }

	private Vector3 positionInScene;
	/// <summary> ピックアップくんのタグに位置する座標 </summary>
	private float targetX;
	private float nodeSizeX;
	private bool isInfiniteScroll;
	private MoveDir autoMoveDir;
	private float scrollBarOffset;
	private float width;

	public Action<MoveDir> OnMoveEnd = _ =>{};

	void Awake()
	{
		positionInScene = this.transform.position;
	}

	public void Initialize(CarouselNode[] nodes, int pickupIndex = 0, bool isInfiniteScroll = false, MoveDir autoMoveDir = MoveDir.None)
	{
		targetX = this.transform.parent.position.x + positionInScene.x;
		this.isInfiniteScroll = isInfiniteScroll;
		this.autoMoveDir = autoMoveDir;

		if (this.Nodes != null)
		{
			this.Nodes.ForEach (n => Destroy (n.gameObject));
		}

		var len = nodes.Length;
		for (int i = 0; i < len; i++)
		{
			// Example: with len 5 and pickupIndex 0, nodes are parented in the order 3,4,0,1,2.
			// That puts the pickup in the middle sibling slot.
			var index = isInfiniteScroll ? (i + pickupIndex + 1 + len / 2) % len : i;
			var node = nodes [index];
			node.transform.SetParent (this.transform);

			if (node.Button != null)
			{
				node.Button.onClick.AddListener (() => toCenter (node));
				node.Button.AddTapSE ();
			}
		}

		this.Nodes = nodes;
		if (len == 0)
		{
			this.PickupNode = null;
			return;
		}
		// pickupIndex must lie in 0..len-1.
		this.PickupNode = nodes [pickupIndex];
		this.PickupNode.Pickup ();

		StartCoroutine (
			GameUtility.WaitFrame (() =>
			{
				// width is the first node's local x minus the last node's. Subtracting targetX
				// from scrollBarOffset lets setX map row x to a scrollbar value of (x + offset) /
				// width.
				scrollBarOffset = Nodes[0].transform.localPosition.x;
				width = scrollBarOffset - Nodes[Nodes.Length - 1].transform.localPosition.x;
				scrollBarOffset -= targetX;

				if (moveFirst)
				{
					// 位置をずらす
					var pos = PickupNode.GetComponent<RectTransform>();
					// Places the pickup one node width to the right of targetX, so moveToCenter
					// slides it in from the right.
					addX (
						(targetX - PickupNode.transform.position.x + pos.sizeDelta.x)
					);
					// 移動
					StartCoroutine (moveToCenter (MoveTime));
				}
				else
				{
					// Without moveFirst, the row is snapped instantly only when no parent Tween
					// exists; otherwise the current position is kept.
					var tween = GetComponentInParent<Tween>();
					if (tween == null)
					{
						StartCoroutine (moveToCenter (0f));
					}
				}
				changePickup (PickupNode);
			}, 1));

		if (isInfiniteScroll)
		{
			// Infinite mode needs at least two children, because the node width is read from child
			// 1.
			this.nodeSizeX = transform.GetChild (1).GetComponent<RectTransform> ().sizeDelta.x;
		}
	}

	public void OnBeginDrag(PointerEventData data)
	{
		// Stops any easing or auto-move so the drag alone controls the position.
		StopAllCoroutines ();
	}

	public void OnDrag(PointerEventData data)
	{
		addX (data.delta.x);
		// 一番近いノードを探す
		float min = Mathf.Abs(PickupNode.transform.position.x - targetX);
		foreach(var node in Nodes)
		{
			if (!node.gameObject.activeSelf)
			{
				continue;
			}

			var dist = Mathf.Abs(node.transform.position.x - targetX);
			if (dist < min)
			{
				min = dist;
				changePickup (node);
			}
		}
	}

	public void OnEndDrag(PointerEventData data)
	{
		toCenter (PickupNode);
	}

	private void toCenter(CarouselNode self)
	{
		changePickup (self);
		StopAllCoroutines ();
		StartCoroutine (moveToCenter (MoveTime));
	}

	private IEnumerator moveToCenter(float moveTime = MoveTime)
	{
		yield return null;
		// 中心に移動
		var pos = transform.position;
		var from = pos.x;
		// Example: row x 0, pickup x 120 and targetX 100 give to = -20 and direction Left; equal
		// positions also count as Left.
		var to = from - (PickupNode.transform.position.x - targetX);

		var moveDir = (to - from) > 0 ? MoveDir.Right : MoveDir.Left;
		yield return StartCoroutine (GameUtility.Easing(moveTime, v => 
		{
			setX (Mathf.Lerp(from, to, v));
		}, () => OnMoveEnd(moveDir)));

		// MovePickup calls toCenter, which restarts this coroutine, so auto-move repeats until a
		// drag stops all coroutines.
		if (autoMoveDir != MoveDir.None)
		{
			yield return new WaitForSeconds (AutoMoveInterval);
			MovePickup (autoMoveDir);
		}
	}

	private void changePickup(CarouselNode next)
	{
		if (PickupNode != next)
		{
			// Compares sibling order rather than Nodes order. The auto-move direction is flipped
			// to follow the user's direction.
			if (isInfiniteScroll)
			{
				if (PickupNode.transform.GetSiblingIndex () < next.transform.GetSiblingIndex ())
				{
					this.transform.GetChild (0).SetAsLastSibling ();
					this.transform.AddPositionX (nodeSizeX);
					if (autoMoveDir == MoveDir.Left)
					{
						autoMoveDir = MoveDir.Right;
					}
				}
				else
				{
					this.transform.GetChild (this.transform.childCount - 1).SetAsFirstSibling ();
					this.transform.AddPositionX (-nodeSizeX);
					if (autoMoveDir == MoveDir.Right)
					{
						autoMoveDir = MoveDir.Left;
					}
				}
			}
			PickupNode.RemovePickup ();
			next.Pickup ();
			PickupNode = next;

			if (playSE)
			{
				SoundManager.Instance.PlaySE (SE.SelectCursor, false);
			}
		}
	}

	public void MovePickup(MoveDir dir)
	{
		if (dir == MoveDir.First)
		{
			toCenter (Nodes.First (n => n.gameObject.activeSelf));
		}
		else
		{
			// Adding Nodes.Length keeps the index non-negative before the modulo. Example: pickup
			// 0, Left, 4 nodes gives (0-1+4)%4 = 3, the last node. None leaves the pickup where it
			// is.
			var index = Nodes.FirstIndexOf (n => n == PickupNode) + (int)dir + Nodes.Length;
			toCenter (Nodes [index % Nodes.Length]);
		}
	}

	private void addX(float x)
	{
		setX (this.transform.position.x + x);
	}

	private void setX(float x)
	{
		this.transform.SetPositionX (x);
		if (scrollBar != null)
		{
			scrollBar.value = (x + scrollBarOffset) / width;
		}
	}
}

/// <summary>
/// Carousel skips tap wiring for nodes whose Button is null.
/// </summary>
public abstract class CarouselNode : MonoBehaviour
{
	public Button Button;

	/// <summary>ピックアップになったら呼ばれる</summary>
	public virtual void Pickup() {}

	/// <summary>ピックアップがリムーブされたら呼ばれる</summary>
	public virtual void RemovePickup() {}
}
