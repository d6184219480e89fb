/*
 * Hosts the scrolling log. The static Initialize queues the scrollbar sprite and the node sprites,
 * and MakeList applies that sprite and caches the content transform. AddData appends one row per
 * entry. OnValueChanged plays a cursor sound whenever the content has moved more than one row
 * height from where the last sound was judged, except for the first such move after a row is added
 * or after a jump to the bottom.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvLogScrollView : MonoBehaviour
{
    /// <summary>
    /// Distance the content must travel from the last reference position before another cursor
    /// sound is considered.
    /// </summary>
    const float ProvisionalNodeHeight = 120;

    static Sprite scrollBarSprite;

    [SerializeField]
    ScrollRect scrollRect;

    RectTransform content;

    float previousSoundPosition;
    bool ignoreSound;

    public static void Initialize(TaskQueue queue)
    {
        queue.EnqueueLoadSprite(SpriteID.ScrollbarCursor, s => scrollBarSprite = s);
        AdvLogNode.Initialize(queue);
    }

    /// <summary>
    /// Must run before AddData or OnValueChanged, because both use the cached content transform.
    /// </summary>
    public void MakeList()
    {
        scrollRect.verticalScrollbar.targetGraphic.GetComponent<Image>().sprite = scrollBarSprite;
        content = scrollRect.content;
    }
    
    public void AddData(AdvLogListData data)
    {
        AdvLogNode.CreateInstance(node => {
            // The next threshold crossing, caused by the content growing, clears this flag instead
            // of playing a sound.
            ignoreSound = true;
            node.transform.SetParent(content, false);
            node.ChangeData(data);
        });
    }

    public void ToBottom()
    {
		ignoreSound = true;
        // Changing the value moves the content, so the flag keeps the resulting jump silent.
        scrollRect.verticalScrollbar.value = 0;
    }

    public void OnValueChanged()
    {
        var currentPosition = content.anchoredPosition.y;
        var diff = Mathf.Abs(currentPosition - previousSoundPosition);
        // Example: reference at 0 and content now at 130 gives a diff of 130 > 120, so a sound
        // plays (or the flag is cleared) and 130 becomes the reference; a later move to 200 (diff
        // 70) stays silent.
        if (diff > ProvisionalNodeHeight)
        {
            if (ignoreSound)
            {
                ignoreSound = false;
            }
            else
            {
                SoundManager.Instance.PlaySE(SE.SelectCursor);
            }
            // The reference moves only when the threshold is crossed, so small moves add up until
            // together they exceed the row height.
            previousSoundPosition = currentPosition;
        }
    }
}
