using UnityEngine;

using System.Linq;
using Donuts;
using Donuts.Common;
using Donuts.Network;
using NetworkModel;

/// <summary>
/// Shared base for the roster and dormitory screens: a status bar, a check-all/move/switch button
/// row, and a selectable card list.
/// </summary>
public abstract class IdolListSubSceneBase : SubSceneBase
{
	[SerializeField]
	private GameObject canvas;
	[SerializeField]
	private ButtonGroupManager buttonGroupManager;
	
	protected CardListPage cardList;
	
	private CommandButton checkAll, move;
	private StatusBar statusBar;
	
	protected UserStatus userStatus;
	private string target;
	
	protected void initialize(UserCard[] cards, CommandButton.Type moveButtonType, System.Action moveAction)
	{
		userStatus  = SingletonBase<Player>.Instance.UserStatus;
		// The target is the other list: the roster's is Dormitory, any other title's AffiliatedIdols. The
		// target string is parsed as CommandButton.Type, SubScene and PopupBelongingIdolOver.Type, so
		// those enum names must match.
		var tType   = title != Title.AffiliatedIdols ? Title.AffiliatedIdols : Title.Dormitory;
		target      = tType.ToString();
		
		StatusBar.CreateInstance(initTask, s =>
		{
			statusBar = s;			
			statusBar.transform.SetParent(canvas.transform, false);
			statusBar.AddItem(StatusItem.Type.Members, userStatus.cardNum, userStatus.maxCardNum);
			statusBar.AddItem(StatusItem.Type.Dormitory, userStatus.dormitoryNum, userStatus.maxDormitoryNum);
		});

		//下段ボタン生成
		buttonGroupManager.AddButtonGroup(initTask,
			button =>
			{
				checkAll = button;
				button.ChangeType(Title.AffiliatedIdols, CommandButton.Type.CheckAll);
				button.ChangeColor(CommandButton.Color.Blue);
				button.ButtonTapped += () =>
				{
					if(cardList.ListManager.IsSelected())
					{
						cardList.ListManager.RemoveCheckAll();
					}
					else 
					{
						cardList.ListManager.CheckAll();
					}
				};
			},
			button =>
			{
				move = button;
				button.ChangeType(tType, moveButtonType);
				button.ButtonTapped += moveAction;
				// The move button starts disabled and is enabled by selection changes.
				button.Disable();
			},
			button =>
			{
				button.ChangeType(tType, target.ToEnum<CommandButton.Type>());
				button.LoadOnTap(target.ToEnum<SubScene>());
			}
		);
		
		//リストを作る
		CardListPage.CreateInstance(
			initTask,
			cards,
			c =>
			{
				cardList = c;
				cardList.transform.SetParent(canvas.transform, false);
				cardList.ListManager.OnSelectChange += isSelected =>
				{
					move.IsEnabled = isSelected;
					checkAll.ChangeType(
						title,
						isSelected ? CommandButton.Type.UncheckAll : CommandButton.Type.CheckAll
					);
				};
				cardList.ListManager.OnReloaded += () =>
				{
					checkAll.IsEnabled = c.ListManager.GetAllData().Any();
				};
			},
			null
		);
		
		// Queued after the list and buttons are created, so both exist when this runs.
		initTask.Enqueue(() =>
		{
			toggleCheckAllButton();
			initTask.Next();
		});
		
		startTask(() => SingletonMonoBehaviour<SceneManager>.Instance.ClearStack());
	}
	private void toggleCheckAllButton()
	{
		checkAll.IsEnabled = cardList.ListManager.SelectableDataCount > 0;
	}
	
	/// <summary>
	/// Checks the selection against capacity, confirms with the user, then sends the move request.
	/// </summary>
	public class DormitoryMover<T> where T : ResDormitoryBase
	{
		private IdolListSubSceneBase self;
		
		public DormitoryMover(IdolListSubSceneBase self)
		{
			this.self = self;
		}
	
		public long targetNum { get; set;}
		public long targetMaxNum { get; set; }

		public MessageID ConfirmMessage { get; set; }
		public MessageID WarningMessage { get; set; }
		public MessageID ErrorMessage { get; set; }
		
		public System.Action<T> OnSuccess { get; set; }

		public long[] TargetIDs { get; private set; }
		
		public void OnTap()
		{
			// The selection is captured at tap time; success handlers use these IDs.
			TargetIDs = self.cardList.ListManager.GetSelectedData().Select(c => c.Card.userCardId).ToArray();

			// An empty selection does nothing.
			if(TargetIDs.Length > 0)
			{
				// For example, 3 selected with 48 held and a maximum of 50 gives 51, which is over
				// the limit and shows the error popup.
				long num = TargetIDs.Length + targetNum;
				
				if(num <= targetMaxNum)
				{
					BasePopUp<SimplePopup>.CreateInstance(popup =>
					{
						popup.AddTitle();
						popup.AddTopInformation(ConfirmMessage);
						
						if(WarningMessage != MessageID.None)
						{
							popup.AddBottomInformation(WarningMessage, TextAnchor.UpperLeft);
						}
						
						popup.AddButton(CanvasButton.Type.Yes, connection, CanvasButton.Type.No);
					});
				}
				else
				{
					BasePopUp<SimplePopup>.CreateInstance(popup =>
					{
						popup.AddTopInformation(
							MessageManager.GetMessage(ErrorMessage).ToRed(RedType.ExceptLast),
							HelpID.None);
			
						popup.AddBelongingIdolOverArea(self.target.ToEnum<PopupBelongingIdolOver.Type>(), TargetIDs.Length);
						
						popup.AddButton(CanvasButton.Type.OK);
					});
				}
			}
		}
		void connection()
		{
			var request = SingletonBase<ApiClient>.Instance.MakeRequest<T>(
				new ListParam<long>("userCardId", TargetIDs));
		
			// Handlers run in order: the status copy and bar update, then the screen's own
			// OnSuccess, then the check-all refresh so it sees the updated list.
			request.OnSuccess += (T res) =>
			{
				//処理後には押せないようにしておく
				self.move.Disable();
				
				//ユーザー情報をコピー
				Copier.CopyProperty(res.userStatus, self.userStatus);
				
				//StatusBarデータを更新
				self.statusBar.ChangeValue(StatusItem.Type.Members, self.userStatus.cardNum);
				self.statusBar.ChangeValue(StatusItem.Type.Dormitory, self.userStatus.dormitoryNum);
			};

			request.OnSuccess += OnSuccess;
			
			request.OnSuccess += (T _) => self.toggleCheckAllButton();

			self.StartCoroutine(request.Connect());
		}
	}
}
