/*
 * Pre-live panel for one side, chosen by the serialized type. Initialize fills the name, level,
 * rank, voltage and star panels, using session and player data for Me and the rival status for
 * Enemy. It then queues the leader's name logo and standing illustration on the given task queue.
 * ShowAnimation starts every tween and blocks input until the last one finishes; then, for Me, it
 * starts the star fade and runs the callback.
 */
using System;
using System.Linq;
using Donuts;
using Donuts.Common;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

public class PvpPrePanel : MonoBehaviour
{
	private enum Type
	{
		Me,
		Enemy
	}

	
	[SerializeField] private Type type;
	
	[SerializeField] private Text userName;
	[SerializeField] private RawImage charaNameLogo;
	[SerializeField] private RawImage chara;
	[SerializeField] private ImageString level;
	[SerializeField] private ImageString rank;
	[SerializeField] private Image noRank; // ﾕｰｻﾞｰﾗﾝｸ表示を見せない時に表示するimage
	[SerializeField] private PvpVoltagePanel voltagePanel;
	[SerializeField] private PvpPreLiveHololliumPanel hololliumPanel;

	[SerializeField] private FrameTween[] showAnimations;

	[SerializeField] private Image[] rareBossImages;
	[SerializeField] private Sprite[] rareBossSprites;
	[SerializeField] private Sprite rareBossHololliumSprite;

	
	
	public PvpPreLiveHololliumPanel HololliumPanel => hololliumPanel;

	public void Initialize(TaskQueue task, ResPvpUserEventStatusBase data, long starCount = -1)
	{
		long leaderId = 0;
		CardMaster leaderCard = null;

		level.Initialize(ImageString.Type.MyPageLevel);
		rank.Initialize(ImageString.Type.PvpRank);
		
		if (type == Type.Enemy)
		{
			// initializeEnemy runs before hololliumPanel.Initialize, so a rare boss sprite swap is
			// in place before the stars are set up.
			leaderId = initializeEnemy(data);
			hololliumPanel.Initialize(data);
		}
		else
		{
			// 自分のホロリウムと、ボルテージを含むホロリウムパネルの初期化
			var status = data as UserPvPEventStatus;
			hololliumPanel.Initialize(data, starCount);
			
			// 自身のリーダーのID
			leaderId = Player.Instance.GetSession<UserUnit>(SessionKey.LiveStageUnit).GetLeader().UserCard.cardId;

			userName.text = Player.Instance.UserStatus.userName;

			voltagePanel.Initialize(data);
			
			level.SetText(Player.Instance.UserStatus.level);
			rank.SetText(status.userEventRanking);
		}
		
		leaderCard = CardMaster.GetByPK(leaderId);

		// The character id is padded to two digits: 5 gives pvp_live_3_bg_name_05.png.
		task.EnqueueLoadTexture("pvp_live_3_bg_name_" + leaderCard.CharacterId.ToString("00") + ".png", tex => charaNameLogo.texture = tex);
		task.EnqueueLoadTexture(leaderCard.GetStandUpIllustFileName(), tex => chara.texture = tex);
	}

	private long initializeEnemy(ResPvpEventStatus data)
	{
		var status = data as RivalPvpEventStatus;
		
		// 対戦相手がユーザーなら通常処理を挟む
		if (status.rivalType == (long)RivalType.User)
		{
			// Only a User rival shows a rank; other rival types hide it and show noRank instead.
			rank.SetText(status.eventRanking);
		}
		// それ以外の場合（運営トレストやレアボスの場合）
		else
		{
			rank.gameObject.SetActive(false);
			noRank.enabled = true;

			// レアボスなら名前、画像を変更する
			if (status.rivalType == (long)RivalType.RareBoss)
			{
				// Images and sprites pair by index, so rareBossSprites needs at least as many
				// entries as rareBossImages.
				for (var i = 0; i < rareBossImages.Length; i++)
				{
					rareBossImages[i].sprite = rareBossSprites[i];
				}

				hololliumPanel.ChangeHololliumOnSprite(rareBossHololliumSprite);
			}
		}

		// 相手のリーダーのID
		var leaderId = status.unitLeaderCardId;

		voltagePanel.Initialize(status, true);
		
		userName.text = status.UserName;
		
		level.SetText(status.Level);

		return leaderId;
	}

	public void ShowAnimation(Action callback = null)
	{
		InputBlocker.Instance.Block();

		// Only the last tween's finish is listened to; the earlier ones are started but not
		// awaited.
		showAnimations.Last().OnShowFinish.AddListener(() =>
                {
                    InputBlocker.Instance.Release();
                    
                    // 自分のパネルなら星を光らせる処理を挟む
                    if (type == Type.Me)
	                hololliumPanel.StartStarFade();
                    
                    // パネルの演出が全て終わったらコールバック処理
                    if (callback != null)
                        callback();
                });

		showAnimations.ForEach(t => t.StartTween());
	}
}
