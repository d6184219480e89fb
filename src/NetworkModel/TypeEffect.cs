using Donuts.Datas;

namespace NetworkModel
{
	/// <summary>
	/// タイプ効果
	/// </summary>
	public class TypeEffect
	{
		/// <summary>
		/// タイプ効果ID
		/// </summary>
		[JsonField]
		public long effectType { get; private set;}
		
		/// <summary>
		/// 位置リスト
		/// </summary>
		[JsonField]
		public long[] positionList { get; private set;}
		
		/// <summary>
		/// ヒットポイント効果
		/// </summary>
		[JsonField]
		public long effectHp { get; private set;}
	}
}
