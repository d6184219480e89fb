/*
 * Shows an encounter with another user during a scout. SetAppear loads the user's profile card
 * illustration, then plays the appear animations, fills in the name and types out the comment one
 * character at a time. Once the text is complete the touch panel turns on; a tap notifies the
 * animation order manager and plays the disappear animations, clearing the text. Two events tell
 * subscribers when the opening and the closing word frames finish; they are cleared, together with
 * the greeting button listeners, when the object is disabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class ScoutOtherUserManager : MonoBehaviour,IPointerClickHandler {

    // 他ユーザアイドル
    [Header("他ユーザ遭遇開始アニメーション")][SerializeField]
    private SsSprite appearOtherUserAnim;

    // 他ユーザアイドル
    [Header("他ユーザ遭遇終了アニメーション")][SerializeField]
    private SsSprite disappearOtherUserAnim;

    // 情報パネル
    [SerializeField,Header("情報パネル開始アニメーション")]
    private SsSprite appearWordFrame;

    // 情報パネル
    [SerializeField,Header("情報パネル終了アニメーション")]
    private SsSprite disappearWordFrame;

    // 他ユーザ名前
    [SerializeField,Header("他ユーザ名前")]
    private Text otherUserName;

    // 他ユーザコメント
    [SerializeField,Header("他ユーザコメント")]
    private Text otherUserComment;

    // 他ユーザ挨拶機能
    [SerializeField,Header("挨拶ボタンクラス")]
    private FriendMessageManager greeting;

    // 他ユーザ挨拶ボタン
    [SerializeField,Header("挨拶ボタン")]
    private Button greetingButton;

    // 他ユーザフレンド申請ボタン
    [SerializeField,Header("フレンド申請ボタン")]
    private ScoutFriendRequest friendRequest;

    // 他ユーザタッチ可能領域
    [SerializeField,Header("タッチ可能領域")]
    private Image touchPanel;

    /// <summary>
    /// Frame numbers used as the word frames' end frames and as the frame where the appear sprites
    /// are hidden during disappearance.
    /// </summary>
    public enum AnimFrames
    {
        TextShowAnimEndFrame = 24,
        TextCloseAnimEndFrame = 7,
        UserStartDisapearing = 1,
    }
    
    /// <summary>
    /// Texture slot in the appear and disappear sprites that receives the card illustration.
    /// </summary>
    private const int IdolImageNumber = 1;
    /// <summary>
    /// Delay before the name and comment are shown.
    /// </summary>
    private const float WaitTime = 1f;

    private ScoutAnimationOrderManager manager;
    private string commentText;
    private NetworkModel.ResScoutCheck resCheck;
    private Texture cardTexture;
    private float textSpeed;

    // 他ユーザ登場時のアクションを設定する
    public event Action OnAllAppearFinish;

    //他ユーザ退場時のアクションを設定する
    public event Action OnAllDisappearFinish;

    public void SetAppear(ScoutAnimationOrderManager manager, NetworkModel.ResScoutCheck model)
    {
        this.manager = manager;
        resCheck = model;
        // Seconds between typed characters. Each wait lasts at least one frame, so at 60 fps a
        // 20-character comment takes about a third of a second after the one-second delay.
        textSpeed = 0.01f;

        TaskQueue taskQueue = new TaskQueue();

        var card = CardMaster.GetOrDefault(resCheck.otherUser.profileCardId);

        taskQueue.EnqueueLoadTexture(card.GetStandUpIllustFileName(), (texture) =>
        {
            friendRequest.SetUserData(resCheck.otherUser.userId, resCheck.otherUser.relationType);

            cardTexture = texture;

            // Activation waits for the texture load, so nothing shows before the illustration
            // exists.
            gameObject.SetActive(true);
            
            setDatas(cardTexture);
        });

        taskQueue.Start();
    }

    private void setDatas(Texture texture)
    {
        GameUtility.Replay(appearOtherUserAnim);
        GameUtility.Replay(appearWordFrame);
        appearWordFrame.EndFrame = (float)AnimFrames.TextShowAnimEndFrame;
        appearOtherUserAnim.SetTextureAtIndex(IdolImageNumber, texture);

        otherUserName.text = resCheck.otherUser.userName;
        commentText = resCheck.otherUser.comment;

        // A listener is added on each appearance; OnDisable removes all of them, so disabling
        // between appearances keeps one greeting handler.
        greetingButton.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlaySE(SE.ButtonTap, false);
            this.greeting.ShowGreetingPopup(this.resCheck.otherUser.userId);
        });

        StartCoroutine(showTextByOrder(otherUserComment, commentText));

        // The appear event follows the word frame animation and does not wait for the typed text.
        appearWordFrame.AnimationFinished = delegate
        {
            if (OnAllAppearFinish != null)
            {
                OnAllAppearFinish();
            }
        };
    }

    /// <summary>
    /// Appends to the Text instead of replacing it; setDisappear empties the comment so the next
    /// appearance starts blank. touchPanel turns on only after the last character, so a tap cannot
    /// dismiss the panel mid-typing.
    /// </summary>
    private IEnumerator showTextByOrder(Text frame, string currentText)
    {
		yield return new WaitForSeconds(WaitTime);

        otherUserName.gameObject.SetActive(true);
        otherUserComment.gameObject.SetActive(true);

        for (int i = 0; i < currentText.Length; i++)
        {
            var word = currentText[i];
            frame.text += word.ToString();
            yield return new WaitForSeconds(textSpeed);
        }

		touchPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 情報パネルタップ時に呼ばれてほしいメソッド
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) 
    {
        // The order manager is told first, then this object's disappear animations start.
        manager.DisappearOtherUserAnimation();
        setDisappear();
    }

    private void setDisappear()
    {
        GameUtility.Replay(disappearOtherUserAnim);
        disappearOtherUserAnim.SetTextureAtIndex(IdolImageNumber,cardTexture);

        GameUtility.Replay(disappearWordFrame);
        disappearWordFrame.EndFrame = (float)AnimFrames.TextCloseAnimEndFrame;

        disappearOtherUserAnim.ClearFrameEvents();
        // On frame 1 of the disappear animation the appear sprites are hidden.
        disappearOtherUserAnim.AddFrameEvent((int)AnimFrames.UserStartDisapearing, () =>
        {
            appearOtherUserAnim.gameObject.SetActive(false);
            appearWordFrame.gameObject.SetActive(false);
        });
        otherUserName.gameObject.SetActive(false);
        otherUserComment.gameObject.SetActive(false);
        otherUserComment.text = string.Empty;

		// Both disappear sprites are hidden before subscribers are notified.
		disappearWordFrame.AnimationFinished = delegate
		{
			disappearWordFrame.gameObject.SetActive(false);
			disappearOtherUserAnim.gameObject.SetActive(false);
			if (OnAllDisappearFinish != null)
			{
				OnAllDisappearFinish();
			}
		};
    }

    private void OnDisable() 
    {
        // Handlers must be added again before any SetAppear that follows a disable.
        OnAllAppearFinish = null;
        OnAllDisappearFinish = null;
        greetingButton.onClick.RemoveAllListeners();
    }
}
