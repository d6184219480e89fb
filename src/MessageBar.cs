/*
 * A bar that scrolls one message across itself with iTween. UpdateText sets the text and widens
 * its RectTransform to the text's preferred width, then starts the scroll. The text first moves
 * left by one bar width over one second with ease-out. After a two-second delay it moves left by
 * its own width at a constant speed of 100. When that ends, OnFinish runs, and in Loop mode the
 * cycle starts again from the right edge. CreateInstance instantiates the prefab through a
 * TaskQueue and sizes it to the screen width before handing it over.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBar : MonoBehaviour
{
    [SerializeField]
    private Text messageText;

    public enum Mode
    {
        /// <summary>ループアニメーション</summary>
        Loop,
        /// <summary>1回アニメーション</summary>
        OneTime,
    }

    private const float AnimationTime = 1f;
    private const float AnimationDelay = 2f;
    private const float AnimationSpeed = 100;

    private RectTransform rectTransform;
    private RectTransform textTransform;

    public Mode AnimationMode;

    public System.Action OnFinish;

    /// <summary>
    /// The cached transforms are used by every width and animation method, so they must be set
    /// before any of them runs.
    /// </summary>
    private void Awake()
    {
        this.rectTransform = this.GetComponent<RectTransform>();
        this.textTransform = this.messageText.gameObject.GetComponent<RectTransform>();
    }

    public static void CreateInstance(TaskQueue task, System.Action<MessageBar> callback)
    {
        task.EnqueueInstantiatePrefab<MessageBar>(
            "Bars/MessageBar",
            (obj) =>
                {
                    obj.SetWidth();
                    callback(obj);
                });
    }

    public void SetWidth(float standard, float wide)
    {
        // ScreenManager chooses between the two widths; only the bar's width changes.
        float width = ScreenManager.GetFloatFilteredByAspectRatio(standard, wide);

        this.rectTransform.SetSizeDeltaX(width);
    }

    public void SetWidth()
    {
        this.rectTransform.SetSizeDeltaX(ScreenManager.CurrentResolution.x);
    }

    public void UpdateText(string message)
    {
        this.messageText.text = message;
        // Width is set to the text's preferred width and height is kept, so the slow phase moves
        // the text exactly its own length.
        this.textTransform.sizeDelta = new Vector2(this.messageText.preferredWidth, this.textTransform.rect.height);
        this.textTransform.localPosition = Vector3.zero;

        this.animateText();
    }

    public void UpdateText(MessageID messageId)
    {
        this.UpdateText(MessageManager.GetMessage(messageId));
    }

    private void animateText()
    {
        // Stops any scroll in progress so that a new UpdateText restarts from the right edge
        // instead of stacking moves.
        iTween.Stop(this.messageText.gameObject);
        // For an 800-wide bar centred on its pivot, the text starts at x = 400, and the first move
        // brings it to -400.
        this.messageText.transform.SetLocalPositionX(this.rectTransform.rect.center.x + (this.rectTransform.sizeDelta.x / 2f));
        iTween.MoveAdd(
            this.messageText.gameObject,
            iTween.Hash(
                "x",
                -this.rectTransform.sizeDelta.x,
                "time",
                AnimationTime,
                "easeType",
                iTween.EaseType.easeOutQuad,
                "OnComplete",
                "animateTextSlow",
                "oncompletetarget",
                this.gameObject));
    }

    private void animateTextSlow()
    {
        iTween.MoveAdd(
            this.messageText.gameObject,
            iTween.Hash(
                "x",
                -this.textTransform.sizeDelta.x,
                "speed",
                AnimationSpeed,
                "easeType",
                iTween.EaseType.linear,
                "delay",
                AnimationDelay,
                "OnComplete",
                "onAnimationFinish",
                "oncompletetarget",
                this.gameObject));
    }

    /// <summary>
    /// In Loop mode, OnFinish runs once per cycle, not just once.
    /// </summary>
    private void onAnimationFinish()
    {
        if (this.OnFinish != null)
        {
            this.OnFinish();
        }

        if (this.AnimationMode != Mode.OneTime)
        {
            this.animateText();
        }
    }
}
