/*
 * Fills one spot row with the area name, progress percentage, stamina cost and the three drop
 * images taken from SpotListData.
 */
using UnityEngine;
using UnityEngine.UI;
public class SpotNode : ListNodeBase<SpotListData, SpotListManager, SpotScrollList>
{
    /// <summary>
    /// テキスト:地名
    /// </summary>
    [SerializeField]
    private Text areaName;

    /// <summary>
    /// テキスト:進捗率
    /// </summary>
    [SerializeField]
    private Text progress;

    /// <summary>
    /// テキスト:必要スカウト歩数
    /// </summary>
    [SerializeField]
    private Text scout;

    /// <summary>
    /// イメージ:アイテム1
    /// </summary>
    [SerializeField]
    private RawImage item1;

    /// <summary>
    /// イメージ:アイテム2
    /// </summary>
    [SerializeField]
    private RawImage item2;

    /// <summary>
    /// イメージ:アイテム3
    /// </summary>
    [SerializeField]
    private RawImage item3;

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="dataId">データID</param>
    /// <param name="iData">エリア</param>
    public override void ChangeData(int dataId, IListData iData)
    {
        Data = (SpotListData)iData;
        IsSelectable = true;
        var area = Data.Data;
        areaName.text = area.Master.ScoutName;
        // Progress is the raw value followed by a percent sign; for example, 40 gives 40%.
        progress.text = area.progress + "%";
        scout.text = area.Master.StaminaCost.ToString();
        // Each texture callback checks that the node still shows this row, since loads may finish
        // after the node is reused for another spot. Placeholder slots call back at once.
        var data = Data;
        data.Items[0].GetTexture(tex => { if (ReferenceEquals(Data, data)) item1.texture = tex; });
        data.Items[1].GetTexture(tex => { if (ReferenceEquals(Data, data)) item2.texture = tex; });
        data.Items[2].GetTexture(tex => { if (ReferenceEquals(Data, data)) item3.texture = tex; });

    }
}
