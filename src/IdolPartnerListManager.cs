/*
 * Builds the idol partner list inside the caller's task queue. It queues the experience gauge
 * sprite load, then a step that wraps each card in a row and makes the list, and that step
 * advances the queue when it is done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;


/// <summary>
/// ListManager for IdolPartnerListData.
/// </summary>
public class IdolPartnerListManager : ListManagerBase<IdolPartnerListData, IdolPartnerScollList>
{
    public Sprite ExpSprite { get; private set; }

    public void MakeList(TaskQueue task, NetworkModel.UserCard[] cards)
    {
        task.EnqueueLoadSprite(SpriteID.CardInfoExpGauge, (sprite) => { ExpSprite = sprite; });
        task.Enqueue(() =>
        {
            MakeList(cards.Select(c => { return new IdolPartnerListData(c); }).ToList(), task.Next);
        });
    }
}
