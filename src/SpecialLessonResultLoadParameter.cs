/*
 * Carries the master of the base card from before the lesson and the resulting user card into the
 * result screen, which loads both card images from it.
 */
using NetworkModel;

/// <summary>
/// 特訓結果画面に遷移する時に使用するパラメータ
/// 特訓結果画面は特訓同様に戻るとSpecialLesson画面に戻ってしまうので
/// 完了時の情報を持ったままCardDetailPopupに戻さないといけない
/// それ故に残しているのがこのパラメータ
/// </summary>
public class SpecialLessonResultLoadParameter : ISceneLoadParameter
{
    public SpecialLessonResultLoadParameter(CardMaster baseCard, UserCard resultCard)
    {
        BaseCard = baseCard;
        ResultCard = resultCard;
    }

    public CardMaster BaseCard { get; private set; }

    public UserCard ResultCard { get; private set; }

}
