/// <summary>
/// SpecialLesson画面を経由してIdolDetailPopupに遷移するときに使用するパラメータ
/// </summary>
public class SpecialLessonLoadParameter : ISceneLoadParameter
{
    /// <summary>
    /// Created once a lesson succeeds; holds the resulting card and whether it was newly obtained,
    /// for the detail popup shown on return.
    /// </summary>
    public SpecialLessonLoadParameter(NetworkModel.UserCard card, bool isNew)
    {
        Card = card;
        IsNew = isNew;
    }

    public NetworkModel.UserCard Card { get; private set; }
    public bool IsNew { get; private set; }

}
