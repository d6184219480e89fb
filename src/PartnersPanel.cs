/*
 * Shows the lesson's partner list and its count; tapping opens partner selection.
 */
using NetworkModel;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using Donuts;

public class PartnersPanel : LessonPanelBase
{
    [SerializeField] private Text counter;
    [SerializeField] public IdolPartnerListManager ListManager;
    private GroupLessonManager manager;

    public void Initialize(GroupLessonManager manager, TaskQueue task, UserCard[] partners)
    {
        this.manager = manager;
        setTapAction(() =>
        {
            manager.LoadSubSceneWithParameter(SubScene.GroupLessonPartnerSelect);
        });

        ListManager.MakeList(task, partners);
        // Queued after the list build so the count reads the finished list.
        task.Enqueue(() =>
        {
            UpdateNumber();
            task.Next();
        });
    }

    public void UpdateNumber()
    {
        int partnerNum = ListManager.GetAllData().Count;
        // Shown as count over a fixed 30.
        counter.text = partnerNum + "/" + 30;
        manager.UpdatePartner();

        // The no-card element is only turned on here, never hidden again.
        if (partnerNum == 0)
        {
            noCard.gameObject.SetActive(true);
        }
    }

    public UserCard[] GetPartners()
    {
        // Returns the cards currently in the list, in list order.
        return ListManager.GetAllData().Select(c => c.Card).ToArray();
    }
}
