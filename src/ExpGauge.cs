/*
 * Shows the experience still needed for the next level, both as a number and as a bar whose X
 * scale is the share of the level's requirement already earned. setGaugeData loads the target
 * values from the level master. SetGaugeData tweens bar and text from the last shown values to the
 * new ones. On a level-up the bar fills, and checkLevelUp then reloads the next level and animates
 * from empty. At the top level, setGaugeData returns early and leaves the display as it was.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ExpGauge : MonoBehaviour
{
    private const float DurationTime = 0.5f;

    [SerializeField]
    private GameObject gauge;

    [SerializeField]
    public Image Base;

    [SerializeField]
    public Image Cover;

    [SerializeField]
    public Text Title;

    [SerializeField]
    public Text ParamText;

    UserLevelMaster userLevelMaster;

    private bool isLevelUp;
    long userTotalExp;
    long curNextLvExp;
    long oldNextLvExp;
    long nextLv;
    long neccessaryTotalExp;
    long neccessaryNextLvExp;
    long curGaugeExp;
    long oldGaugeExp;

    public void InitGauge()
    {
        this.Title.text = MessageManager.GetMessage(MessageID.ScoutNextLevelExp);
        isLevelUp = false;
        setGaugeData();
    }

    public void SetGaugeData(NetworkModel.ResScoutCheck model)
    {
        // 値保存
        isLevelUp = model.levelUpFlg;

        oldNextLvExp = curNextLvExp;
        oldGaugeExp = curGaugeExp;

        userTotalExp = Player.Instance.UserStatus.exp;

        if (!isLevelUp)
        {
            curNextLvExp = model.userStatus.nextLvExp;
        }
        else
        {
            curNextLvExp = 0;
        }

        // Uses the requirement loaded by the last setGaugeData. For example, with requirement 300
        // and remaining exp going from 150 to 60, the bar tweens 150→240 and the text tweens
        // 150→60.
        curGaugeExp = neccessaryNextLvExp - curNextLvExp;
        float gaugeRate = Mathf.Clamp(curGaugeExp, 0, neccessaryNextLvExp);

        animateGauge(oldGaugeExp, gaugeRate);
        animateText(oldNextLvExp, curNextLvExp);
    }

    private void animateGauge(float oldValue, float curValue)
    {
        // The update and completion handlers are invoked by name on this object; checkLevelUp runs
        // only when the bar tween ends.
        iTween.ValueTo(gauge, iTween.Hash(
            "from", oldValue,
            "to", curValue,
            "onupdate", "onUpdateGauge",
            "onupdatetarget", this.gameObject,
            "oncomplete", "checkLevelUp",
            "oncompletetarget", this.gameObject,
            "time", DurationTime));
    }

    private void animateText(float oldValue, float curValue)
    {
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", oldValue,
            "to", curValue,
            "onupdate", "onUpdateText",
            "onupdatetarget", this.gameObject,
            "time", DurationTime,
            "easetype", iTween.EaseType.easeOutQuad));
    }

    void onUpdateGauge(float value)
    {
        if (value < neccessaryTotalExp)
        {
            gauge.transform.SetLocalScaleX(value / neccessaryNextLvExp);
        }
        else
        {
            gauge.transform.SetLocalScaleX(1f);
        }
    }

    void onUpdateText(float value)
    {
        // Only values at or above the target are written, so the count never shows less than the
        // final remaining figure.
        if (value >= curNextLvExp)
        {
            ParamText.text = Mathf.FloorToInt(value).ToString();
        }
    }

    /// <summary>
    /// On a level-up this reloads the next level's values and animates again from zero.
    /// </summary>
    void checkLevelUp()
    {
        if (isLevelUp)
        {
            setGaugeData();
        }
    }

    private void setGaugeData()
    {
        var userLevelMasters = MasterBase<UserLevelMaster>.Load();

        // 最終レベル以下の時
        if (Player.Instance.UserStatus.level < userLevelMasters.Last().Level)
        {
            nextLv = Player.Instance.UserStatus.level + 1;
        }
        // 最終レベル以上の時
        else
        {
            nextLv = userLevelMasters.Last().Level;
            return;
        }

        gauge.transform.SetLocalScaleX(0);

        userLevelMaster = userLevelMasters.First(c => c.Level == nextLv);
        neccessaryTotalExp = userLevelMaster.AccumulateExp;
        neccessaryNextLvExp = userLevelMaster.NecessaryExp;

        userTotalExp = Player.Instance.UserStatus.exp;

        // Remaining exp is the cumulative threshold minus total exp, and the filled amount is the
        // level requirement minus remaining. For example, 1000 − 850 = 150 remaining, and 300 −
        // 150 = 150 filled, which gives a half-full bar.
        curNextLvExp = neccessaryTotalExp - userTotalExp;
        curGaugeExp = neccessaryNextLvExp - curNextLvExp;

        if (isLevelUp)
        {
            animateGauge(0, curGaugeExp);
            animateText(neccessaryNextLvExp, curNextLvExp);
            // Cleared here so that the end of this tween does not trigger another reload.
            isLevelUp = false;
        }
        else
        {
            ParamText.text = curNextLvExp.ToString();
            // Stored so that the next animated update starts its text tween from the figure shown
            // now.
            oldNextLvExp = curNextLvExp;

            gauge.transform.SetLocalScaleX((float)curGaugeExp / (float)neccessaryNextLvExp);
        }
    }
}
