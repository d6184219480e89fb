/*
 * Shows which combos the current cards form. It loads each card's image, groups the card images by
 * combo id, keeps the combos whose matching card count fits their range, and makes one selectable
 * node per combo. Selecting a node shows only the images of that combo's cards. With no combo, a
 * warning sprite is loaded instead. With more than four combos, scrolling is enabled and the
 * scroll bar fades in once the child tween finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using P31RestKit;
using NetworkModel;
using System.Linq;
using Donuts;
using Donuts.Common;

public class UnitEditComboManager : MonoBehaviour {
	const float ScrollBarFadeTime = 0.4f;
	const int ScrollableBorder = 4;

	[SerializeField]
	Image nodeBase;

	[SerializeField]
	Image noCombo;

	[SerializeField]
	RawImage[]		cards;

	[SerializeField]
	ScrollRect	scrollRect;

	[SerializeField]
	Image		scrollBarBase;

	[SerializeField]
	Image		scrollBar;

	[SerializeField]
	Sprite		normalFrame;

	[SerializeField]
	Sprite		pickupFrame;

	List<Image> nodes = new List<Image>();
	List<ComboMaster>		combos = new List<ComboMaster>();

	/// <summary>
	/// Maps each combo id to the card images whose card lists that id. getCombos fills it and
	/// selectNode reads it.
	/// </summary>
	Dictionary<int, List<RawImage>>		dic = new Dictionary<int, List<RawImage>>();

public void SetData(TaskQueue task, List<NetworkModel.UserCard> userCards)
{
	GetComponent<RectTransform>().sizeDelta = transform.parent.GetComponent<RectTransform>().sizeDelta;

	// userCards is indexed in step with cards, so it needs at least as many entries. Null slots
	// leave their image untouched.
	for (int i = 0; i < cards.Length; ++i)
	{
		if (userCards[i] != null)
		{
			RawImage img = cards[i];
			task.EnqueueLoadTexture(userCards[i].Master.GetCardFileName(), tex =>
			{
				img.texture = tex;
			});
		}
	}

	combos = getCombos(userCards).ToList();

	if(!combos.Any())
	{
		task.EnqueueLoadSprite(SpriteID.NoComboWarning, s =>
		{
			noCombo.sprite = s;
			noCombo.gameObject.SetActive(true);
		});
	}
	else
	{
		scrollBarBase.gameObject.SetActive(true);
		scrollBar.canvasRenderer.SetAlpha(0f);
		scrollBar.gameObject.SetActive(false);

		task.Enqueue(() =>
		{
			for (int i = 0; i < combos.Count; ++i)
			{
				createNode(i);
			}

			if (nodes.Count > ScrollableBorder)
			{
				scrollRect.enabled = true;

				Tween tween = GetComponentInChildren<Tween>();
				tween.OnFinish += () => 
				{
					scrollBar.gameObject.SetActive(true);
					CanvasRendererFadeConfig config = new CanvasRendererFadeConfig(0f, 1f, ScrollBarFadeTime, this, null);
					scrollBar.canvasRenderer.FadeAlpha(config);
				};
			}

			selectNode(0);

			task.Next();
		});
	}
}

IEnumerable<ComboMaster> getCombos(List<UserCard> userCards)
{
	// combo毎に 保持カードリスト(RawImageの配列) を作る
	for (int i = 0; i < cards.Length; ++i)
	{
		if (userCards[i] == null)
		{
			continue;
		}

		userCards[i].Master.ComboIds.Split(',').ForEach(idStr =>
		{
			// int.Parse throws on any entry that is not an integer, and id 0 is skipped.
			int id = int.Parse(idStr);
			if (id != 0)
			{
				if (!dic.ContainsKey(id))
				{
					dic.Add(id, new List<RawImage>());
				}

				dic[id].Add(cards[i]);
			}
		});
	}

	// この単位編成でコンボ成立しているコンボ
	return ComboMaster.FindAll(m => dic.ContainsKey(m.ComboId) && dic[m.ComboId].Count >= m.CardNum_1 && !(dic[m.ComboId].Count > m.CardNum_2));
}

	void createNode(int index)
	{
		Image node = Instantiate(nodeBase);
		node.gameObject.SetActive(true);
		node.transform.SetParent(nodeBase.transform.parent);
		node.sprite = normalFrame;

		nodes.Add(node);

		Text[] texts = node.GetComponentsInChildren<Text>();
		texts[0].text = combos[index].ComboName;
		texts[1].text = combos[index].Description;

		// index is a parameter, so each listener keeps its own node's position.
		node.GetComponent<Button>().onClick.AddListener(() =>
		{
			selectNode(index);
			SoundManager.Instance.PlaySE(SE.ButtonTap);
		});
	}

	void selectNode(int index)
	{
		cards.ForEach(c =>
		{
			c.gameObject.SetActive(false);
		});

		dic[combos[index].ComboId].ForEach(c =>
		{
			c.gameObject.SetActive(true);
			c.GetComponentInChildren<uTools.uTweenAlpha>().Replay();
		});

		nodes.ForEach(n =>
		{
			n.sprite = normalFrame;
		});

		nodes[index].sprite = pickupFrame;
	}
}
