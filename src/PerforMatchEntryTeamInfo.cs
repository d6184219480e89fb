/*
 * Shows the team rank and the team type's icon and name, loaded by zero-padded resource paths. A
 * team type of 0 returns before toggling or loading, so the images keep their scene state.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts;

public class PerforMatchEntryTeamInfo : MonoBehaviour
{
    [SerializeField]
    private Image rankImg;
    [SerializeField]
    private Image typeIcon;
    [SerializeField]
    private Image typeName;
    
    public void Initialize(TaskQueue task, long rank, long teamType)
    {
        if (teamType == 0)
        {
            return;
        }

        // Default arguments show all three images.
        ToggleImages();

        task.EnqueueLoadFromResources<Sprite>("PerforMatch/entry/teamBattle_1_type_icon_" + teamType.ToString("D2"), (s) => typeIcon.sprite = s);
        task.EnqueueLoadFromResources<Sprite>("PerforMatch/entry/teamBattle_1_type_name_" + teamType.ToString("D2"), (s) => typeName.sprite = s);
        task.EnqueueLoadFromResources<Sprite>("PerforMatch/top/teamBattle_2_rank_" + rank.ToString("D2"), (s) => rankImg.sprite = s);
    }

    public void ToggleImages(bool isRankShow = true, bool isTeamTypeShow = true)
    {
        rankImg.gameObject.SetActive(isRankShow);
        typeIcon.gameObject.SetActive(isTeamTypeShow);
        typeName.gameObject.SetActive(isTeamTypeShow);
    }
}
