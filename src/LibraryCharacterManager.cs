using UnityEngine;

using System.Linq;
using Donuts;
using Donuts.Assets;
using Donuts.Network;
using Donuts.Common;
using NetworkModel;

public class LibraryCharacterManager : SubSceneBase
{	
	[SerializeField]
	private UnityEngine.UI.Text
		characterName, nickName, age, height, weight, threeSize, cup, bloodType,
		birthday, favorite, specialAbility, affiliation;
	
	[SerializeField]
	private Carousel carousel;
	
	[SerializeField]
	private LibraryCardNode nodeBase;
	
	[SerializeField]
	private UnityEngine.UI.Image scrollBar;
	
	protected override Title title
	{
		get { return Title.LibraryCharacter; }
	}
	
	void Start()
	{
		// This scene needs a LibraryCharacterLoadParameter; anything else leaves param null.
		var param      = (SingletonMonoBehaviour<SceneManager>.Instance.LoadParameter as LibraryCharacterLoadParameter);
		var master     = param.Master;
		
		characterName.text = master.CharacterName;
		nickName.text      = master.Nickname;
		age.text           = MessageManager.GetMessage(MessageID.LibraryAge, master.Age);
		height.text        = MessageManager.GetMessage(MessageID.LibraryHeight, master.Height);
		weight.text        = MessageManager.GetMessage(MessageID.LibraryWeight, master.Weight);
		threeSize.text     = MessageManager.GetMessage(MessageID.LibraryThreeSize, master.Bust, master.Waist, master.Hips);
		cup.text           = master.Cup;
		// BloodType is 1-based from BloodTypeA, so 1 gives BloodTypeA; the enum order must follow.
		bloodType.text     = MessageManager.GetMessage((MessageID)((int)MessageID.LibraryBloodTypeA + master.BloodType - 1));
		
		// Constellation is 1-based from Aries, so 1 gives Aries.
		var constellationMessage  = MessageManager.GetMessage((MessageID)((int)MessageID.LibraryConstellationAries + master.Constellation - 1));
		birthday.text      = MessageManager.GetMessage(MessageID.LibraryBirthday, master.BirthMonth, master.Birthday, constellationMessage);

		favorite.text      = master.Favorite;
		specialAbility.text= master.SpecialAbility;
		affiliation.text   = master.Affiliation;
		
		
		var request = makeSceneRequest<ResLibraryCharacter>(new StringParam<long>("characterId", master.CharacterId));
		
		request.OnSuccess += (ResLibraryCharacter res) =>
		{
			// ToArray runs SetData now, so the texture loads are queued before the carousel step.
			var nodes = res.libraryCardList.Select(c => 
				{ 
					var node = Instantiate(nodeBase);
					node.SetData(initTask, c);
					return node;
				}).ToArray();
				
			initTask.Enqueue(() =>
				{
					carousel.Initialize(nodes);
					initTask.Next();
				});
			
			initTask.EnqueueLoadSprite(SpriteID.ScrollbarCursor, s =>
			{
				scrollBar.sprite = s;
			});

			// The task starts only once the card list has arrived.
			startTask();
		};
		
		StartCoroutine(request.Connect());
	}
}
