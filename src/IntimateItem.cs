/*
 * Shows one card's intimacy gain as a gauge and numbers. SetData works out the starting value from
 * the total and the gain. StartAnimation then fills the gauge and counts the pink number over the
 * same number of frames, and raises onFinish at the end.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class IntimateItem : MonoBehaviour
{
    [SerializeField]
    private LiveStageIcon icon;

    [SerializeField]
    private Image gaugeCover;

    [SerializeField]
    private ImageString before;

    [SerializeField]
    private ImageString after;

    [SerializeField]
    private ImageString max;

    [SerializeField]
    private UnityEvent onFinish;

    long beforeNum;

    long afterNum;

    long maxNum;

    int step;

    public void SetData(NetworkModel.CardReward reward, int step)
    {
        afterNum = reward.intimatePoint;
        // The starting value is the total minus the gain; for example, intimatePoint 120 and
        // getIntimatePoint 30 give 90.
        beforeNum = afterNum - reward.getIntimatePoint;
        maxNum = reward.maxIntimatePoint;
        this.step = step;
        icon.SetData(reward.Icon);
        
        before.Initialize(ImageString.Type.LiveStageIntimateGray);
        before.SetText(beforeNum);

        after.Initialize(ImageString.Type.LiveStageIntimatePink);

        max.Initialize(ImageString.Type.LiveStageAchieve);
        max.SetText(maxNum);
    }

    public void StartAnimation()
    {
        StartCoroutine(gaugeAnime());
        after.StartNumberAnimation(step, (int)beforeNum, (int)afterNum);
    }

    private IEnumerator gaugeAnime()
    {
        for (int i = 1; i <= step; i++)
        {
            if (maxNum != 0)
            {
                // Fill grows linearly per frame, with integer division before the float cast; with
                // before 90, after 120 and step 20, frame 10 gives 105, so fill is 105 / max. A
                // max of 0 leaves the fill untouched instead of dividing by zero.
                gaugeCover.fillAmount = (float)(beforeNum + (afterNum - beforeNum) * i / step) / maxNum;
            }
            
            yield return null;
        }

        // Raised once, after the last frame, whether or not the gauge moved.
        onFinish.Invoke();
    }
}
