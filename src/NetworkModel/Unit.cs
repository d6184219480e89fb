/*
 * Battle unit data from JSON, with a lazily cached leader card and a card-type icon file name.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
	public class Unit
	{	
		/// <summary>
		/// ユニット基本HP 
		/// </summary>
		[JsonField]
		public long baseHp { get; private set; }
		
		/// <summary>
		/// ユニットカードタイプID
		/// </summary>
		[JsonField]
		public long cardTypeId { get; private set; }
		
		/// <summary>
		/// チームリスト 
		/// </summary>
		[JsonField]
		public Team[] teamList { get; private set; }
		
		private CardMaster leaderCardMaster;
		
		/// <summary>
		/// リーダーのカードマスター
		/// </summary>
		public CardMaster LeaderCardMaster
		{
			get
			{
				// Caches the first team's first card; an empty teamList or cardList throws, and a
				// null lookup result is retried on each access.
				if (leaderCardMaster == null)
					leaderCardMaster = CardMaster.GetByPK(teamList[0].cardList[0].cardId);
				
				return leaderCardMaster;
			}
		}
		
		/// <summary>
		/// カードタイプ画像ファイル取得
		/// </summary>
		public string GetTypeImageFileName()
		{
			// Type 11 keeps its own icon; other types fold into 1 to 5, so type 7 gives
			// battle_typeicon02.png.
			var tmpId = cardTypeId == 11L ? cardTypeId : (this.cardTypeId - 1L) % 5 + 1L;
			return string.Format("battle_typeicon{0:D2}.png",tmpId);
		}
    }
}
