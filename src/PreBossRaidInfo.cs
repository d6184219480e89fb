/*
 * Fills the raid part of the pre-boss screen: boss characters, the escape timer, the boss message,
 * chain info, the held count of one item and the command buttons. SetData must run first, because
 * it stores the manager, task queue and battle info that createButtons and onTapUseItem read.
 * Textures and sprites are queued on the shared task, while the timer runs as a coroutine on this
 * component.
 */
using System.Linq;
using Donuts;
using Donuts.UI;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

public class PreBossRaidInfo : MonoBehaviour
{
	/// <summary>
	/// The item checked by the item-use button and consumed in OnStartBattle; it also forms the
	/// icon file name, zero-padded to four digits.
	/// </summary>
	public const int ItemID = 29;
	private const float MessageBarStandardSize = 529;
    private const float MessageBarWidSize = 616;

    [SerializeField]
	private Image timeFrame;

	[SerializeField]
	private Text timeText;

	[SerializeField]
	private RawImage messageFrame;

	[SerializeField]
	private Text messageText;

    [SerializeField]
    private Image messageBarFrame;

    [SerializeField]
    private MessageBar messageBar;

    [SerializeField]
    private PreBossChain chain;

	[SerializeField]
	private PreBossRaidChara chara;

	[SerializeField]
	private Button itemButton;

	[SerializeField]
	private Text itemCount;

	[SerializeField]
	private RawImage itemIcon;

	[SerializeField]
	private ButtonGroupManager buttonGroupManager;

	[SerializeField]
	private Sprite useMikeSprite;

	[SerializeField]
	private Sprite freeAttackSprite;

	private PreBossManager manager;
	private TaskQueue task;
	private RaidBossBattleForRaidBattlePreparation info;
	private long itemNum;

	public void SetData(PreBossManager manager, TaskQueue task, RaidBossBattleForRaidBattlePreparation info)
	{
		this.manager = manager;
		this.task = task;
		this.info = info;
		gameObject.SetActive(true);
		chara.Initialize(task, info.raidBoss);
		task.EnqueueLoadSprite(SpriteID.PreBossBattleRaidEscapeTime, (s) => {
			timeFrame.sprite = s;
		});
		// Remaining seconds are shown as a time of day counted from DateTime(0); for example, 3725
		// becomes 01:02:05.
		StartCoroutine(GameUtility.UpdateTimer(info.escapeTime, (time) => {
			timeText.text = new System.DateTime(0).AddSeconds(time).ToString("HH:mm:ss");
		}));
		task.EnqueueLoadTexture("raid_battle_balloon.png", (tex) => {
			messageFrame.texture = tex;
		});
		messageText.text = info.raidBoss.bossMessage;
		task.EnqueueLoadSprite(SpriteID.PreBossBattleRaidMessageBar, (s) => {
			messageBarFrame.sprite = s;
		});
        messageBar.SetWidth(MessageBarStandardSize, MessageBarWidSize);
        messageBar.UpdateText(info.freeAttack ? MessageID.RaidMessageFree : MessageID.RaidMessageNormal);
        // Chain info is set only while the chain time limit is positive.
        if (info.chainLimitTime > 0) chain.SetData(task, info);

		var item = Player.Instance.UserItemList.FirstOrDefault(i => i.itemId == ItemID);
		// A missing item record counts as zero held.
		itemNum = item != null ? item.itemNum : 0;
		itemCount.text = itemNum.ToString();
		task.EnqueueLoadTexture("item_" + ItemID.ToString("D4") + ".jpg", (tex) => {
			itemIcon.texture = tex;
		});
		// Tapping the item icon opens the shop sub-scene.
		itemButton.onClick.AddListener(() => {
                SceneManager.Instance.LoadSubScene(SubScene.Shop);
            });
		itemButton.AddTapSE();

		createButtons();
	}

	/// <summary>
	/// Builds two to four buttons in this order: unit edit; the item-use button, except in free
	/// attack; battle; and a help request when this player discovered the boss and it is no longer
	/// at full HP.
	/// </summary>
	private void createButtons()
	{
		var buttonBuilders = new System.Collections.Generic.List<System.Action<CommandButton>>();
		buttonBuilders.Add((button) => {
			button.SetUnitEdit();
		});

        if (!info.freeAttack)
        {
            buttonBuilders.Add((button) => {
                button.ChangeColor(CommandButton.Color.Red);
                button.ChangeType(Title.RaidDetail, useMikeSprite);
                button.ButtonTapped += onTapUseItem;
            });
        }

        buttonBuilders.Add((button) => {
			if (info.freeAttack)
			{
				button.ChangeType(Title.RaidDetail, freeAttackSprite);
			}
			else
			{
				button.ChangeType(Title.RaidDetail, CommandButton.Type.Battle);
			}
			button.ButtonTapped += () => {
                // The charisma cost check is skipped in free attack.
                if (!info.freeAttack && Player.Instance.GetMainUnit().GetTotalCost() > Player.Instance.GetCurrentCharisma())
                {
                    GaugeManager.Type type = GaugeManager.Type.Charisma;
                    SimplePopup.CreateRecoveryItemListWindow(type);
                    return;
                }
                manager.OnTapBattle<ResRaidBattleResult>();
			};
		});

		if (info.discovererFlg && info.raidBoss.hp != info.raidBoss.maxHp)
		{
			buttonBuilders.Add((button) => {
				button.SetHelpRequest(info.raidBattleId);
			});
		}

        // Four buttons occur only without free attack and with the help request; the group is
        // shifted right in that case.
        if (buttonBuilders.Count == 4)
        {
            buttonGroupManager.MoveRight();
        }
        buttonGroupManager.AddButtonGroup(task, buttonBuilders.ToArray());
	}

	private void onTapUseItem()
	{
		MessageID messageId = MessageID.RaidUseItemConfirm;
		System.Action okCallback = null;
		// With the item held, OK marks Param.UseItem and starts the battle. With none held, OK
		// opens the shop. Cancel does nothing either way.
		if (itemNum > 0)
		{
			okCallback = () =>
			{
				manager.Param.UseItem = true;
				manager.OnTapBattle<ResRaidBattleResult>();
			};
		}
		else
		{
			messageId = MessageID.RaidNoItem;
			okCallback = () =>
			{
				SceneManager.Instance.LoadSubScene(SubScene.Shop);
			};
		}
		BasePopUp<SimplePopup>.CreateInstance((popup) => {
			popup.AddTopInformation(messageId,
				ItemMaster.GetByPK((long)ItemID).ItemName);
			popup.AddButton(
				CanvasButton.Type.OK, okCallback,
				CanvasButton.Type.Cancel, null);
		}, PopUpAlphaType.Light);
	}
}
