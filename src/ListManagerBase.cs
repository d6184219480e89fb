/*
 * Base class for a scrollable list's manager. It instantiates a list prefab named after the
 * concrete class and loads state sprites through a task queue. Once those steps are queued, it
 * passes the data to the content component, which builds the nodes. Selection and pickup flags
 * live on the data items, so bulk operations change the items, ask the content to redraw every
 * node, and then raise change callbacks. listDatas and scrollList stay null until MakeList's
 * prefab callback has run, so Reload, the selection methods and the data accessors depend on it
 * finishing first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リストのマネージャー部の基底クラス
/// </summary>
/// <typeparam name="T">IListDataを継承した保持するデータのクラス</typeparam>
/// <typeparam name="U">ScrollListBaseを継承したContent部のクラス</typeparam>
public class ListManagerBase<T, U> : MonoBehaviour where T : IListData where U : ScrollListBase<T>
{
	#region Variable

	/// <summary>選択変更の監視関数(自身の選択状態が変更されたときの判定)</summary>
	public Action<bool> OnSelectChange;
	/// <summary>選択変更の監視関数(リストのすべてが選択されたときの判定)</summary>
	public Action<bool> OnAllSelectChange;
	/// <summary>ピックアップ変更の監視関数</summary>
	public Action OnPickupChange;
	
	/// <summary>選択フラグ</summary>
	private bool isSelected;
	/// <summary>全選択フラグ</summary>
	private bool isAllSelected;
	/// <summary>保持するデータのリスト</summary>
	protected List<T> listDatas;
	/// <summary>Content部</summary>
	protected U scrollList;
	/// <summary>自身のオブジェクト</summary>
	protected GameObject listObj;

	/// <summary>
	/// With None, resourceLoad skips loading the background.
	/// </summary>
	[Header("スクロールリスト背景画像ID")]
	public SpriteID BackGroundID = SpriteID.None;

	/// <summary>スクロールリストの背景画像</summary>
	[SerializeField]
	private Image backgroundImage;

	/// <summary>リストにデータが無かったときの警告画像</summary>
	[SerializeField]
	protected Image warningImage;

	/// <summary>
	/// Loaded only when warningImage is attached and WarningSprite is still empty.
	/// </summary>
	[Header("リストが無いときの警告画像ID")]
	public SpriteID WarningSpriteID = SpriteID.None;

	/// <summary>リストにデータが無かったときの警告画像</summary>
	public Sprite WarningSprite;
	/// <summary>
	/// Each state sprite ID is loaded only when it is set and the matching sprite field is still
	/// null, so a sprite assigned in the Inspector is kept.
	/// </summary>
	[Header("通常状態の画像ID")]
	public SpriteID NormalSpriteID = SpriteID.None;

	/// <summary>通常状態の画像</summary>
	public Sprite NormalSprite;
	[Header("選択状態の画像ID")]
	public SpriteID SelectedSpriteID = SpriteID.None;

	/// <summary>選択状態の画像</summary>
	public Sprite SelectedSprite;
	[Header("ピックアップ状態の画像ID")]
	public SpriteID PickupedSpriteID = SpriteID.None;

	/// <summary>ピックアップ状態の画像</summary>
	public Sprite PickupedSprite;
	/// <summary>ピックアップされている状態のデータ</summary>
	public T PickupedData { get; private set; }

	/// <summary>保持しているデータ数</summary>
	public int DataCount { get { return listDatas.Count; } }

	/// <summary>警告画像を表示するかどうか</summary>
	private bool showWarning
	{ 
		// This reads warningImage.sprite, so callers check warningImage for null first. It stays
		// false until a warning sprite is present.
		get
		{
			// 警告画像がアタッチされており、リストにデータが無ければ
			return (warningImage.sprite != null && listDatas.Count == 0);
		}
	}
	#endregion

	#region メソッド

	#region 初期設定

	/// <summary>
	/// リスト作成
	/// </summary>
	/// <param name="callback">リスト作成時に送信するイベント</param>
	/// <param name="x">オブジェクトを置くx座標</param>
	/// <param name="y">オブジェクトを置くy座標</param>
	/// <param name="width">幅</param>
	/// <param name="height">高さ</param>
    /// <param name="pickupId">プリアップ状態にするノードインデックス</param>
	public void MakeList(Action callback = null, float x = 0, float y = 0, float width = -1, float height = -1, int pickupId = 0)
	{
		// Builds the list with an empty data list, so no nodes are made and the warning image can
		// show.
		List<T> data = new List<T>();
		MakeList(data, callback, x, y, width, height, pickupId);
	}

	/// <summary>
	/// リスト作成と同時にデータを初期化する
	/// </summary>
	/// <param name="data">リストに表示させたいデータ</param>
	/// <param name="callback">リスト作成時に送信するイベント</param>
	/// <param name="x">オブジェクトを置くx座標</param>
	/// <param name="y">オブジェクトを置くy座標</param>
	/// <param name="width">幅</param>
	/// <param name="height">高さ</param>
    /// <param name="pickupId">プリアップ状態にするノードインデックス</param>
	public void MakeList(List<T> data, Action callback = null, float x = 0, float y = 0, float width = -1, float height = -1, int pickupId = 0)
	{
		// ResourceManagerで読んでくるリソースの名前
		string name = GetType().ToString().Replace("ListManager", "");
		// The prefab path is the class name with ListManager removed, so AttackLogListManager
		// loads List/AttackLog. Everything below runs in the load callback, not before MakeList
		// returns.
		Donuts.Common.SingletonMonoBehaviour<ResourceManager>.Instance.InstantiatePrefab("List/" + name, list =>
		{
            // （すでにあるリストの上に被る事を避けるため必ず置くときに置く座標を指定する）
            list.transform.position = new Vector3(x, y, 0);

            // プレハブ丸々入っているリスト部の名前変更
            list.name = name;

            // list自身をこのマネージャーの小要素に移動
            list.transform.SetParent(transform, false);

            // 各所で使えるように連結
            listObj = list;

            // プレハブに入れ込むデータ
            listDatas = data;

            // リストのNodeが1個も映っておらず、このままだと小さいままになるため、sizeの更新。
            RectTransform rTransform = list.GetComponent<RectTransform>();

            // -1 keeps the prefab's size. When either size is given, both anchors are centered so
            // that sizeDelta acts as the absolute width and height.
            if (width != -1 || height != -1)
            {
                rTransform.anchorMax = Vector2.one * 0.5f;
                rTransform.anchorMin = Vector2.one * 0.5f;
            }

            if (width != -1)
            {
                rTransform.SetSizeDeltaX(width);

                // スクロールバーなど
                if (name == "Card")
                {
                    // Only the list named Card also widens its child named Scrollbar to the same
                    // width.
                    var scrollBar = rTransform.FindChild("Scrollbar");
                    scrollBar.GetComponent<RectTransform>().SetSizeDeltaX(width);
                }
            }

            if (height != -1)
            {
                rTransform.SetSizeDeltaY(height);
            }

            // Contentの情報を更新させたあとで使う用
            // 召喚したオブジェクトの中のContentを探す
            scrollList = list.GetComponentInChildren<U>();

            // アタッチされるはずのスクリプトがアタッチされていなかったときにエラーを出す
            if (scrollList == null)
            {
                // This only logs an error; loading carries on to resourceLoad.
                Debug.LogError("アタッチされるはずのスクリプトがリストのプレハブにありません");
            }

            // Sprites are queued ahead of content setup because nodes read the manager's state
            // sprites in UpdateData.
            resourceLoad(callback, pickupId);
        });
	}

    /// <summary>リソースの読み込み処理</summary>
    private void resourceLoad(Action callback, int pickupId)
    {
        // タスクキューを生成
        var task = new TaskQueue();

        // 画像
        // 通常時
        if (NormalSpriteID != SpriteID.None && NormalSprite == null)
            task.EnqueueLoadSprite(NormalSpriteID, s => NormalSprite = s);

        // 選択時
        if (SelectedSpriteID != SpriteID.None && SelectedSprite == null)
            task.EnqueueLoadSprite(SelectedSpriteID, s => SelectedSprite = s);

        // ピックアップ時
        if (PickupedSpriteID != SpriteID.None && PickupedSprite == null)
            task.EnqueueLoadSprite(PickupedSpriteID, s => PickupedSprite = s);

        // リストが無い時
        if (this.warningImage != null)
        {
            // IDが指定されていて画像が未読み込みなら
            if (WarningSpriteID != SpriteID.None && WarningSprite == null)
            {
                // The callback updates both the cached field and the warning image.
                task.EnqueueLoadSprite(WarningSpriteID, s =>
                {
                    WarningSprite = s;
                    // 警告ウィンドウの画像を更新
                    warningImage.sprite = s;
                });
            }
            
            // Queued after the warning sprite load so showWarning sees the new sprite. It calls
            // task.Next so the queue moves on to the following steps.
            task.Enqueue(() =>
            {
                // 警告ウィンドウの表示判定
                warningImage.gameObject.SetActive(showWarning);
                task.Next();
            });
        }

        // 背景がアタッチされているなら
        if (BackGroundID != SpriteID.None && backgroundImage != null)
        {
            task.EnqueueLoadSprite(BackGroundID, s => backgroundImage.sprite = s);
        }

        // スクロールバーがアタッチされているなら
        // スクロールバーのハンドルを取得
        var scrollbar = GetComponentInChildren<Scrollbar>();
        // The scrollbar is searched for under this manager, so it is found only once the prefab
        // has been parented here above.
        if (scrollbar != null)
        {
            task.EnqueueLoadSprite(SpriteID.ScrollbarCursor, s => scrollbar.targetGraphic.GetComponent<Image>().sprite = s);
        }

        // リストの初期化処理
        task.Enqueue(() =>
        {
            // Queued last, after the sprite loads. It uses the content's own HasAnimation setting
            // rather than a parameter.
            scrollList.InitiateParams(listDatas, callback, scrollList.HasAnimation, pickupId);
        });

        // キューの実行開始
        task.Start();
    }

	/// <summary>
	/// リストの初期化
	/// </summary>
	/// <param name="data">リストに表示させたいデータ</param>
	/// <param name="callback">リスト作成時にコールするメソッド</param>
	/// <param name="animationFlg">演出を行うか</param>
    /// <param name="pickupId">プリアップ状態にするノードインデックス</param>
	public virtual void Reload(List<T> data = null, Action callback = null, bool animationFlg = true, int pickupId = 0)
	{
		// dateがnullで無ければ新規で代入する
		listDatas = data ?? listDatas;

		// 警告画像がアタッチされているなら表示/非表示の判定
		if (warningImage != null)
		{
			// Passing null as data keeps the current list, so calling Reload with no arguments
			// redraws the same items. The warning is then re-evaluated against whichever list is
			// now held.
			warningImage.gameObject.SetActive(showWarning);
		}

		// ピックアップしているデータの解放
		ReleasePickupAll();

        // Stops scroll inertia before the content is rebuilt.
        scrollList.ScrollRect.StopMovement();
		// 保持しているデータをリストに反映させる
		scrollList.InitiateParams(listDatas, callback, animationFlg, pickupId);
	}

	/// <summary>
	/// リストの削除
	/// </summary>
	public void DeleteList()
	{
		if (listObj != null)
		{
			// Destroys only the instantiated prefab; listDatas and scrollList keep their
			// references.
			Destroy(listObj);
		}
		else
		{
			Debugger.Panel("リストはありません");
			Debug.LogError("There is no list");
		}
	}

	/// <summary>
	/// リスト内の全データ返す
	/// </summary>
	/// <returns>全データ</returns>
	public List<T> GetAllData()
	{
		// Returns the list that the content and nodes use, not a copy.
		return listDatas;
	}

	/// <summary>
	/// 選択されているリスト内のデータを返す
	/// </summary>
	/// <returns>選択データ</returns>
	public List<T> GetSelectedData()
	{
		// Selection is stored on the data items, so this also counts items that are scrolled out
		// of view.
		return listDatas.Where(data => data.IsSelected).ToList();
	}

	/// <summary>
	/// 選択されているデータがあるか
	/// </summary>
	/// <returns>選択データの有無</returns>
	public bool IsSelected()
	{
		return listDatas.Any(data => data.IsSelected);
	}

	/// <summary>
	/// リスト内のデータがすべて選択されているか
	/// </summary>
	/// <returns>選択データの有無</returns>
	public bool IsAllSelected()
	{
		if(listDatas.Count == 0)
		{
			// An empty list never counts as all selected.
			return false;
		}
		return (GetSelectedData().Count == listDatas.Count);
	}

	/// <summary>
	/// リスト内でピックアップされたデータがあるか
	/// </summary>
	/// <returns>ピックアップの有無</returns>
	public bool IsPickuped()
	{
		return listDatas.Any(data => data.IsPickuped);
	}

	/// <summary>
	/// リスト内から指定したnumberのデータを返す
	/// </summary>
	/// <param name="number">指定番号</param>
	/// <returns>指定番号のデータ</returns>
	public T GetData(int number)
	{
		// Indexes the data list directly, so an out-of-range number throws
		// ArgumentOutOfRangeException.
		return listDatas[number];
	}

	#endregion

	#region リストの表示/非表示

	/// <summary>リストの表示</summary>
	public void ShowList()
	{
		if (listObj != null)
		{
			// Has no effect until MakeList's prefab callback has run.
			listObj.gameObject.SetActive(true);
		}
	}

	/// <summary>リストの非表示</summary>
	public void HideList()
	{
		if (listObj != null)
		{
			listObj.gameObject.SetActive(false);
		}
	}

	#endregion

	#region 選択処理

	/// <summary>
	/// リスト内の全データを選択状態にする
	/// </summary>
	/// <param name="max">最大値</param>
	/// <param name="condition">条件判定</param>
	public void CheckAll(int max = int.MaxValue, Func<T, bool> condition = null)
	{
		if (condition == null)
		{
			// The default condition picks items that are not yet selected.
			condition = (d => !d.IsSelected);
		}
		// max is lowered by the number already selected. With max 5 and 2 selected, at most 3 more
		// are selected; if the limit is already reached, Take gets zero or less and selects
		// nothing.
		max -= GetSelectedData().Count;
		foreach (var d in listDatas.Where(condition).Take(max))
		{
			d.IsSelected = true;
		}
		// Nodes read the flags only when refreshed, so they are redrawn before listeners are told.
		scrollList.UpdateAllNode();
		CheckSelectChange();
	}

	/// <summary>
	/// リスト内の全てのデータの選択状態を解除する
	/// </summary>
	public void RemoveCheckAll()
	{
		foreach (var data in listDatas)
		{
			data.IsSelected = false;
		}
		scrollList.UpdateAllNode();
		CheckSelectChange();
	}

	/// <summary>
	/// 選択状態に変更があった場合の呼び出し
	/// </summary>
	protected void CheckSelectChange()
	{
		// isSelected and isAllSelected hold the last reported state, so each callback fires only
		// when its state changes.
		bool onSelect = IsSelected();
		bool onAllSelect = IsAllSelected();

		// 選択フラグに変更があった
		if (isSelected != onSelect)
		{
			isSelected = onSelect;
			// Action型をInvokeで実行
			if (OnSelectChange != null)
			{
				OnSelectChange(isSelected);
			}
		}
		// 全選択フラグに変更があった
		if (isAllSelected != onAllSelect)
		{
			isAllSelected = onAllSelect;
			// Action型をInvokeで実行
			if (OnAllSelectChange != null)
			{
				OnAllSelectChange(isAllSelected);
			}
		}
	}

	#endregion

	#region ピックアップ処理

	/// <summary>
	/// ピックアップイベント発生
	/// </summary>
	/// <param name="nodeData">ピックアップされるデータ</param>
	public virtual void OnPickup(T nodeData)
	{
		// ReleasePickupAll does not reset this property, so it keeps the last item passed here.
		PickupedData = nodeData;
		// Selection is rechecked here because a node tap toggles IsSelected just before calling
		// Pickup.
		CheckSelectChange();
		if (OnPickupChange != null)
		{
			// Action型をInvokeで実行
			OnPickupChange();
		}
	}

	/// <summary>
	/// リスト全解除
	/// </summary>
	public void ReleasePickupAll()
	{
		// Clears the pickup flag on every item, including items not shown, then redraws and
		// notifies.
		listDatas.ForEach(d => d.IsPickuped = false);
		scrollList.UpdateAllNode();
		if (OnPickupChange != null)
		{
			// Action型をInvokeで実行
			OnPickupChange();
		}
	}

	#endregion

	/// <summary>
	/// 決定時イベント
	/// </summary>
	/// <param name="nodeData">データ</param>
	public virtual void OnDecide(T nodeData)
	{
	}
	#endregion
}
