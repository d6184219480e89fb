using System.Linq;

// ReSharper disable once CheckNamespace
public class LegendMaster : MasterBase<LegendMaster> {
    /// <summary>
    /// [PK] 伝説ID
    /// </summary>		
    public int LegendId { get; private set; }
    /// <summary>
    /// 伝説の名称
    /// </summary>		
    public string LegendName { get; private set; }
    /// <summary>
    /// 都市ID
    /// </summary>		
    public int CityId { get; private set; }
    /// <summary>
    /// 特定のスカウト
    /// </summary>		
    public int OpenScoutId { get; private set; }
    /// <summary>
    /// 特定のスカウト_ID一覧
    /// </summary>		
    public string OpenLegendIds { get; private set; }
    /// <summary>
    /// 作成日時
    /// </summary>		
    public int CreateTime { get; private set; }
    /// <summary>
    /// 更新日時
    /// </summary>		
    public int UpdateTime { get; private set; }
    /// <summary>
    /// 削除フラグ
    /// </summary>		
    public int DeleteFlg { get; private set; }
    /// <summary>
    /// PKによる取得
    /// </summary>
    public new static LegendMaster GetByPK(params long[] values) {
        // Only the first key is used. OpenLegendIds is kept as a raw string and is not parsed in
        // this class.
        return Load().FirstOrDefault(d => d.LegendId == values[0]);
    }
}
