/*
 * Shows one card slot of the special lesson screen, either the base card or the partner card,
 * depending on the serialized type. Tapping it opens the matching card selection subscene. Given a
 * card, it fills name, level over max level, HP, attack and an experience bar, and queues the
 * card's texture load on the given task queue. Given null, it hides the card image and leaves
 * noCard as it is.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Special Lesson画面のアイドル表示パネル
/// </summary>
public class SpecialLessonIdolPanel : LessonPanelBase
{
    private enum Type
    {
        Base, //育成対象アイドル
        Partner //特訓アイドル
    }
    [SerializeField]
    private Type type;
    [SerializeField]
    private RawImage card;
    [SerializeField]
    private Text cardName;
    [SerializeField]
    private Text level;
    [SerializeField]
    private Text hp;
    [SerializeField]
    private Text attack;
    [SerializeField]
    private Image expGauge;

    public Button Button { get { return button; } }

    public Image NoCard { get { return noCard; } }

    public void Initialize(TaskQueue queue, NetworkModel.UserCard userCard)
    {
        setTapAction(() =>
        {
            var c = type == Type.Base
                ? SubScene.SpecialLessonBaseSelect
                : SubScene.SpecialLessonPartnerSelect;
            SceneManager.Instance.LoadSubScene(c, null, true, false);
        });

        if (userCard != null)
        {
            cardName.text = userCard.Master.CardName;
            level.text = userCard.level + "/" + userCard.Master.MaxLevel;
            hp.text = userCard.hp.ToString();
            attack.text = userCard.atk.ToString();
            // The bar fills through its X scale, set straight from the progress value.
            expGauge.transform.SetLocalScaleX(userCard.GetExpProgress());
            // The texture is applied when the queue runs this load, not during this call.
            queue.EnqueueLoadTexture(userCard.Master.GetCardFileName(),
                t => card.texture = t);
            noCard.gameObject.SetActive(false);
        }
        else
        {
            card.gameObject.SetActive(false);
        }
    }
}
