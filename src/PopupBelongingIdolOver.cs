/*
 * Shows how many idols the player will hold in the chosen area after the current selection,
 * against that area's capacity.
 */
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;
using Donuts;

public class PopupBelongingIdolOver : MonoBehaviour{

    public enum Type
    {
        AffiliatedIdols = 0, //所属カード
        Dormitory, //女子寮
    }

    [SerializeField] private Text selectedIdolNumText;
    [SerializeField] private Text belongingLabel;
    [SerializeField] private Text belongingText;

    public void SetData(Type targetType, int selectedIdolNum)
    {
        long maxNum = 0;
        UserStatus userStatus = Player.Instance.UserStatus;
        // The selected count is shown on its own before it is added to the held count below.
        selectedIdolNumText.text = selectedIdolNum.ToString();

        switch (targetType)
        {
            //所属アイドル
            case Type.AffiliatedIdols:
                belongingLabel.text = "所属アイドル";
                selectedIdolNum += (int)userStatus.cardNum;
                maxNum = userStatus.maxCardNum;
                break;
            //女子寮
            case Type.Dormitory:
                belongingLabel.text = "女子寮";
                selectedIdolNum += (int)userStatus.dormitoryNum;
                maxNum = userStatus.maxDormitoryNum;
                break;
        }
        // For example, selecting 5 with 98 held and a maximum of 100 gives 103/100, with the 103
        // passed through ToRed.
        belongingText.text = selectedIdolNum.ToString().ToRed() + "/" + maxNum;
    }
}
