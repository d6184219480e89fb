/*
 * Entry point of the top screen. Start requests ResTeamBattleMain and, on success, stores it and
 * picks the first panel: the one passed back when returning from the shop, or Status otherwise.
 * initialize then sets up the gauge, menu and bonus managers on initTask and wires the buttons.
 * After the queue is done, startTask shows the chosen panel.
 */
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// パフォーマッチTOP画面
/// </summary>
public class PerforMatchTopManager : PerforMatchSubSceneBase
{
	private const string EpShortageWarning = "パフォーマッチエナジーが足りません。";

	[SerializeField] private Button nextButton;
	[SerializeField] private PerforMatchTopMenu menuManager;
	[SerializeField] private Button itemButton;
	[SerializeField] private Button unitButton;
	[SerializeField] private Button menuButton;
	[SerializeField] private PerforMatchEpGauge gaugeManager;
	[SerializeField] private PerforMatchTopBonus bonusManager;

	private PerforMatchTopMenu.PanelType firstViewPanel;

	private void Start()
	{
		// The as-cast gives null when the scene was loaded with any other parameter type, and
		// Status is used in that case.
		var param = SceneManager.Instance.LoadParameter as PerforMatchShopBackLoadParameters;

		var request = makeSceneRequest<ResTeamBattleMain>();
		request.OnSuccess += res =>
		{
			commonData = res;

			if (param != null)
			{
				firstViewPanel = param.panelType;
			}
			else
			{
				firstViewPanel = PerforMatchTopMenu.PanelType.Status;
			}

			initialize();
		};

		StartCoroutine(request.Connect());
	}

	private void initialize()
	{
		setupBackButton(true);
		setupHomeButton();
		setupUnitTypeIcon();

		// The gauge is initialised before the next button is wired, because that handler reads
		// UserEpGaugeNum.
		gaugeManager.Initialize(initTask, commonData.teamBattleUserStatus.eventCp, commonData.eventCpRecoverySecond);
		menuManager.Initialize(initTask, commonData);

		menuButton.onClick.AddListener(() =>
		{
			menuManager.Show();
		});

		menuButton.AddTapSE();

		itemButton.onClick.AddListener(() =>
		{
			// Sets the back parameter to Status so that coming back from the shop opens the status
			// panel. The shop itself opens on its third tab.
			var param = new PerforMatchShopBackLoadParameters(PerforMatchTopMenu.PanelType.Status);
			SceneManager.Instance.ChangeBackParameter(param);

			var shopParams = new ShopLoadParameter(TabLocation.Third);
			SceneManager.Instance.LoadSubScene(SubScene.Shop, shopParams);
		});
		
		itemButton.AddTapSE();

		unitButton.onClick.AddListener(() =>
		{
			var param = new PerforMatchUnitLoadParameters(false);
			SceneManager.Instance.LoadSubScene(SubScene.PerforMatchUnit, param);
		});

		unitButton.AddTapSE();

		nextButton.onClick.AddListener(() =>
		{
			// With zero or fewer points, only a warning popup is shown and the scene does not
			// change.
			if (gaugeManager.UserEpGaugeNum <= 0)
			{
				SimplePopup.OkMessageWindow(EpShortageWarning);
				return;
			}

			SceneManager.Instance.LoadSubScene(SubScene.PerforMatchAttackSelect);
		});

		nextButton.AddTapSE();

		bonusManager.Initialize(initTask, commonData);

		// Queued after whatever the Initialize calls above added to initTask, so panels are hidden
		// only once those steps have called Next.
		initTask.Enqueue(() =>
		{
			menuManager.HideAllPanels();
			initTask.Next();
		});

		startTask(() =>
		{
			// The panel type is cast to an index, so the enum order must match the order of
			// PerforMatchTopBases.
			menuManager.PerforMatchTopBases[(int)firstViewPanel].Show();
		});
	}
}
