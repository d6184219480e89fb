/*
 * Shows the card the special lesson would produce. A null card leaves the panel unchanged. A card
 * the player already owns loads its normal image into card. A new card shows the new mark and
 * loads its standing illustration into newCard, which appears once loaded.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// SpecialLessonの結果画像の差し替えパネル
/// </summary>
public class SpecialLessonResultPanel : MonoBehaviour
{
    [SerializeField]
    private RawImage card;

    [SerializeField]
    private RawImage newCard;

    [SerializeField]
    private GameObject newMark;

    public void Initialize(TaskQueue queue, CardMaster resultCard, bool isNew)
    {
        if (resultCard != null)
        {
            if (!isNew)
            {
                //獲得カードが持っているカードの場合通常通り
                queue.EnqueueLoadTexture(resultCard.GetCardFileName(), t => card.texture = t);
            }
            else
            {
                //新規獲得カードの場合new表示し、立ち絵にする
                newMark.SetActive(true);
                queue.EnqueueLoadTexture(resultCard.GetStandUpIllustFileName(), t =>
                {
                    newCard.texture = t;
                    newCard.gameObject.SetActive(true);
                });
            }
            card.gameObject.SetActive(true);
        }
    }
}
