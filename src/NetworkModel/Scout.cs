/*
 * Scout progress read from JSON, with an ID, a progress value and three item-gained flags;
 * SetMaster then attaches the matching ScoutMaster record.
 */
using Donuts.Datas;

namespace NetworkModel
{
	public class Scout
	{
		public Scout()
		{
		}

		/// <summary>
		/// スカウトID
		/// </summary>
		[JsonField]
		public long scoutId { get; private set; }
		
		/// <summary>
		/// 進行度 
		/// </summary>
		[JsonField]
		public long progress { get; private set; }
		
		/// <summary>
		/// アイテム１獲得（フレンド：初登場のアイドル）
		/// </summary>
		[JsonField]
		public bool getItem1 { get; private set; }
		
		/// <summary>
		/// アイテム２獲得（エナジードリンク）
		/// </summary>
		[JsonField]
		public bool getItem2 { get; private set; }
		
		/// <summary>
		/// アイテム３獲得（栄養ドリンク）
		/// </summary>
		[JsonField]
		public bool getItem3 { get; private set; }

		/// <summary>
		/// Stays null until SetMaster is called; only SetMaster assigns it.
		/// </summary>
		public ScoutMaster Master { get; private set; }
		

		public void SetMaster(ScoutKind kind)
		{
			// Event scouts are looked up with GetRaid and every other kind with GetByPK, both
			// keyed by scoutId.
			if (kind == ScoutKind.Event)
			{
			    Master = ScoutMaster.GetRaid(scoutId);
			}
			else
			{
				Master = ScoutMaster.GetByPK(scoutId);
			}
		
		}
		
	}
}
