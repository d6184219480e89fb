/*
 * Shows the next event reward with its icon, name and count, plus the points still needed and the
 * current total. With no next reward, the whole box is hidden. FadeOut fades the images and text
 * over the given time but hides the two number strings at once.
 */
using Donuts;
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;

public class PvpTopReward : MonoBehaviour
{
    [SerializeField]
    Image frame;
    [SerializeField]
    Image notation;
    [SerializeField]
    RawImage rewardImage;
    [SerializeField]
    Text rewardText;
    [SerializeField]
    ImageString nextBorder;
    [SerializeField]
    ImageString total;

    public void Initialize(TaskQueue queue, NextReward nextReward, long totalPoint)
    {
        if (nextReward == null)
        {
            gameObject.SetActive(false);
            return;
        }

        var type = (RewardType)nextReward.rewardType;
        var fileName = type.GetIconFileName(nextReward.rewardID);
        var name = RewardTypeExtension.GetName(type, nextReward.rewardID);
        queue.EnqueueLoadTexture(fileName, t => rewardImage.texture = t);
        // The label is the reward name followed by its count, as in "name × 3".
        rewardText.text = name + " × " + nextReward.rewardNum;
        nextBorder.Initialize(ImageString.Type.PvpTopReward);
        total.Initialize(ImageString.Type.PvpTopReward);
        // The remaining points are the border minus the total. For example, a border of 5000 at
        // 3200 points shows 1800.
        nextBorder.SetText(nextReward.border - totalPoint);
        total.SetText(totalPoint);
    }

    public void FadeOut(float duration)
    {
        frame.CrossFadeAlpha(0, duration, false);
        notation.CrossFadeAlpha(0, duration, false);
        rewardImage.CrossFadeAlpha(0, duration, false);
        rewardText.CrossFadeAlpha(0, duration, false);
        nextBorder.gameObject.SetActive(false);
        total.gameObject.SetActive(false);

    }
}
