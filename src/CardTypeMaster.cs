/*
 * Card type rows, plus two views derived from the type id: a group number for live play and a
 * color name.
 */
using System.Linq;

/// <summary>
/// カードタイプマスタ
/// </summary>
public class CardTypeMaster : MasterBase<CardTypeMaster>
{
	/// <summary>
	/// Number of groups that the type ids cycle through in LiveCardType.
	/// </summary>
	public const int TypeGroupNum = 5;

	public int CardTypeId { get; private set; }

	public string TypeName { get; private set; }

	public string Description { get; private set; }

	public int Class { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	/// <summary>
	/// Reads only values[0]; returns null when no row has that id.
	/// </summary>
	public static CardTypeMaster GetByPK(params long[] values)
	{
		return CardTypeMaster.Load().FirstOrDefault(d => d.CardTypeId == values[0]);
	}

public LiveCardType LiveCardType
{
  get
  {
    // NoType maps to notype. Other ids wrap into 1..5, so 1 and 6 both give 1, and 7 gives
    // (7-1)%5+1 = 2.
    return CardTypeId == (int)CardType.NoType
      ? LiveCardType.notype
      : (LiveCardType) ((CardTypeId - 1) % TypeGroupNum + 1);
  }
}

/// <summary>
/// Instance shortcut for the static overload, using this row's CardTypeId.
/// </summary>
public string GetColorName()
{
  return GetColorName(CardTypeId);
}

/// <summary>
/// Types share colors in pairs, so Vocalist and GodVoice both give red. Any id outside the ten
/// listed cases, NoType included, falls through to an empty string.
/// </summary>
public static string GetColorName(long cardTypeId)
{
  switch ((CardType) cardTypeId)
  {
    // 赤
    case CardType.Vocalist:
    case CardType.GodVoice:
      return "red";
    // 紫
    case CardType.VarietyIdol:
    case CardType.Comedienne:
      return "purple";
    // 緑
    case CardType.Model:
    case CardType.Actress:
      return "green";
    // 黄
    case CardType.Player:
    case CardType.StarPlayer:
      return "yellow";
    // 青
    case CardType.Dancer:
    case CardType.Trickster:
      return "blue";
  }
  return string.Empty;
}
}
