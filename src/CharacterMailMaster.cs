/*
 * Character mail rows, each tying a mail number and name to a character and fetched by mail id.
 */
using System.Linq;

/// <summary>
/// besキャラクターメールマスタ
/// </summary>
public class CharacterMailMaster : MasterBase<CharacterMailMaster>
{

	public int CharacterMailId { get; private set; }

	public int CharacterId { get; private set; }

	public int MailNo { get; private set; }

	public string MailName { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


  /// <summary>
  /// Looks up by CharacterMailId alone and returns null if no row matches.
  /// </summary>
  public static CharacterMailMaster GetByPK(params long[] values)
  {
    return CharacterMailMaster.Load().FirstOrDefault(d => d.CharacterMailId == values[0]);
  }
}
