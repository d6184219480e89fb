/*
 * Fills one raid member row from a Member. The frame sprite, card icon and friend mark are
 * enqueued on the given task queue, the texts are set at once, and tapping the row's button opens
 * that user's player info.
 */
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;

public class RaidDetailNode : MonoBehaviour
{
    [SerializeField]
    private Image frame;
    [SerializeField]
    private RawImage icon;
    [SerializeField]
    private Image friendMark;
    [SerializeField]
    private Text userName;
    [SerializeField]
    private Text level;
    [SerializeField]
    private Text friendNum;
    [SerializeField]
    private Text attackNum;
    [SerializeField]
    private Text damage;
    [SerializeField]
    private CanvasButton button;


    public void SetData(TaskQueue task, Member data)
    {
        // ノードフレーム
        task.EnqueueLoadSprite(SpriteID.RaidDetailListNode, s => frame.sprite = s);
        // アイコン
        task.EnqueueLoadTexture(CardMaster.GetCardFaceFileName(data.profileCardId), tex => icon.texture = tex);
        userName.text = data.userName;
        level.text = data.level.ToString();
        // Shown as current over maximum friends, e.g. "12/30".
        friendNum.text = string.Format("{0}/{1}", data.friendNum, data.maxFriendNum);
        attackNum.text = data.attackNum.ToString();
        damage.text = data.allDamage.ToString();
        // フレンドなら
        if (data.friendFlg)
        {
            task.EnqueueLoadSprite(SpriteID.raidDetailListFriendMark, s =>
            {
                friendMark.sprite = s;
            });
            // The mark is only switched on here; non-friend rows depend on it being inactive in
            // the template.
            friendMark.gameObject.SetActive(true);
        }

        button.SetType(CanvasButton.Type.Detail);
        // Each SetData call adds another tap handler rather than replacing one.
        button.ButtonTapped += () =>
        {
            var param = new OtherPlayersInfoLoadParameter(data.userId);
            SceneManager.Instance.LoadSubScene(SubScene.OtherPlayersInfo, param);
        };
    }
}
