/*
 * Runs the tutorial step where the player picks a card type. Initialize queues the sprite loads
 * and the window wiring. SetReccomendUserTypeId seeds currentType, and its subscription keeps the
 * main image in sync. The player can confirm the suggested type or open the selection list to pick
 * another. Confirming shows a popup, and Yes registers the type with the server, plays the next
 * story and opens the map.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using Donuts.Network;

public class SelectTypeManager : MonoBehaviour
{
	/// <summary>
	/// MainImage and CharacterImage are filled by Initialize. Background and TypeIcon must already
	/// be set in the inspector.
	/// </summary>
	[Serializable]
	public class TypeSpriteHolder
	{
		public Sprite MainImage;
		public Sprite CharacterImage;
		public Sprite Background;
		public Sprite TypeIcon;
	}

	[SerializeField]
	private Image titleFrame;
	[SerializeField]
	private Image title;
	[SerializeField]
	private TypeWindow typeWindow;
	[SerializeField]
	private SelectTypeWindow selectTypeWindow;

	[SerializeField]
	private Sprite reccomendTypeSprite;
	[SerializeField]
	private Sprite confirmTypeSprite;
	[SerializeField]
	private Sprite selectTypeSprite;
	/// <summary>
	/// Indexed by (int)CardType, so the array must be longer than the largest type value used.
	/// </summary>
	[SerializeField]
	private TypeSpriteHolder[] typeSprites;

	/// <summary>
	/// The default value is whatever CardType value 0 is until the recommended id arrives.
	/// </summary>
	private ReactiveProperty<CardType> currentType = new ReactiveProperty<CardType>();

	private void Start()
	{
		currentType.Subscribe(type => {
			// The UniRx property also pushes its current value when subscribed. This guard skips
			// any value outside CardType, such as an unexpected server id, rather than indexing
			// typeSprites with it.
			if (!Enum.IsDefined(typeof(CardType), type)) {
				return;
			}
			typeWindow.SetMainSprite(typeSprites[(int)type].MainImage);
		}).AddTo(this);

		// The object starts hidden, and Show is what reveals it.
		gameObject.SetActive(false);
	}

	public void Initialize(TaskQueue task)
	{
		addTypeSprite(task, CardType.Vocalist, SpriteID.TutorialCharaMain, SpriteID.TutorialCharaVocal);
		addTypeSprite(task, CardType.VarietyIdol, SpriteID.TutorialVardolMain, SpriteID.TutorialCharaVardol);
		addTypeSprite(task, CardType.Model, SpriteID.TutorialModelMail, SpriteID.TutorialCharaModel);
		addTypeSprite(task, CardType.Player, SpriteID.TutorialPlayerMain, SpriteID.TutorialCharaPlayer);
		addTypeSprite(task, CardType.Dancer, SpriteID.TutorialDancerMain, SpriteID.TutorialCharaDancer);

		// Enqueued after the ten sprite loads, so the selection window receives filled sprite
		// holders. task.Next lets the queue continue.
		task.Enqueue(() => {
			typeWindow.FindType = findOtherType;
			typeWindow.Decide = DecideType;
			selectTypeWindow.SelectType = selectType;
			selectTypeWindow.Initialize(typeSprites);
			task.Next();
		});
	}

	private void addTypeSprite(TaskQueue task, CardType type, SpriteID main, SpriteID chara)
	{
		// The lambdas write back into the holder for that type once the sprite has loaded.
		task.EnqueueLoadSprite(main, s => typeSprites[(int)type].MainImage = s);
		task.EnqueueLoadSprite(chara, s => typeSprites[(int)type].CharacterImage = s);
	}

	public void SetReccomendUserTypeId(long id)
	{
		// The server id is used directly as the enum value. For example, an id of 2 selects
		// (CardType)2.
		currentType.Value = (CardType)((int)id);
	}

	public void Show()
	{
		gameObject.SetActive(true);
		BackgroundManager.Instance.ActivateTriangles();
		title.sprite = reccomendTypeSprite;
		title.SetNativeSize();
		typeWindow.Show();
		selectTypeWindow.Hide();

		BackgroundManager.Instance.SetBackground(Background.WhiteOnly);
	}

	private void findOtherType()
	{
		typeWindow.Hide();
		selectTypeWindow.Show();
		title.sprite = selectTypeSprite;
		title.SetNativeSize();
	}

	private void selectType(CardType type)
	{
		SoundManager.Instance.PlaySE(SE.ButtonTap);
		currentType.Value = type;
		title.sprite = confirmTypeSprite;
		title.SetNativeSize();
		selectTypeWindow.Hide();
		typeWindow.Show();
	}

	public void DecideType()
	{
		// The type name is looked up from master data by the enum's integer value, which is used
		// as the primary key.
		string typeName = CardTypeMaster.GetByPK((int)currentType.Value).TypeName;
		BasePopUp<SimplePopup>.CreateInstance(popup => {
			popup.AddTitle();
			popup.AddTopInformation(MessageID.TutorialSelectTypeConfirm, typeName);
			popup.AddBottomInformation(MessageID.TutorialSetTypeWarning);
			popup.AddButton(CanvasButton.Type.Yes, () => registerType(currentType.Value),
			                CanvasButton.Type.No);
		});
	}

	private void registerType(CardType type)
	{
		// The type is sent as its integer value. The local status and the scene change only happen
		// on success.
		var req = ApiClient.Instance.MakeRequest<NetworkModel.ResTutorialPlayerType>(new StringParam<long>("userTypeId", (long)type));
		req.OnSuccess += (res) => {
			BackgroundManager.Instance.DeactivateTriangles();
			Player.Instance.UserStatus.UpdateUserTypeId((int)type);
			TutorialManager.Instance.PlayADV(() => {
				SceneManager.Instance.LoadSubScene(SubScene.Map, new MapLoadParameter(ScoutKind.Normal, -1));
				gameObject.SetActive(false);
			});
		};
		ResourceManager.Instance.StartCoroutine(req.Connect());
	}
}
