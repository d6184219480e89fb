/*
 * A player's unit: its name and its card slots read as JSON, with totals and lookups computed over
 * occupied slots only. Every query goes through ActiveList, which drops slots whose userCardId is
 * zero or less. The totals then read each card's user card data, and the cost total also reads the
 * card's master record.
 */
using Common = Donuts.Common;
using Datas = Donuts.Datas;
using System.Linq;
using System.Collections.Generic;

/// ドナツで生成されたクラスのため、ゲーム開発において編集予定はありません。
/// 非同期通信で任意のデータをやり取りする際に使用します。

namespace NetworkModel
{
    /// <summary>
    /// プレイヤーユーザーユニット情報プリミティブ
    /// <para>プレイヤーが有しているユニットの情報プリミティブ</para>
    /// </summary>
    public class UserUnitBase
    {
        /// <summary>
        /// ユニット名
        /// </summary>
        [Datas.JsonField]
        public string unitName { get; protected set; }
        /// <summary>
        /// ユニットカードリスト　ユニットグループ1-1から順番に格納されている
        /// </summary>
        [Datas.JsonField]
        public UnitCard[] unitCardList { get; protected set; }

        /// <summary>
        /// ユニットに設定されたカードのみを列挙する
        /// </summary>
        public IEnumerable<UnitCard> ActiveList
        {
            // Filtered afresh on each read. A unit with no occupied slots gives totals of 0.
            get { return unitCardList.Where(c => c.userCardId > 0);  }
        }

        /// <summary>
        /// ユニット全体Hpの合計値
        /// </summary>
        public long GetTotalHP()
        {
            return ActiveList.Select(c => c.UserCard.hp).Sum();
        }

        /// <summary>
        /// ユニット全体Atkの合計値
        /// </summary>
        public long GetTotalAtk()
        {
            return ActiveList.Select(c => c.UserCard.atk).Sum();
        }

        /// <summary>
        /// ユニット全体の消費Cpの合計値
        /// </summary>
        public long GetTotalCost()
        {
            return ActiveList.Select(c => c.UserCard.Master.Cost).Sum();
        }

        /// <summary>
        /// ユニットのグループと配置番号で配置されているカードを返す
        /// </summary>
        public UnitCard GetCardFromPosition(int group, int position)
        {
            // Returns null when no occupied slot matches, for example when the leader slot, group
            // 1 position 1, is empty.
            return ActiveList.FirstOrDefault(c => c.group == group && c.position == position);
        }

        /// <summary>
        /// リーダーのカードを返す
        /// </summary>
        public UnitCard GetLeader()
        {
            return GetCardFromPosition(1, 1);
        }

        /// <summary>
        /// セッションから取った選択しているユーザカードIDがこのユニットに含まれていた場合は、そのセッションを破棄する
        /// </summary>
        public void RemoveFromSession(SessionKey key)
        {
            // Uses 0 as the default when the session key is absent. Since ActiveList never holds
            // an id of 0 or less, nothing is deleted in that case.
            var id = Common.SingletonBase<Player>.Instance.GetSession(key, 0L);
            if (ActiveList.Any(u => u.userCardId == id))
            {
                Common.SingletonBase<Player>.Instance.DeleteSession(key);
            }
        }
    }
}
