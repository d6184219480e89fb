/*
 * Lists the player's units in two modes. Select mode shows every unit with the defense unit moved
 * to the second place, and a tap opens unit editing. Change mode leaves out defense units and
 * resizes the list and mask. In change mode a tap asks the server to make the unit the main one,
 * then marks it locally and calls the stored onDecide.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using Donuts.Common;
using Donuts.Network;
using NetworkModel;
/// <summary>
/// ユニットの選択のマネージャー
/// </summary>
public class UnitSelectListManager : ListManagerBase<UnitSelectListData, UnitSelectScrollList>
{
    public enum Type
    {
        Select,
        Change
    }

    private const int DefensePosition = 1;

    private const float ChangeListY = -30f;

    private const float ChangeListWidth = 677f;

    private const float ChangeListHeight = 400f;

    private readonly Vector2 ChangeListMaskSize = new Vector2(655f,400f);

    public Type ListType { get; private set; }

    private System.Action onDecide;

    /// <summary>
    /// ユニット選択処理一覧表示作成
    /// </summary>
    public void MakeSelectList(System.Action callback)
    {
        ListType = Type.Select;
        List<UnitSelectListData> data = Player.Instance.UserUnitList.Select(u => new UnitSelectListData(u)).ToList();
        // A defense unit is moved to index 1; for example, A, B, C, D with C as defense becomes A,
        // C, B, D.
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].Data.defenseUnitFlg)
            {
                var defenseUnit = data[i];
                data.RemoveAt(i);
                data.Insert(DefensePosition, defenseUnit);
            }
        }
        MakeList(data, delegate
        {
            if(TutorialManager.Instance.InTutorial)
            {
                // During the tutorial, vertical scrolling is turned off once the list is built.
                GetComponentInChildren<ScrollRect>().vertical = false;
            }
            callback();
        });
    }

    /// <summary>
    /// ユニット変更処理一覧表示作成
    /// </summary>
    public void MakeChangeList(System.Action callback, System.Action onDecide)
    {
        ListType = Type.Change;
        this.onDecide = onDecide;
        List<UnitSelectListData> data = Player.Instance.UserUnitList.Where(u => !u.defenseUnitFlg).Select(u => new UnitSelectListData(u)).ToList();
        MakeList(data, delegate
        {
            // The mask is resized in the build callback, after the list exists, and only then does
            // the caller's callback run.
            GetComponentInChildren<Mask>().GetComponent<RectTransform>().sizeDelta = ChangeListMaskSize;
            callback();
        }, 0f, ChangeListY, ChangeListWidth, ChangeListHeight);
    }

    public void OnTap(UserUnit data)
    {
        if (ListType == Type.Select)
        {
            SceneManager.Instance.LoadSubScene(SubScene.UnitEdit, new UnitEditLoadParameter(data));
        }
        else
        {
            var request = ApiClient.Instance.MakeRequest<NetworkModel.ResMainUnitChange>(
                 new StringParam<long> ("userUnitId",data.userUnitId)
            );
            request.OnSuccess += (res)=>
            {
                // The unit is marked main only after the server confirms. onDecide must already be
                // set by MakeChangeList.
                data.SetMain();
                onDecide();
            };
            StartCoroutine(request.Connect());
        }
    }
}
