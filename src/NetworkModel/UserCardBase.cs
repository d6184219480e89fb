/*
 * Card owned by the player, with id, HP and attack marked as JSON fields, plus a lazy lookup of
 * the card's master record.
 */
using Common = Donuts.Common;
using Datas = Donuts.Datas;

/// ドナツで生成されたクラスのため、ゲーム開発において編集予定はありません。
/// 非同期通信で任意のデータをやり取りする際に使用します。

namespace NetworkModel
{
    /// <summary>
    /// プレイヤーユーザーカード情報プリミティブ
    /// <para>プレイヤーが有しているカードの情報プリミティブ</para>
    /// </summary>
    public class UserCardBase
    {
        /// <summary>
        /// カードID
        /// </summary>
        [Datas.JsonField]
        public long cardId { get; protected set; }
        /// <summary>
        /// Hp
        /// </summary>
        [Datas.JsonField]
        public long hp { get; protected set; }
        /// <summary>
        /// Atk
        /// </summary>
        [Datas.JsonField]
        public long atk { get; protected set; }

        private CardMaster master;
        public CardMaster Master
        {
            get
            {
                // Looks up the master by cardId on first access and caches it. If the lookup
                // returns null, it is tried again on the next access.
                if (master == null)
                {
                    master = CardMaster.GetByPK(cardId);
                }
                return master;
            }
        }

        /// <summary>
        /// Drops the cached master so the next Master read looks it up again by the current cardId.
        /// </summary>
        public void ClearMasterCache()
        {
            master = null;
        }
    }
}
