/// <summary>
/// Selection and label options for a card list. Defaults allow multi-select, max-level and locked
/// cards, and show every label; dragging and selecting profile or event cards are off.
/// </summary>
public class CardListSelectConfig
{
    /// <summary>
    /// カード選択を出来るか.
    /// </summary>
    public bool IsMultiSelect = true;

    /// <summary>
    /// ドラッグできるか.
    /// </summary>
    public bool IsDraggable;

    /// <summary>
    /// プロフィール画像にしているカードを選択できるか.
    /// </summary>
    public bool CanSelectUseUnit;

    /// <summary>
    /// イベント応援カードに設定しているカードを選択できるか.
    /// </summary>
    public bool CanSelectEventUnit;

    /// <summary>
    /// 感謝状にしているカードを選択できるか.
    /// </summary>
    public bool CanSelectUseProfile;

    /// <summary>
    /// 既にレベルが最大のカードを選択できるか.
    /// </summary>
    public bool CanSelectLevelMax = true;

    /// <summary>
    /// プロフィール画像にしているカードを現すラベルを出すか.
    /// </summary>
    public bool ShowUseUnitLabel = true;

    /// <summary>
    /// イベント応援カードを現すラベルを出すか.
    /// </summary>
    public bool ShowUseEventUnitLabel = true;

    /// <summary>
    /// 感謝状を現すラベルを出すか.
    /// </summary>
    public bool ShowUseProfileLabel = true;

    /// <summary>
    /// ロックしているカードを現すラベルを出すか.
    /// </summary>
    public bool ShowLockedLabel = true;

    /// <summary>
    /// ロックしているカードを選択できるか.
    /// </summary>
    public bool CanSelectLocked = true;
}
