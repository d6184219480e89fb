using Donuts.Network;
using Donuts.Datas;
using UnityEngine;
namespace NetworkModel {
	/// <summary>
	/// プロデュースメインのレスポンス
	/// </summary>
	public class ResProduceMain : BaseResponse {
		// #----------- API関連 -----------#
		/// <summary> APIパス </summary>
		public static string ApiName = "produce/main";

		// #---- プロデュースメイン ----#
		/// <summary>
		/// グループレッスンの吹き出しメッセージ
		/// </summary>
		[JsonField]
		public string groupLessonMessage {
			// The three message properties are filled only from the JSON fields of the same names,
			// and are null when the server omits them.
			get; private set;
		}
		/// <summary>
		/// アイテム制作所の吹き出しメッセージ
		/// </summary>
		[JsonField]
		public string itemProduceMessage {
			get; private set;
		}
		/// <summary>
		/// 音楽出版の吹き出しメッセージ
		/// </summary>
		[JsonField]
		public string salesMessage {
			get; private set;
		}
	}
}
