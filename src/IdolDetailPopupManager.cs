/*
 * Fills the idol detail view for one card and handles its tabs, lock toggle, potential list, type
 * change and selling. Setup runs through a single TaskQueue. Awake enqueues tab wiring, and
 * SetMaster enqueues the image load, the potential list build and the caller's callback before
 * starting the queue. Each task calls task.Next when it is done, so the steps run in order.
 * Awake's task reads master, which SetMaster assigns before starting the queue. LockChanged and
 * TypeChanged record user changes for the caller to read.
 */
using UnityEngine;
using NetworkModel;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
using Donuts.Common;
using Donuts.Network;

public class IdolDetailPopupManager : MonoBehaviour {
	private const int ListPositionX = 153;
	private const int ListPositionY = -26;
	/// <summary>
	/// Used by the sell confirmation to choose the max-gold warning.
	/// </summary>
	private const long MaxMoney = Player.MaxGold;
	[SerializeField]
	private TabManager tabManager;
	public TabManager Tabs { get { return tabManager; } }

	[SerializeField]
	private Sprite[] tabLabels;

	[SerializeField]
	private PotentialListManager potentialListManager;

	[SerializeField]
	private CardSection cardSection;

	[SerializeField]
	private IdolDetailMessage cardMessage;

	[SerializeField]
	private IdolDetailStatus status;

	[SerializeField]
	private Sprite[] raritySprites;

	[SerializeField]
	private IdolDetailLiveSkill liveSkill;

	[SerializeField]
	private CanvasButton sellButton;

	[SerializeField]
	private Button locked;

	[SerializeField]
	private Sprite lockedSpriteOn;

	[SerializeField]
	private Sprite lockedSpriteOff;

	public bool LockChanged { get; private set; }

	public bool TypeChanged { get; private set; }

	private UserCard userCard;

	private CardMaster master;

	/// <summary>
	/// One queue shared by tab setup, image load, potential list and the caller's callback.
	/// </summary>
	private TaskQueue task = new TaskQueue();

    private void Awake() {
		// The tab manager gets the queue first; the tab wiring task is enqueued after it.
		tabManager.SetUp(task);
		task.Enqueue(() => {
			tabManager[TabLocation.First].AddDelegate(() => {
				liveSkill.gameObject.SetActive(false);
				potentialListManager.HideList();
				cardMessage.gameObject.SetActive(true);
				status.gameObject.SetActive(true);
			});
			tabManager[TabLocation.First].SetLabel(tabLabels[0]);
			tabManager[TabLocation.Second].AddDelegate(() => {
				status.gameObject.SetActive(false);
				potentialListManager.HideList();
				cardMessage.gameObject.SetActive(true);
				liveSkill.gameObject.SetActive(true);
			});
			tabManager[TabLocation.Second].SetLabel(tabLabels[1]);
			// The third tab is wired only for cards whose master has a potential tab.
			if(master.HasPotentialTab()) {
				tabManager[TabLocation.Third].AddDelegate(() => {
					cardMessage.gameObject.SetActive(false);
					status.gameObject.SetActive(false);
					liveSkill.gameObject.SetActive(false);
					potentialListManager.ShowList();
				});
				tabManager[TabLocation.Third].SetLabel(tabLabels[2]);
			}

			// Advances the queue to the image task enqueued by SetMaster.
			task.Next();
		});
	}

	public void SetUserCard(UserCard userCard, Action callback, bool isNew = false) {
		this.userCard = userCard;
		SetMaster(userCard.Master, callback, isNew);
		// The lock icon reflects the current state before any tap.
		locked.image.sprite = userCard.Locked ? lockedSpriteOn : lockedSpriteOff;
		locked.gameObject.SetActive(true);
		locked.onClick.AddListener(() => {
			// Each tap flips userCard.Locked locally and sets LockChanged for the caller.
			LockChanged = true;
			userCard.Locked = !userCard.Locked;
			locked.image.sprite = userCard.Locked ? lockedSpriteOn : lockedSpriteOff;
			SoundManager.Instance.PlaySE(SE.ButtonTap);
			// A visible sell button is enabled only while the card is unlocked; in the tutorial it
			// is left disabled by ShowSellButton.
			if(sellButton.gameObject.activeSelf && !SingletonBase<TutorialManager>.Instance.InTutorial) {
				sellButton.IsEnabled = !userCard.Locked;
			}
		});
	}

	public void SetMaster(CardMaster cardMaster, Action callback, bool isNew = false) {
		master    = cardMaster;
		// The image load is queued, not run immediately, so it follows the tab wiring from Awake.
		task.Enqueue(() => {
			setImage();
			if(isNew) {
				cardSection.ShowNewMark();
			}
			task.Next();
		});
		// Texts and stats are set at once, outside the queue.
		setCommonPart();
        // Owned cards show their actual stats; a bare master shows default values.
        if(userCard != null) {
            status.SetStatus(userCard);
        } else {
            status.SetStatus(master);
        }
		if(master.HasPotentialTab()) {
			// With no userCard, every potential entry is built with ratio 0 and locked.
			setPotential(userCard == null ? null : userCard.Potential);
		}
		// The caller's callback runs last, after the potential list (if any) is built.
		task.Enqueue(callback);
		task.Start();
    }

	private void setCommonPart() {
        // The first message is used here; playTypeChange shows entry 5 after a type change.
        var message = master.CardMessageMasterList[0];
        cardMessage.Message.text = message.Message;
		// raritySprites is indexed directly by RarityId, so it needs an entry at every id used,
		// including 8 for platinum.
		status.Rarity.sprite     = raritySprites[master.RarityId];
        status.CardName.text     = master.CardName;
        status.Cp.text           = master.Cost.ToString();

        liveSkill.LiveMemberSkillName.text        = master.LiveSkillMemberMaster.SkillName;
        liveSkill.LiveMemberSkillDescription.text = master.LiveSkillMemberMaster.Description;
        liveSkill.LiveLeaderSkillName.text        = master.LiveSkillLeaderMaster.SkillName;
        liveSkill.LiveLeaderSkillDescription.text = master.LiveSkillLeaderMaster.Description;
	}

	private void setImage() {
		// setImage runs again after a type change, so old click handlers are removed to keep
		// exactly one.
		cardSection.Card.onClick.RemoveAllListeners();
		cardSection.Card.onClick.AddListener(() => {
			// The zoom animation starts while the large image is still being fetched.
			cardSection.Animate();
			cardSection.FetchLargeImage(master);
		});
		ResourceManager.Instance.LoadTexture(master.GetCardFileName(), t => cardSection.SetTexture(t), 1.0f);
	}

	private void setPotential(UserCardPotential potential) {
		var data = new List<PotentialListData>();
		// Every master in the same potential group gets an entry, the current card included.
		var masters = MasterBase<CardMaster>.FindAll(m => m.PotentialGroup == master.PotentialGroup);
		foreach(var otherMaster in masters) {
			PotentialListData listData = null;
			if(Equals(potential, null)) {
				listData = new PotentialListData(otherMaster, 0f, false);
			} else {
				// First throws if the potential has no entry for this type. For example, p 30 with
				// SkillPotential 60 gives ratio 0.5, and with TypePotential 40 the type stays
				// locked.
				var p = potential.potentialList.First(p2 => p2.cardTypeId == otherMaster.CardTypeId).potential;
				var ratio = (float)p / otherMaster.SkillPotential;
				var isUnlocked = p >= otherMaster.TypePotential;
				listData  = new PotentialListData(otherMaster, ratio, isUnlocked);
				// These variables are per iteration, so each entry's callback keeps its own type
				// and data.
				var cardTypeMaster = otherMaster.CardTypeMaster;
				listData.TypeChangeCallback += () => TypeChangeCallBack(cardTypeMaster, listData);
			}
			// Marks the entry whose master is the one currently shown.
			listData.IsCurrentType = Equals(master.CardId, otherMaster.CardId);
			data.Add(listData);
		}

		task.Enqueue(() => {
			potentialListManager.gameObject.SetActive(true);
			// The list is built and then hidden before the queue moves on; the third tab shows it
			// later.
			potentialListManager.MakeList(data, () => {
				potentialListManager.HideList();
				task.Next();
			}, ListPositionX, ListPositionY);
		});
	}

	private void TypeChangeCallBack(CardTypeMaster cardTypeMaster, PotentialListData data) {
		BasePopUp<SimplePopup>.CreateInstance(popup => {
			// The confirmation names the current type and the target type.
			popup.AddTopInformation(MessageID.IdolDetailTypeChange, master.CardTypeMaster.TypeName, cardTypeMaster.TypeName);
			popup.AddBottomInformation(MessageID.IdolDetailTypeChangeWarning, alignment:TextAnchor.MiddleLeft);
			// Choosing Yes plays the change animation, re-enables every list entry and marks the
			// chosen entry as current.
			popup.AddButton(CanvasButton.Type.Yes, () => {
				playTypeChange(cardTypeMaster);
				potentialListManager.EnableAll();
				data.IsCurrentType = true;
			}, CanvasButton.Type.No);
		}, alphaType:PopUpAlphaType.Light);
	}

	private void playTypeChange(CardTypeMaster cardTypeMaster) {
		ResourceManager.Instance.InstantiatePrefab<TypeChangeManager>("TypeChange", tc => {
			// The animation is placed at the list node for the target type.
			var tPos = potentialListManager.GetNodeByTypeId(cardTypeMaster.CardTypeId).transform.position;
			tc.Initialize(userCard, cardSection, tPos);
			tc.Play(cardTypeMaster.CardTypeId, () => {
				// After the animation, master is re-read from userCard.Master, and the message,
				// image, stats and list are refreshed from it.
				TypeChanged = true;
				master = userCard.Master;
				var message = master.CardMessageMasterList[5];
				cardMessage.Message.text = message.Message;
				setImage();
				status.SetStatus(userCard);
				potentialListManager.UpdateList();
			});
		});
	}

	public void SetSellButton(IdolDetailPopup idolDetailPopup) {
		sellButton.SetType(CanvasButton.Type.Sell);
		sellButton.ButtonTapped += () => {
			BasePopUp<SimplePopup>.CreateInstance(popup => {
				popup.AddTitle();
                var price = userCard.GetPrice();
                // The max-gold warning is chosen when price plus current money reaches MaxMoney;
                // equality counts too.
                if(price + SingletonBase<Player>.Instance.UserStatus.money >= MaxMoney) {
                    popup.AddTopInformation(MessageID.IdolDetailSellConfirmMaxGold);
                } else {
				    popup.AddTopInformation(MessageID.IdolDetailSellConfirm);
                }
				// Current money is passed as an int.
				popup.AddSingleSellConfirmArea(price, (int)SingletonBase<Player>.Instance.UserStatus.money);
				popup.AddButton(CanvasButton.Type.Yes, () => {
					// Hiding the detail popup is hooked only on Yes, so it closes together with
					// the confirmation after a sale.
					popup.OnClose += idolDetailPopup.Hide;
					SingletonMonoBehaviour<CommonConnection>.Instance.SellCards(null, userCard.userCardId);
				}, CanvasButton.Type.No);
			}, alphaType:PopUpAlphaType.Light);
		};
	}

	public void ShowSellButton() {
		sellButton.gameObject.SetActive(true);
		// The sell button stays disabled throughout the tutorial.
		sellButton.IsEnabled = !SingletonBase<TutorialManager>.Instance.InTutorial;
	}
}
