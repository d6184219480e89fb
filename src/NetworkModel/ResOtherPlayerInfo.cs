using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel {
	/// <summary>他プレイヤー詳細</summary>
	public class ResOtherPlayerInfo : BaseResponse {
		/// <summary> APIパス </summary>
		public static string ApiName = "player/other/main";


		/// <summary>ユーザーID</summary>
		[JsonField]
		public long userId { get; private set; }
		/// <summary>ユーザー名</summary>
		[JsonField]
		public string userName { get; private set; }
		/// <summary>レベル</summary>
		[JsonField]
		public long level { get; private set; }
		/// <summary>称号の数値</summary>
		[JsonField]
		public long userTypeId { get; private set; }
		/// <summary>スタミナ</summary>
		[JsonField]
		public long stamina { get; private set; }
		/// <summary>スタミナ最大値</summary>
		[JsonField]
		public long maxStamina { get; private set; }
		/// <summary>コミュニケーション値</summary>
		[JsonField]
		public long charisma { get; private set; }
		/// <summary>コミュニケーション値 最大値</summary>
		[JsonField]
		public long maxCharisma { get; private set; }
		/// <summary>所持カード枚数</summary>
		[JsonField]
		public long cardNum { get; private set; }
		/// <summary>最大所持カード枚数</summary>
		[JsonField]
		public long maxCardNum { get; private set; }
		/// <summary>スタジオランク</summary>
		[JsonField]
		public long studioRank { get; private set; }
		/// <summary>あなたのバトル勝利数</summary>
		[JsonField]
		public long winNum { get; private set; }
		/// <summary>あなたのバトル敗退数</summary>
		[JsonField]
		public long loseNum { get; private set; }
		/// <summary>プロフィールカードのID</summary>
		[JsonField]
		public long profileCardId { get; private set; }
		/// <summary>プロデューサーのコメント</summary>
		[JsonField]
		public string comment { get; private set; }
		/// <summary>
		/// フレンドの関係　0=マイフレンド
		///                  /1=フレンド解除して、クリスタル超えた人
		///                  /2=こっちに上限超えてて申請できない
		///                  /3=自分から申請中：申請取消できる
		///                  /4=自分に申請してきてる。受諾／拒否
		/// </summary>
		[JsonField]
		public long relationType { get; private set; }
		/// <summary>relationtypが４の時、フレンドリクエストを受諾する為のID</summary>
		[JsonField]
		public long friendRequestId { get; private set; }
		/// <summary>最終ログイン情報</summary>
		[JsonField]
		public string loginSituation { get; private set; }
	}
}
