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
        // Texture callbacks may land later, after the row has been reused for other data.
        Data = (SpotListData)iData;
        IsSelectable = true;
        var area = Data.Data;
        areaName.text = area.Master.ScoutName;
        // Progress is shown as a whole value followed by a percent sign.
        progress.text = area.progress + "%";
        scout.text = area.Master.StaminaCost.ToString();
        // Each slot loads its own texture, so the three images can fill in separate order.
        Data.Items[0].GetTexture(tex => item1.texture = tex);
        Data.Items[1].GetTexture(tex => item2.texture = tex);
        Data.Items[2].GetTexture(tex => item3.texture = tex);

    }
}
