/*
 * Fills the my-page notice area: the news badge, the present counter and full marker, the bottom
 * message bar and a banner carousel. Initialize wires the buttons. SetData then applies a my-page
 * response. The carousel setup is enqueued on the TaskQueue passed in, and the queued step calls
 * Next when it finishes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using Donuts.Common;

/// <summary>
/// マイページ/お知らせ＆プレゼント
/// </summary>
public class MyPageInformation : MonoBehaviour
{
    /// <summary>
    /// 持てるプレゼント最大数
    /// </summary>
    private const int PresentMax = 200;

    /// <summary>
    /// 下部メッセージバー
    /// </summary>
    [SerializeField]
    private MessageBar messageBar;

    /// <summary>
    /// お知らせ一覧画面ボタン
    /// </summary>
    [SerializeField]
    private Button info;

    /// <summary>
    /// 更新通知ボタン
    /// </summary>
    [SerializeField]
    private Button news;

    /// <summary>
    /// NEWアイコン画像
    /// </summary>
    [SerializeField]
    private Image newsIcon;

    /// <summary>
    /// プレゼントボタン
    /// </summary>
    [SerializeField]
    private Button present;

    /// <summary>
    /// 通知アイコン画像
    /// </summary>
    [SerializeField]
    private Image presentIcon;

    /// <summary>
    /// 通知数量テキスト
    /// </summary>
    [SerializeField]
    private ImageString presentText;

    /// <summary>
    /// プレゼント満タンアイコン
    /// </summary>
    [SerializeField]
    private Image presentFull;

    /// <summary>
    /// キャロセル管理クラスコンポーネント
    /// </summary>
    [SerializeField]
    private Carousel carousel;

    /// <summary>
    /// バナーベース
    /// </summary>
    [SerializeField]
    private MyPageBanner nodeBase;

    /// <summary>
    /// 選択バナーを１つ戻すボタン
    /// </summary>
    [SerializeField]
    private Button leftArrow;

    /// <summary>
    /// 選択バナーを１つ進めるボタン
    /// </summary>
    [SerializeField]
    private Button rightArrow;

    /// <summary>
    /// MyPageInformationを初期化する。
    /// </summary>
    /// <param name="manager">MyPageManagerのインスタンス</param>
    public void Initialize(MyPageManager manager)
    {
        news.AddTapSE();
        news.onClick.AddListener(() => BasePopUp<NewInformationPopup>.CreateInstance());
        info.AddTapSE();
        info.onClick.AddListener(() => WebViewManager.Instance.Open(WebViewID.News));
        manager.SetMoveScene(present, SubScene.Present);
        presentText.Initialize(ImageString.Type.MyPageInformation);
        // The left arrow moves the carousel in its Right direction and the right arrow in its Left
        // direction.
        leftArrow.onClick.AddListener(() => carousel.MovePickup(Carousel.MoveDir.Right));
        rightArrow.onClick.AddListener(() => carousel.MovePickup(Carousel.MoveDir.Left));
    }

    /// <summary>
    /// 取得したデータをセットする。
    /// </summary>
    /// <param name="model">マイページres</param>
    /// <param name="task">task</param>
    public void SetData(NetworkModel.ResMyPage model, TaskQueue task)
    {
        newsIcon.gameObject.SetActive(model.newInformation);

        long presentNum = model.present.presentNum;
        presentIcon.gameObject.SetActive(presentNum > 0);
        // Counts of 100 or more show as 99+. The full marker appears only when the count equals
        // PresentMax, 200.
        presentText.SetText(presentNum < 100 ? presentNum.ToString() : "99+");
        presentFull.gameObject.SetActive(presentNum == PresentMax);

        messageBar.UpdateText(model.message);

        List<NetworkModel.Banner> banners = model.banner.ToList();
        // With no banners, both arrows are hidden and no carousel is built.
        if (banners.Count == 0)
        {
            leftArrow.gameObject.SetActive(false);
            rightArrow.gameObject.SetActive(false);
            return;
        }

        // Whole copies of the response's banners are appended until the list holds at least three.
        // For example, one banner becomes three entries and two become four.
        while (banners.Count < 3)
        {
            banners.AddRange(model.banner);
        }
        MyPageBanner[] banner = banners.Select(b =>
        {
            // Each entry, copies included, gets its own MyPageBanner instance.
            MyPageBanner node = Instantiate(nodeBase);
            node.SetData(b, task);
            return node;
        }).ToArray();
        task.Enqueue(() =>
        {
            carousel.Initialize(banner, 0, true, Carousel.MoveDir.Right);
            task.Next();
        });
    }
}
