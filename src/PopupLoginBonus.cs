/*
 * Builds the login bonus popup. It reads every detail row for the bonus, groups them by bonus day
 * and fills one icon per day in group order, marking past days as obtained. Today's icon receives
 * the get animation, and all of today's rows become up to three reward lines in the message. Icon
 * loading runs through a TaskQueue, one step per day. A last step plays the animation, plays a
 * sound at a set frame, lets a tap skip to the end, and shows the day count when it finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ログインボーナス獲得ダイアログ
/// </summary>
public class PopupLoginBonus : MonoBehaviour
{
	/// <summary>Animation中のFrame数を定数化</summary>
	enum SsSpriteFrame
	{
		/// <summary>ACT開始時</summary>
		GetAnimStartFrame    = 35,
		/// <summary>SEなどとしての48Frame目</summary>
		GetAnimSeStartFrame  = 48,
		/// <summary>ACT終了時</summary>
		GetAnimEndFrame      = 140,
	}


    [SerializeField]
    private Text messageText;
    [SerializeField]
    private Image dayCountFrame;
    [SerializeField]
    private Text dayCountText;
    /// <summary>
    /// Get animation; it is moved onto today's icon and replayed from frame 35 to 140.
    /// </summary>
    [SerializeField]
    private SsSprite getAnimation;
    [SerializeField]
    private List<PopupLoginBonusIcon> iconList;

    private NetworkModel.LoginBonus loginBonus;

    /// <summary>
    /// 初期設定
    /// </summary>
    /// <param name="data">ボーナス情報</param>
    public void SetData(NetworkModel.LoginBonus data, Action onFinish)
    {
        loginBonus = data;
        List<LoginBonusDetailMaster> getMaster = null;
        TaskQueue task = new TaskQueue();

        // GroupBy keeps the order in which each BonusDay first appears, and that order decides
        // which icon slot each day takes.
        var groups = MasterBase<LoginBonusDetailMaster>.FindAll(m =>
        {
            return m.LoginBonusId == loginBonus.loginBonusId;
        }).GroupBy(m =>
        {
            return m.BonusDay;
        });

        int index = 0;
        foreach (var masterGroup in groups)
        {
            // 1日目の先頭のbase_idを取得して、代表のid(各回数の先頭)とする。
            int minDetailId = masterGroup.Min(m => m.LoginBonusDetailId);
            // When a day has several rows, the one with the lowest detail id supplies that slot's
            // icon and finished state.
            LoginBonusDetailMaster master = masterGroup.First(m => m.LoginBonusDetailId == minDetailId);

            // アイコンに情報をセット
            setIconData(master, task, index);

            // もし今日被ってたら、アニメーションの用に保持しておく
            if (loginBonus.loginCount == master.BonusDay)
            {
                // Moves the animation onto today's icon and centres it there.
                getAnimation.transform.SetParent(iconList[index].transform);
                getAnimation.transform.SetLocalPosition(0f, 0f);

                // All of today's rows, not just the representative one, feed the reward message
                // below.
                getMaster = MasterBase<LoginBonusDetailMaster>.FindAll(m =>
                {
                    return m.LoginBonusId == master.LoginBonusId && m.BonusDay == master.BonusDay;
                });
            }

            index++;
        }

        // 残りは空白
        for( ; index < iconList.Count; index++)
        {
            // Slots past the last configured day get only their day number, with no icon or
            // obtained state.
            iconList[index].Initialize(index + 1);
        }

        // Three entries match the message's three placeholders; reward types outside the switch
        // leave their entry empty.
        string[] get = {string.Empty, string.Empty, string.Empty};
        for (int i = 0; i < getMaster.Count; i++)
        {
            RewardType type = (RewardType) getMaster[i].RewardType;
            int id = getMaster[i].RewardId;
            int num = getMaster[i].RewardNum;

            switch (type)
            {
            case RewardType.Card:
            case RewardType.Item:
                // Cards and items show icon-and-name text plus count; money and friend points show
                // only the amount.
                get[i] = MessageManager.GetMessage(MessageID.LoginBonusCardItem, RewardTypeExtension.GetIconAndName(type, null, id), num);
                break;
            case RewardType.Money:
                    get[i] = MessageManager.GetMessage(MessageID.LoginBonusGold, num);
                break;
            case RewardType.FriendPoint:
                    get[i] = MessageManager.GetMessage(MessageID.LoginBonusFriendPoint, num);
                break;
            }
        }

        messageText.text = MessageManager.GetMessage(MessageID.LoginBonusGetMessage, get[0], get[1], get[2]);

        task.Enqueue(() =>
        {
            // アニメーション付きで日数を表示 & SE鳴らす
            getAnimation.EndFrame = (float)SsSpriteFrame.GetAnimEndFrame;
            // Replays the animation, then jumps to frame 35 so it plays from there to end frame
            // 140.
            GameUtility.Replay(getAnimation);
            getAnimation.AnimFrame = (float)SsSpriteFrame.GetAnimStartFrame;

			// Clearing earlier frame events leaves one sound and one skip checker per play.
			getAnimation.ClearFrameEvents();
			getAnimation.AddFrameEvent(
				(int)SsSpriteFrame.GetAnimSeStartFrame,
				() => {
					// The skip checker only starts at frame 48, so taps before then do not skip.
					StartCoroutine(skipChecker());
					SoundManager.Instance.PlaySE(SE.LoginBonus, false);
				}
			);

			// The day count appears only when the animation reports it has finished.
			getAnimation.AnimationFinished += _ => {
                dayCountFrame.gameObject.SetActive(true);
                dayCountText.text = loginBonus.loginCount.ToString();
            };

			// onFinish is called right after the animation starts, without waiting for it to end.
			onFinish();
        });

        task.Start();
    }

    /// <summary>
    /// スキップ処理
    /// </summary>
    /// <returns></returns>
    IEnumerator skipChecker()
    {
        // Polls once per frame for a primary mouse button press; the first press jumps to frame
        // 140 and ends the loop.
        while (true)
        {
            if ( Input.GetMouseButtonDown(0) )
            {
                // タップされたら最終フレームまでスキップする。
                getAnimation.AnimFrame = (float)SsSpriteFrame.GetAnimEndFrame;
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// アイコンデータのセット
    /// </summary>
    /// <param name="master">セットするデータ</param>
    void setIconData(LoginBonusDetailMaster master, TaskQueue task, int index)
    {
        task.Enqueue(() =>
        {
            // 完了まで帰ってこない予定
            ((RewardType) master.RewardType).GetIconAndName(t => {
                // Only days before the login count are marked obtained, so today is not. The index
                // parameter gives each queued step its own slot rather than the loop's later
                // value.
                iconList[index].Initialize(master.BonusDay, loginBonus.loginCount > master.BonusDay, t);
                // Next is called from the icon callback, so the next day's step waits until this
                // icon is set.
                task.Next();
            }, master.RewardId);
        });
    }
}
