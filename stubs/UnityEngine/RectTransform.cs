// Stand-in for Unity's RectTransform: anchors, pivot and size; anchoredPosition is the local position seen from the anchors.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		private Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
		private Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
		private Vector2 pivotValue = new Vector2(0.5f, 0.5f);
		private Vector2 sizeDeltaValue = new Vector2(100f, 100f);
		private Vector2 anchoredPositionValue;
		private float z;

		internal RectTransform() { }

		internal override void CopyFrom(Transform other)
		{
			var r = other as RectTransform;
			if (r != null)
			{
				anchorMinValue = r.anchorMinValue;
				anchorMaxValue = r.anchorMaxValue;
				pivotValue = r.pivotValue;
				sizeDeltaValue = r.sizeDeltaValue;
			}
			base.CopyFrom(other);
		}

		internal override Vector3 GetLocalPosition()
		{
			var r = AnchorReference;
			return new Vector3(r.x + anchoredPositionValue.x, r.y + anchoredPositionValue.y, z);
		}

		internal override void SetLocalPosition(Vector3 value)
		{
			var r = AnchorReference;
			anchoredPositionValue = new Vector2(value.x - r.x, value.y - r.y);
			z = value.z;
		}

		private Rect ParentRect
		{
			get
			{
				var p = parentValue as RectTransform;
				return p == null ? new Rect(0f, 0f, 0f, 0f) : p.rect;
			}
		}

		// Where the pivot sits, in the parent's local space, when anchoredPosition is zero.
		private Vector2 AnchorReference
		{
			get
			{
				var pr = ParentRect;
				float ax = anchorMinValue.x + (anchorMaxValue.x - anchorMinValue.x) * pivotValue.x;
				float ay = anchorMinValue.y + (anchorMaxValue.y - anchorMinValue.y) * pivotValue.y;
				return new Vector2(pr.x + pr.width * ax, pr.y + pr.height * ay);
			}
		}

		public Vector2 anchorMin { get { return anchorMinValue; } set { anchorMinValue = value; } }
		public Vector2 anchorMax { get { return anchorMaxValue; } set { anchorMaxValue = value; } }
		public Vector2 pivot { get { return pivotValue; } set { pivotValue = value; } }
		public Vector2 sizeDelta { get { return sizeDeltaValue; } set { sizeDeltaValue = value; } }

		public Vector2 anchoredPosition
		{
			get { return anchoredPositionValue; }
			set { anchoredPositionValue = value; }
		}

		public Rect rect
		{
			get
			{
				var pr = ParentRect;
				float w = pr.width * (anchorMaxValue.x - anchorMinValue.x) + sizeDeltaValue.x;
				float h = pr.height * (anchorMaxValue.y - anchorMinValue.y) + sizeDeltaValue.y;
				return new Rect(-pivotValue.x * w, -pivotValue.y * h, w, h);
			}
		}
	}
}
