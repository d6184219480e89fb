/*
 * Holds fixed Japanese UI texts plus a table of further messages loaded from the res_msg_map JSON
 * through ResourceManager. GetMessage looks up an entry by its MessageID. It turns the entry's
 * printf-style placeholders into .NET composite format items, then formats them with the given
 * arguments. Initialize must have finished, as IsReady shows, before GetMessage is called, since
 * the item array is filled only in the load callback.
 */
using Donuts;
using Donuts.Common;
using Donuts.Datas;
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class MessageManager
{
    public const string ShopNodeTopInformation = @"アイテムを購入します。よろしいですか？";
    public const string ShopNodePurchasedMessage = @"アイテムを購入しました。";

	// IOSの購入用の文面
	public const string PurchaseComplete = @"セブンスコインを購入しました。";
	public const string PurchaseFailed = @"購入処理に失敗しました。時間をおいて、
通信状態の良い場所で再接続してください。";
	public const string PurchaseCancel = @"購入がキャンセルされました。";
	public const string PurchaseNotSupportedIOS = @"App内での購入に制限がかかっています
設定アプリから[一般]>[機能制限]>
[コンテンツの許可:App内での購入]を
オンにしてください";
	public const string PurchaseNotSupportedAndroid = @"現在購入することはできません
時間をおいて、通信状態の良い場所で再接続してください";
	public const string PurchaseGetProductListFailed = @"エラーが発生しました
お手数ですが再度お試しください";
	public const string PurchaseRecoveryMessage = @"前回購入したセブンスコインの付与処理が
中断されたため再開します。";
	public const string PurchaseRecoveryCompletedMessage = @"セブンスコインの付与が完了しました。";

	// フレンドから取り下げたときにメッセージを表示する
	public const string FriendRequestCancel = @"フレンド申請を取り下げました。";
	// フレンドを拒否したときにメッセージを表示する
	public const string FriendRequestReject = @"フレンド申請を却下しました。";
	// フレンドを解除する確認メッセージを表示する
	public const string FriendReleaseConfirm = @"フレンドを解除しますか？";
	// フレンドを解除が完了メッセージを表示する
	public const string FriendReleaseComplete = @"フレンドを解除しました。";

	// レイドボスに挑戦する前にフレンドが0人の場合のアラート表示
	public const string RaidNoFriendError = @"フレンドがいないため、応援要請が
送れません。フレンドと協力して
ライバルアイドルに挑みましょう。";

	public const string PvpHololliumChargeComplete = @"ホロリウムをチャージしました。";

	public const string PvpHololliumIsMaxWarning = @"ホロリウムは最大までチャージされています。";

	public const string PvpItemUseConfirm = @"を使用します。";

	public const string PvpItemShortageWarning = @"の残量が不足しています。";

	public const string PvpHololliumShortageWarning = @"ホロリウム残量が不足しています。";

    public const string PvpChooseUnit = @"使用したいユニットを選んでください。";

    public const string ScoutIdolMaxError = @"所属アイドル数が上限に達しています。
グループレッスンか売却でアイドル数を
減らしましょう。";

    // リミテッドショップの購入確認
    public const string LimitedShopConfirm = @"
を購入しますか？";

    // リミテッドショップの上限オーバー時の注意事項
    public const string LimitedShopInfo = @"購入したアイテムはプレゼント箱に入ります。
プレゼント箱の上限を超えた場合は
一時プレゼント箱に入り24時間保持されます。";

    // リミテッドショップの購入完了
    public const string LimitedShopResult = @"購入が完了しました。
アイテムはプレゼント箱に届いています。";

    // グリーティングコメント編集・新規作成時の注意事項
    public const string FixGreetingCommentNotice = @"全半角30文字まで入力出来ます。
改行はメッセージ入力完了とみなされます。
絵文字・一部記号・改行以降は自動で削除されます。
同じ相手へは、1日1回までフレンドPがもらえます。";

    // グリーティングコメント編集・新規作成のメッセージの注意事項
    public const string FixMessageCommentNotice = @"全半角30文字まで入力出来ます。
改行はメッセージ入力完了とみなされます。
絵文字・一部記号・改行以降は自動で削除されます。
メッセージの場合フレンドPがもらえません。";

	// グリーティングコメントを編集
	public const string FixEditCommentNotice = @"コメントはスカウトで出会う相手に通知されます。
全半角30文字まで入力出来ます。
改行はメッセージ入力完了とみなされます。
絵文字・一部記号・改行以降は自動で削除されます。";

	// メモリ警告の文面
	public const string MemoryWarning = @"メモリーの残りが少なくなっており、
アプリが突然落ちてしまう可能性がございます。
引き続きライブステージをプレイする場合、
アプリの再起動をお願い致します。";

	/// <summary>
	/// Set to false by Initialize and set to true only once the JSON callback has stored the items.
	/// </summary>
	public static bool IsReady { get; private set; }

    private static Item[] items;

    public static void Initialize()
    {
        IsReady = false;
        // The callback runs when the JSON has loaded. Until then, items keeps whatever it held
        // before (null on first use).
        ResourceManager.Instance.LoadJson<Loader>("res_msg_map", (Loader loader) =>
        {
            items = loader.json;
            IsReady = true;
        });
    }

    public static string GetMessage(MessageID id, params object[] param)
    {
        // The enum value is used directly as an array index, so MessageID order must match the
        // order of the JSON array.
        return ConvertFormat(items[(int)id].msg, param);
    }

    public static string ConvertFormat(string format, params object[] param)
    { 
        int index = 0;
        // Each %…s or %…d match becomes a numbered item in order of appearance, so arguments must
        // follow that order. Traces: "%s" becomes "{0}" and "%5d" becomes "{0,5}". For "%03d" the
        // digits "03" contain a zero, so the result is "{0:00}". Braces already in the message are
        // read as format syntax by string.Format.
        var msg = string.Format(new Regex(@"%([0-9]*)[sd]").Replace(format, (Match m) =>
        {
            string s = m.Groups[1].Value;
            if (s.Contains("0"))
                s = ":" + s.Substring(0, s.Length - 1) + "0";
            else if (s != string.Empty)
                s = "," + s;
            return "{" + (index++) + s + "}";
        }), param);
        return msg;
    }

    /// <summary>
    /// Shape of the message JSON: a json array whose items each carry a msg string, filled through
    /// the JsonField attributes.
    /// </summary>
    public class Loader
    {
        [JsonField]
        public Item[] json { get; private set; }
    }
    
    public class Item
    {
        [JsonField]
        public string msg { get; private set; }
    }
}
