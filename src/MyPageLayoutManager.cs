/*
 * Adjusts positions, scales and spacings of my-page elements for the screen's aspect ratio.
 * InitLayout stores ScreenManager.GetFloatFilteredByAspectRatio in convert and then runs each
 * layout step, so it must come first. Each step passes a standard-aspect value taken from the
 * constants and a wide-aspect value. The wide-aspect value is often the element's current value,
 * so the wide case keeps the scene's own layout.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts;

/// <summary>
/// マイページ/レイアウト管理
/// </summary>
public class MyPageLayoutManager : MonoBehaviour
{
    /// <summary>
    /// Matches ScreenManager.GetFloatFilteredByAspectRatio: a standard-aspect value followed by a
    /// wide-aspect value.
    /// </summary>
    private delegate float FloatConverterUsingAspect(float standardVal, float wideVal);

    /// <summary>
    /// キャラ位置X値
    /// </summary>
    private const float CharacterPosX = 45f;

    /// <summary>
    /// フッター位置X値
    /// </summary>
    private const float FooterPosX = 52f;

    /// <summary>
    /// フッターボタンサイズ
    /// </summary>
    private const float SceneButtonSize = 0.88f;

    /// <summary>
    /// フッターボタン間マージン
    /// </summary>
    private const float SceneButtonSpaceX = 5f;

    /// <summary>
    /// サブシーンボタン間マージン
    /// </summary>
    private const float SubSceneButtonSpaceX = 3f;

    /// <summary>
    /// フッター位置X値
    /// </summary>
    private const float SceneButtonPosX = -15f;

    /// <summary>
    /// お知らせサイズ
    /// </summary>
    private const float InformationSlaceX = 0.88f;

    /// <summary>
    /// お知らせ位置X値
    /// </summary>
    private const float InformationPosX = 252f;

    /// <summary>
    /// バナー位置X値
    /// </summary>
    private const float BannerPosX = 270f;

    /// <summary>
    /// キャロセル位置X値
    /// </summary>
    private const float CarouselPosX = -431f;

    /// <summary>
    /// メッセージバー横サイズ
    /// </summary>
    private const float MessageBarSizeX = 400f;

    /// <summary>
    /// メッセージバー位置X値
    /// </summary>
    private const float MessageBarPosX = 265f;

    /// <summary>
    /// キャラRectTransform型
    /// </summary>
    [SerializeField]
    private RectTransform characterTrans;

    /// <summary>
    /// フッターRectTransform型
    /// </summary>
    [SerializeField]
    private RectTransform footerTrans;

    /// <summary>
    /// サブシーンボタングリッド
    /// </summary>
    [SerializeField]
    private GridLayoutGroup subSceneButtonGrid;

    /// <summary>
    /// フッターボタンGame Object定義（右から順に）
    /// </summary>
    [SerializeField]
    private GameObject sceneButton;

    /// <summary>
    /// マイページお知らせRectTransform型
    /// </summary>
    [SerializeField]
    private RectTransform informationTrans;

    /// <summary>
    /// マイページバナーRectTransform型
    /// </summary>
    [SerializeField]
    private RectTransform bannerTrans;

    /// <summary>
    /// マイページキャロセルRectTransform型
    /// </summary>
    [SerializeField]
    private RectTransform carouselTrans;

    /// <summary>
    /// 下部メッセージバーのRectTransform型
    /// </summary>
    [SerializeField]
    private RectTransform messageBarTrans;

    /// <summary>
    /// アスペクト比に合わせて算出した値を求めるメソッド
    /// </summary>
    private FloatConverterUsingAspect convert;

    /// <summary>
    /// MyPageで使用するレイアウトに関する値を適切にセットする。
    /// </summary>
    public void InitLayout()
    {
        convert = ScreenManager.GetFloatFilteredByAspectRatio;
        initCharacterLayout();
        initFooterButtons();
        initInformation();
        initMessageBar();
    }

    /// <summary>
    /// キャラに関するレイアウトを設定する。
    /// </summary>
    private void initCharacterLayout()
    {
        // Here the wide-aspect value is 0, not the current position.
        characterTrans.SetLocalPositionX(convert(CharacterPosX, 0));
    }

    /// <summary>
    /// フッターに関するレイアウトを設定する。
    /// </summary>
    private void initFooterButtons()
    {
        footerTrans.SetLocalPositionX(convert(FooterPosX, 0));

        RectTransform sceneButtonTrans = sceneButton.GetComponent<RectTransform>();
        GridLayoutGroup sceneButtonGrid = sceneButton.GetComponent<GridLayoutGroup>();
        // The standard aspect uses scale 0.88 and the wide aspect uses 1.
        sceneButtonTrans.SetLocalScale(convert(SceneButtonSize, 1));
        sceneButtonTrans.SetLocalPositionX(convert(SceneButtonPosX, sceneButtonTrans.localPosition.x));
        // Multiplying Vector2.right sets only the horizontal spacing, and the vertical spacing of
        // both grids becomes 0.
        sceneButtonGrid.spacing = Vector2.right * convert(SceneButtonSpaceX, sceneButtonGrid.spacing.x);
        subSceneButtonGrid.spacing = Vector2.right * convert(SubSceneButtonSpaceX, subSceneButtonGrid.spacing.x);
    }

    /// <summary>
    /// マイページお知らせに関するレイアウトを設定する。
    /// </summary>
    private void initInformation()
    {
        // One factor scales the container's width and its first child's height. The child
        // therefore gets vertically the same factor it inherits horizontally from the container.
        float scaleX = convert(InformationSlaceX, 1);
        informationTrans.SetLocalScaleX(scaleX);
        informationTrans.GetChild(0).SetLocalScaleY(scaleX);
        informationTrans.SetLocalPositionX(convert(InformationPosX, informationTrans.localPosition.x));
        // Banner and carousel follow the same pattern: a constant on the standard aspect and their
        // current x on the wide one.
        bannerTrans.SetLocalPositionX(convert(BannerPosX, bannerTrans.localPosition.x));
        carouselTrans.SetLocalPositionX(convert(CarouselPosX, carouselTrans.localPosition.x));
    }

    /// <summary>
    /// 下部メッセージバーに関するレイアウトを設定する。
    /// </summary>
    private void initMessageBar()
    {
        // Width is set through sizeDelta, which changes the rect's size rather than its scale.
        messageBarTrans.SetSizeDeltaX(convert(MessageBarSizeX, messageBarTrans.sizeDelta.x));
        messageBarTrans.SetLocalPositionX(convert(MessageBarPosX, messageBarTrans.localPosition.x));
    }
}
