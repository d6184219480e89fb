/*
 * Runs the song select sub-scene. Once the scene request succeeds, it restores the saved
 * difficulty, category and pickup, sets up the buttons and builds carousel nodes for charts
 * matching the difficulty and category. Changing difficulty or category fades the old nodes and
 * rebuilds the list while input is blocked. Deciding a chart checks its charisma cost, fades the
 * other nodes and loads guest select, restoring their alpha if that load aborts. OnDestroy saves
 * the selections for the next visit.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;
using Donuts.Network;
using Donuts.Common;

public class SongSelectManager : LiveStageSubSceneBase
{
	const string DifficultySaveKey = "SongSelectDifficulty";

	const string SongSaveKey = "SongSelectIndex";

	public const string CategorySaveKey = "SongSelectCategory";

	const float FadeTime = 0.5f;

	[SerializeField] MessageBar messageBar;
	[SerializeField] Button mypageButton;
	[SerializeField] DifficultyButton[] difficultyButtons;
	[SerializeField] Button categoryButton;
	[SerializeField] Sprite[] categorySprites;
	[SerializeField] Sprite[] categoryOnSprites;
	[SerializeField] Image listBg;
	[SerializeField] Carousel carousel;
	[SerializeField] ChartNode nodeBase;
	[SerializeField] SongSelectInfo info;
	[SerializeField] Image title;
	[SerializeField] Sprite titleSpriteNormal;
	[SerializeField] Sprite titleSpriteSpecial;

	readonly Vector2 TutorialArrowPosition = new Vector2(0, 170);

	ResLiveStageMain data;
	Difficulty currentDifficulty;
	ChartCategory currentCategory;

	readonly Color NormalBGColor = new Color32(128, 247, 254, 102);
	readonly Color SpecialBGColor = new Color32(253, 129, 250, 102);

	protected override BgmID bgm { get { return BgmID.None; } }

	void Start()
	{
		var request = makeSceneRequest<ResLiveStageMain>();
		request.OnSuccess += res =>
		{
			data = res;
			Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);
			showGauge();
			messageBar.UpdateText(data.message);
			showBackButton();

			if (TutorialManager.Instance.InTutorial)
				mypageButton.gameObject.SetActive(false);
			else
			{
				mypageButton.AddTapSE();
				mypageButton.onClick.AddListener(() => SceneManager.Instance.LoadScene(Scene.MyPage));
			}

			for (int i = 0; i < difficultyButtons.Length; ++i)
			{
				difficultyButtons[i].Initialize(data.chartList, (Difficulty)(i + 1), changeDifficulty);
			}

			// The clamp turns the default 0 or any out-of-range saved value into easy or hard.
			// Button i stands for difficulty i+1, hence the minus one below.
			currentDifficulty = (Difficulty)Mathf.Clamp(SaveManager.GetInt(DifficultySaveKey, 0), (int)Difficulty.easy, (int)Difficulty.hard);
			if (TutorialManager.Instance.InTutorial)
			{
				currentDifficulty = Difficulty.easy;
				// In the tutorial, only the first difficulty button stays visible.
				difficultyButtons[1].gameObject.SetActive(false);
				difficultyButtons[2].gameObject.SetActive(false);
			}
			difficultyButtons[(int)currentDifficulty - 1].SetSelected(true);
				
			currentCategory = (ChartCategory)SaveManager.GetInt(CategorySaveKey, (int)ChartCategory.Normal);
			// When every chart is normal, the category button is hidden and the saved category is
			// ignored.
			if (data.chartList.All(c => c.category == (int)ChartCategory.Normal))
			{
				currentCategory = ChartCategory.Normal;
				categoryButton.gameObject.SetActive(false);
			}
			categoryButton.AddTapSE();

			int pickupId = SaveManager.GetInt(SongSaveKey, 0);

			// The nodes' textures and carousel setup are queued on the scene's init task, with no
			// fade-in.
			createNodes(initTask, pickupId, false);

			startTask(() => 
			{
				SceneManager.Instance.ClearStack();
				if (TutorialManager.Instance.InTutorial)
				{
					TutorialManager.Instance.PlayADV(TutorialKind.LiveSongSelect,
						() => TutorialPointerManager.Instance.Show(TutorialArrowPosition));
				}
			});
		};
		StartCoroutine(request.Connect());
	}

	void changeDifficulty(Difficulty difficulty)
	{
		difficultyButtons.ForEach(b => b.SetSelected(false));
		currentDifficulty = difficulty;
		updateNodes();
	}

	public void ChangeCategory()
	{
		currentCategory = (currentCategory == ChartCategory.Normal) ? ChartCategory.Event : ChartCategory.Normal;
		updateNodes();
	}

	void createNodes(TaskQueue task, int pickupId, bool isFadeIn)
	{
		// Any category other than Normal lists every non-normal chart, so the other view covers
		// all remaining categories.
		bool isNormal = currentCategory == ChartCategory.Normal;
		categoryButton.image.sprite = categorySprites[isNormal ? 0 : 1];
		categoryButton.ChangeSpriteState(categoryOnSprites[isNormal ? 0 : 1], null, null);
		listBg.color = isNormal ? NormalBGColor : SpecialBGColor;
		title.sprite = isNormal ? titleSpriteNormal : titleSpriteSpecial;
		title.SetNativeSize();

		var nodes = data.chartList.Where(c => (c.difficulty == (int)currentDifficulty) && 
			(isNormal ? c.category == (int)ChartCategory.Normal : c.category != (int)ChartCategory.Normal)).
		Select(c => {
			var node = Instantiate(nodeBase);
			node.Initialize(info.UpdateInfo, decide);
			node.SetData(task, c);
			return node;
		}).ToArray();

		task.Enqueue(() =>
		{
			// This is queued after the nodes' texture loads. The pickup index is clamped, so a
			// saved index past the end picks the last node.
			carousel.Initialize(nodes, Mathf.Clamp(pickupId, 0, nodes.Length - 1),
						isInfiniteScroll: false, autoMoveDir: Carousel.MoveDir.None);
			if (isFadeIn)
				nodes.ForEach(n => n.Fader.FadeIn());
			task.Next();
		});
	}

	void updateNodes()
	{
		InputBlocker.Instance.Block();
		// The picked-up position is carried over, so the new list picks up the node at the same
		// index.
		int pickupId = carousel.Nodes.FirstIndexOf(n => ((ChartNode)n).IsPickuped);
		// With no nodes there is nothing to fade, so the list is rebuilt at once.
		if (carousel.Nodes.Length == 0)
		{
			var emptyTask = new TaskQueue();
			createNodes(emptyTask, pickupId, true);
			emptyTask.Enqueue(() => InputBlocker.Instance.Release());
			emptyTask.Start();
			return;
		}
		for (int i = 0; i < carousel.Nodes.Length; ++i)
		{
			var node = (ChartNode)carousel.Nodes[i];
			// Only the picked-up node's fade-out callback rebuilds the list, so the rebuild
			// happens once rather than once per node.
			node.Fader.FadeOut(() =>
			{
				if (node.IsPickuped)
				{
					var task = new TaskQueue();
					createNodes(task, pickupId, true);
					task.Enqueue(() => InputBlocker.Instance.Release());
					task.Start();
				}
			});
		}
	}

	void decide(Chart chart)
	{
		// A cost above the current charisma opens the recovery item window instead of moving on.
		if (chart.resourceNum > Player.Instance.GetCurrentCharisma())
		{
			SimplePopup.CreateRecoveryItemListWindow(GaugeManager.Type.Charisma);
			return;
		}

		InputBlocker.Instance.Block();

		for (int i = 0; i < carousel.Nodes.Length; ++i)
		{
			var node = (ChartNode)carousel.Nodes[i];
			if (!node.IsPickuped)
			{
				setFadeOut(node);
			}
		}

		// The sub-scene load waits FadeTime so the other nodes finish fading first.
		StartCoroutine(GameUtility.WaitSeconds( () =>
		{
			InputBlocker.Instance.Release();
			SceneManager.Instance.LoadSubScene(SubScene.GuestSelect);
		}, FadeTime));

		// If the load aborts, input is released and the faded nodes get their full alpha back.
		SceneManager.Instance.OnAbortLoad += () =>
		{
			InputBlocker.Instance.Release();

			carousel.Nodes.ForEach(n =>
			{
				var node = (ChartNode)n;
				if (!node.IsPickuped)
				{
					var rendererParts = node.GetComponentsInChildren<CanvasRenderer>(true);
					rendererParts.ForEach(r => r.SetAlpha(1));
				}
			});
		};

		Player.Instance.SetSession(SessionKey.LiveStageChart, chart);
	}

	void setFadeOut(ChartNode node)
	{
		// Fades every CanvasRenderer under the node, inactive ones included, from alpha 1 to 0
		// over FadeTime.
		var config = new CanvasRendererFadeConfig(1, 0, FadeTime, this);
		var rendererParts = node.GetComponentsInChildren<CanvasRenderer>(true);
		rendererParts.ForEach(r => r.FadeAlpha(config));
	}

	void OnDestroy()
	{
		SaveManager.SetInt(DifficultySaveKey, (int)currentDifficulty);
		SaveManager.SetInt(CategorySaveKey, (int)currentCategory);
		// The saved index is clamped by createNodes on the next visit.
		SaveManager.SetInt(SongSaveKey, carousel.Nodes.FirstIndexOf(n => ((ChartNode)n).IsPickuped));
	}
}
