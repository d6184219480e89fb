using System.Linq;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class CharacterMaster : MasterBase<CharacterMaster> {
    /// <summary>
    /// [PK] キャラクターID
    /// </summary>		
    public int CharacterId { get; private set; }
    /// <summary>
    /// キャラクター名
    /// </summary>		
    public string CharacterName { get; private set; }
    /// <summary>
    /// 通常衣装の画像ID
    /// </summary>		
    public int CharaNormalImageId { get; private set; }
    /// <summary>
    /// アイドル衣装の画像ID
    /// </summary>		
    public int CharaCostumeImageId { get; private set; }
    /// <summary>
    /// 略称
    /// </summary>		
    public string Nickname { get; private set; }
    /// <summary>
    /// #日本語には無意味
    /// </summary>		
    public string SortName { get; private set; }
    /// <summary>
    /// 年齢
    /// </summary>		
    public int Age { get; private set; }
    /// <summary>
    /// 身長(cm)
    /// </summary>		
    public int Height { get; private set; }
    /// <summary>
    /// 体重(kg)
    /// </summary>		
    public int Weight { get; private set; }
    /// <summary>
    /// バスト(cm)
    /// </summary>		
    public int Bust { get; private set; }
    /// <summary>
    /// ウエスト(cm)
    /// </summary>		
    public int Waist { get; private set; }
    /// <summary>
    /// ヒップ(cm)
    /// </summary>		
    public int Hips { get; private set; }
    /// <summary>
    /// カップ
    /// </summary>		
    public string Cup { get; private set; }
    /// <summary>
    /// 生れ月
    /// </summary>		
    public int BirthMonth { get; private set; }
    /// <summary>
    /// 生れ日
    /// </summary>		
    public int Birthday { get; private set; }
    /// <summary>
    /// 星座の番号
    /// </summary>		
    public int Constellation { get; private set; }
    /// <summary>
    /// 血液型の番号
    /// </summary>		
    public int BloodType { get; private set; }
    /// <summary>
    /// ちょっと特技
    /// </summary>		
    public string SpecialAbility { get; private set; }
    /// <summary>
    /// 趣味
    /// </summary>		
    public string Favorite { get; private set; }
    /// <summary>
    /// 所属先
    /// </summary>		
    public string Affiliation { get; private set; }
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
    public new static CharacterMaster GetByPK(params long[] values) {
        // Only the first key is read; returns null for an unknown CharacterId, which
        // CardMaster.CharacterMaster then passes on to its callers.
        return Load().FirstOrDefault(d => d.CharacterId == values[0]);
    }
}
