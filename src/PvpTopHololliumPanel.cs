/*
 * Extends the base charger panel with a shop button and a countdown for event star recovery. The
 * remaining natural recovery time is derived from the server's recovery timestamp, the per-star
 * interval and the current star count. Each countdown tick recomputes the displayed star count
 * from that time. Using a charge item refreshes the timer from the response and shows a
 * confirmation message.
 */
using Donuts;
using UIParts;
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;

public class PvpTopHololliumPanel : PvpChargerBase
{
    [SerializeField]
    protected Button shopButton;
    [SerializeField]
    private EventGaugeRecoveryTimer timer;
    private long recoverySeconds;
    public override void Initialize(ResPvpUserEventStatusBase status, long recoverySeconds = 0, long customStarCount = 0)
    {
        var ev = status as UserPvPEventStatus;
        this.recoverySeconds = recoverySeconds;
        shopButton.AddTapSE();
        shopButton.onClick.AddListener(() => LoadShopScene());

        base.Initialize(status, recoverySeconds, -1);

        // status must be a UserPvPEventStatus, because the cast result is dereferenced here.
        var recoveryTime = GetNaturalRecoveryTime(ev.eventStarRecoveryTime);

        timer.OnCountdown += onTimerCountdown;
        timer.Initialize(recoveryTime, recoverySeconds);

        // The item ids are sent to charge and shown in the confirm popup; the full button uses
        // ItemFullId, the mini button ItemMiniId.
        fullButton.onClick.AddListener(() => charge(ItemFullId, master => CreateConfirmPopup(master.ItemName, ItemFullId)));
        miniButton.onClick.AddListener(() => charge(ItemMiniId, master => CreateConfirmPopup(master.ItemName, ItemMiniId)));
        onUseItem += res =>
        {
            var time = res.userPvpEventStarRecoveryStatus.eventStarRecoveryTime;
            var recovery = GetNaturalRecoveryTime(time);
            timer.UpdateRecoveryTime(recovery);

            SimplePopup.OkMessageWindow("ホロリウムをチャージしました。", null);
        };
    }
    long GetNaturalRecoveryTime(long recoveryTime)
    {
        // Example: with max 5 stars, 600 s per star, 3 stars held and 200 s since recoveryTime,
        // the result is 3000 - 200 - 1800 = 1000 seconds left.
        var maxNaturalRecoveryTime = recoverySeconds * status.maxEventStar;

        var timeCountedNaturalRecoveryTime = Donuts.Common.Utility.GetUnixTime() - recoveryTime;

        return maxNaturalRecoveryTime - timeCountedNaturalRecoveryTime - (UserStarCount * recoverySeconds);
    }
    public void DisableChargeButton()
    {
        menu.SetActive(false);
        chargeButton.interactable = false;
    }
    private void onTimerCountdown(long recoveryTime)
    {
        long count = status.maxEventStar;
        // Each started interval of remaining time is one star still missing. For example, 1000 s
        // at 600 s per star with a max of 5 subtracts twice, giving 3.
        while (recoveryTime > 0)
        {
            recoveryTime -= recoverySeconds;
            count--;
        }
        updateUserStar((int)count);
    }
}
