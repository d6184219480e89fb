/*
 * Describes one sort or filter choice for card lists: a ComboType, the category flags derived from
 * it, and an icon. From its type, each item supplies a label, a card comparison, a card predicate
 * and a character-name predicate. ComboTypeExtension assigns the flags, and
 * ComboCategoryExtension.Contains tests them; GetFilter uses that test to choose its branch.
 */
using System;
using System.Linq;
using UnityEngine;
using NetworkModel;
using Donuts.Common;



public class ComboBoxItem
{


	public ComboBoxItem(ComboType type, Sprite sprite)
	{
		this.Type = type;
		// The category is computed once, here, from the type.
		this.Category = type.GetCategory ();
		this.Sprite = sprite;
	}

	public ComboType Type{ get; private set; }
	public ComboCategory Category{ get; private set; }
	public Sprite Sprite{ get; private set; }


	public string GetText()
	{
		switch (Type)
		{
			case ComboType.GetDateDesc:
				return "最近入手順";
			case ComboType.RarityDesc:
				return "レア度高い順";
			case ComboType.RarityAsc:
				return "レア度低い順";
			case ComboType.NameAsc:
				return "アイドル名順";
			case ComboType.NameDesc:
				return "アイドル名逆順";
			case ComboType.AtkDesc:
				return "ATK高い順";
			case ComboType.AtkAsc:
				return "ATK低い順";
			case ComboType.HpDesc:
				return "HP高い順";
			case ComboType.HpAsc:
				return "HP低い順";
			case ComboType.LvDesc:
				return "Lv高い順";
			case ComboType.LvAsc:
				return "Lv低い順";
			case ComboType.CpDesc:
				return "CP高い順";
			case ComboType.CpAsc:
				return "CP低い順";
			case ComboType.All:
				return "全て";
			case ComboType.Duplicate:
				return "同キャラ2枚以上";
			case ComboType.GoldS:
				return "ゴールドS";
			case ComboType.Gold:
				return "ゴールド";
			case ComboType.SilverS:
				return "シルバーS";
			case ComboType.Silver:
				return "シルバー";
			case ComboType.BronzeS:
				return "ブロンズS";
			case ComboType.Bronze:
				return "ブロンズ";
			case ComboType.Vocalist:
				return "ボーカリスト";
			case ComboType.VarietyIdol:
				return "バラドル";
			case ComboType.Model:
				return "モデル";
			case ComboType.Player:
				return "プレイヤー";
			case ComboType.Dancer:
				return "ダンサー";
			case ComboType.GodVoice:
				return "ゴッドボイス";
			case ComboType.Comedienne:
				return "コメディエンヌ";
			case ComboType.Actress:
				return "アクトレス";
			case ComboType.StarPlayer:
				return "スタープレイヤー";
			case ComboType.Trickster:
				return "トリックスター";
			case ComboType.PlatinumS:
				return "プラチナS";
			case ComboType.Platinum:
				return "プラチナ";
			default:
				// Types without a label, such as the kana rows, show their enum name.
				return this.Type.ToString();
		}
	}

	public Comparison<UserCard> GetOrder()
	{
		// Asc types sort with dir 1; every other type, including GetDateDesc and the filter types,
		// sorts with dir -1.
		int dir = 0;
		switch (Type)
		{
			case ComboType.RarityAsc:
			case ComboType.NameAsc:
			case ComboType.AtkAsc:
			case ComboType.HpAsc:
			case ComboType.LvAsc:
			case ComboType.CpAsc:
				dir = 1;
				break;
			default:
				dir = -1;
				break;
		}

		var target = getCompareTarget ();
		return (a, b) => 
		{
			var res = target (a).CompareTo (target (b));
			if (res == 0)
			{
				// Ties fall back to cardId with the arguments reversed. With dir 1, cardIds 3 and
				// 5 put 5 first; with dir -1, 3 comes first.
				return dir * b.cardId.CompareTo (a.cardId);
			}
			return dir * res;
		};
	}

	/// <summary>
	/// Each branch returns one selector, so both compared values share a type and their boxed
	/// CompareTo is consistent.
	/// </summary>
	public Func<UserCard, IComparable> getCompareTarget()
	{
		switch (Type)
		{
			case ComboType.GetDateDesc:
				return a => a.userCardId;
			case ComboType.RarityDesc:
			case ComboType.RarityAsc:
				return a => a.Master.RarityId;
			case ComboType.NameAsc:
			case ComboType.NameDesc:
				return a => a.Master.CharacterMaster.SortName;
			case ComboType.AtkDesc:
			case ComboType.AtkAsc:
				return a => a.atk;
			case ComboType.HpDesc:
			case ComboType.HpAsc:
				return a => a.hp;
			case ComboType.LvDesc:
			case ComboType.LvAsc:
				return a => a.level;
			case ComboType.CpDesc:
			case ComboType.CpAsc:
				return a => a.Master.Cost;
			default:
				// Filter and name types have no sort key of their own and order by cardId.
				return a => a.cardId;
		}
	}

	public Func<UserCard, bool> GetFilter()
	{
		// Contains needs every bit of the flag, and the rarity check runs before the card-type
		// check. The type's name is converted with ToEnum, so these ComboType names must match
		// Rarity or CardType members.
		if (Category.Contains (ComboCategory.Rarity)) 
		{
			var rarity = (int)this.Type.ToString ().ToEnum<Rarity>();
			return c => c.Master.RarityId == rarity;
		} 
		else if (Category.Contains (ComboCategory.Type))
		{
			var t = (int)this.Type.ToString ().ToEnum<CardType>();
			return c => c.Master.CardTypeId == t;
		}
		else if (Type == ComboType.Duplicate)
		{
			// Counts over the player's whole card list, so a card passes when at least two owned
			// cards share its cardId.
			return c => Player.Instance.UserCardList.Count (uc => uc.cardId == c.cardId) >= 2;
		}
		else
		{
			// Order, All and name types have no card filter, and callers receive null.
			return null;
		}
	}

	public Func<CharacterMaster, bool> GetNameFilter()
	{
		switch (Type) 
		{
			case ComboType.あ:
				return nameFilter ('あ', 'か');
			case ComboType.か:
				return nameFilter ('か', 'さ');
			case ComboType.さ:
				return nameFilter ('さ', 'た');
			case ComboType.た:
				return nameFilter ('た', 'な');
			case ComboType.な:
				return nameFilter ('な', 'は');
			case ComboType.は:
				return nameFilter ('は', 'ま');
			case ComboType.ま:
				return nameFilter ('ま', 'や');
			case ComboType.や:
				return nameFilter ('や', 'ら');
			case ComboType.ら:
				return nameFilter ('ら', 'わ');
			case ComboType.わ:
				return nameFilter ('わ', 'ん');
			default:
				return c => true;
		}
	}

	/// <summary>
	/// Uses a half-open range on the first char of SortName compared by code point. Example: が lies
	/// between か and さ, so it falls in the か row.
	/// </summary>
	Func<CharacterMaster, bool> nameFilter(char start, char next)
	{
		return c => 
		{
			var head = c.SortName[0];
			return head >= start && head < next;
		};
	}
}

public static class ComboCategoryExtension
{
	public static bool Contains(this ComboCategory self, ComboCategory c)
	{
		// Example: (Top | Order).Contains(Order) is true, but Order.Contains(Top | Order) is
		// false.
		return (self & c) == c;
	}
}

public static class ComboTypeExtension
{
	public static ComboCategory GetCategory(this ComboType self)
	{
		switch (self)
		{
			case ComboType.GetDateDesc:
				return ComboCategory.Top | ComboCategory.Order;
			case ComboType.RarityDesc:
			case ComboType.RarityAsc:
			case ComboType.NameAsc:
			case ComboType.NameDesc:
			case ComboType.AtkDesc:
			case ComboType.AtkAsc:
			case ComboType.HpDesc:
			case ComboType.HpAsc:
			case ComboType.LvDesc:
			case ComboType.LvAsc:
			case ComboType.CpDesc:
			case ComboType.CpAsc:
				return ComboCategory.Order;
			case ComboType.All:
				return ComboCategory.Top | ComboCategory.NormalFilter | ComboCategory.SpecialLessonFilter | ComboCategory.ItemProduceFilter | ComboCategory.LibraryFilter;
			case ComboType.Duplicate:
				return ComboCategory.Top | ComboCategory.NormalFilter | ComboCategory.ItemProduceFilter;
			// The S rarity variants get UpperRarity and are left out of SpecialLessonFilter.
			case ComboType.GoldS:
			case ComboType.SilverS:
			case ComboType.BronzeS:
			case ComboType.PlatinumS:
				return ComboCategory.NormalFilter | ComboCategory.ItemProduceFilter | ComboCategory.Rarity | ComboCategory.UpperRarity;
			case ComboType.Gold:
			case ComboType.Silver:
			case ComboType.Platinum:
				return ComboCategory.NormalFilter | ComboCategory.SpecialLessonFilter | ComboCategory.ItemProduceFilter | ComboCategory.Rarity;
			case ComboType.Bronze:
				return ComboCategory.NormalFilter | ComboCategory.SpecialLessonFilter | ComboCategory.Rarity;
			case ComboType.Vocalist:
			case ComboType.VarietyIdol:
			case ComboType.Model:
			case ComboType.Player:
			case ComboType.Dancer:
				return ComboCategory.NormalFilter | ComboCategory.SpecialLessonFilter | ComboCategory.ItemProduceFilter | ComboCategory.Type;
			case ComboType.GodVoice:
			case ComboType.Comedienne:
			case ComboType.Actress:
			case ComboType.StarPlayer:
			case ComboType.Trickster:
				return ComboCategory.NormalFilter | ComboCategory.ItemProduceFilter | ComboCategory.Type;
			// Every other type, including the kana rows, counts as a library name filter.
			default:
				return ComboCategory.LibraryFilter | ComboCategory.Name;
		}
	}
}
