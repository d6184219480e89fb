/*
 * Overlay menu for the event's top screen that sits over a set of content panels. Initialize wires
 * the close, unit, rule and panel buttons, then initializes each panel and the menu animation; it
 * must run before Show or Hide. Picking a panel button plays the hide animation first and switches
 * panels in its callback, and the menu object is deactivated once hiding ends.
 */
using Donuts;
using Donuts.Network;
using UnityEngine;
using UnityEngine.UI;

using DonutsCore = Donuts.Common.SingletonMonoBehaviour<SceneManager>;

public class PerforMatchTopMenu : MonoBehaviour
{
    /// <summary>
    /// Values map by number to indices of panels, so panels must be ordered Status, Item, Log,
    /// Rank, Rule.
    /// </summary>
    public enum PanelType
    {
        Status,
        Item,
        Log,
        Rank,
        Rule,
    }

    [SerializeField]
    private Image cover;
    [SerializeField]
    private Button coverButton;
    [SerializeField]
    private Button close;
    [SerializeField]
    private Button unit;
    [SerializeField]
    private Button[] panelButtons;
    [SerializeField]
    private PerforMatchTopBase[] panels;
    [SerializeField]
    private Button rule;
    [SerializeField]
    private EventRulePopup rulePopup;
    [SerializeField]
    private PerforMatchTopMenuAnimation menuAnimation;

    public PerforMatchTopBase[] PerforMatchTopBases => panels;

    public void Initialize(TaskQueue task, NetworkModel.ResTeamBattleMain res)
    {
        coverButton.onClick.AddListener(() => Hide());
        coverButton.AddCancelSE();

        close.onClick.AddListener(() => Hide());
        close.AddCancelSE();

        unit.onClick.AddListener(() =>
        {
            var nextParam = new PerforMatchUnitLoadParameters(isFirst: false);
            DonutsCore.Instance.LoadSubScene(SubScene.PerforMatchUnit, nextParam);
        });
        unit.AddTapSE();

        rulePopup.NumberOfPages = res.numRule;
        rule.onClick.AddListener(() => rulePopup.Show());
        rule.AddTapSE();

        panelButtons.ForEach(b => b.AddTapSE());
        for (var i = 0; i < panelButtons.Length; i++)
        {
            // Copies the loop counter so each listener keeps its own index rather than the final
            // value of i; button i opens panels[i], so panelButtons and panels share one order.
            var index = i;
            panelButtons[i].onClick.AddListener(() => Hide(() => switchToTargetPanel(index)));
        }

        panels.ForEach(c => c.Initialize(task, res));
        menuAnimation.Initialize();
    }

    public void SwitchToTargetPanel(PanelType panelType) => switchToTargetPanel((int) panelType);

    private void switchToTargetPanel(int i)
    {
        foreach (var panel in panels)
        {
            // Finds the first shown panel other than the target, matching by GameObject name; if
            // the target is the one shown, or no panel is shown, nothing changes.
            if (!panel.isShow || panels[i].gameObject.name == panel.gameObject.name) continue;
            // The target is shown immediately, but only after the current panel finishes hiding.
            panel.Hide(() => panels[i].Show(isImmidiately: true), false);
            break;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        menuAnimation.PlayShowAnimation();
    }

    public void Hide(System.Action callback = null) =>
        menuAnimation.PlayHideAnimation(() =>
        {
            // The callback runs before the menu object is deactivated.
            callback?.Invoke();
            gameObject.SetActive(false);
        });

    public void HideAllPanels()
    {
        // Skips the menu animation entirely, unlike Hide.
        panels.ForEach(p => p.Hide(isImmidiately: true));
        gameObject.SetActive(false);
    }
}
