using Common = Donuts.Common;
using Datas = Donuts.Datas;
using NetworkModel;

/// ドナツで生成されたクラスのため、ゲーム開発において編集予定はありません。
/// 非同期通信で任意のデータをやり取りする際に使用します。

namespace NetworkModel
{
    /// <summary>
    /// チーム対戦（対人戦系イベント対応）ユニットカード情報プリミティブ
    /// <para>ユニットカードの情報プリミティブ</para>
    /// </summary>
    public class TeamBattleUnitCardBase
    {
        /// <summary>
        /// ユニットカード状態
        /// </summary>
        [Datas.JsonField]
        public long cardStatus { get; private set; }
        /// <summary>
        /// 所属ユニットグループ
        /// </summary>
        [Datas.JsonField]
        public long group { get; private set; }
        /// <summary>
        /// 所属ユニット配置番号
        /// </summary>
        [Datas.JsonField]
        public long position { get; private set; }
    }
}
