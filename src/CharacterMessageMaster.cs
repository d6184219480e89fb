/*
 * Character message rows that tag each text with a character, a message type and a message number.
 */
using System.Linq;

/// <summary>
/// besメッセージマスタ
/// </summary>
public class CharacterMessageMaster : MasterBase<CharacterMessageMaster>
{

  //メッセージID
	public int CharacterMessageId { get; private set; }

  //キャラクターID
	public int CharacterId { get; private set; }

  //メッセージ種別
	public int MessageType { get; private set; }

  //メッセージ番号
	public int MessageNo { get; private set; }

  //メッセージ
	public string Message { get; private set; }

  //作成日時
	public int CreateTime { get; private set; }

  //更新日時
	public int UpdateTime { get; private set; }

  //削除FLG
	public int DeleteFlg { get; private set; }


  /// <summary>
  /// Only the message id is the key. CharacterId and MessageType play no part in the lookup, and a
  /// missing id gives null.
  /// </summary>
  public static CharacterMessageMaster GetByPK(params long[] values)
  {
    return CharacterMessageMaster.Load()
      .FirstOrDefault(d => d.CharacterMessageId == values[0]);
  }
}
