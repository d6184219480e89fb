/*
 * Holds one group's card slots and sums their HP, cost and attack on every read. Reading TotalAtk
 * also writes the total into the atk label when one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class UnitEditGroup : MonoBehaviour {
	[SerializeField]
	Text atk;

	[SerializeField]
	public UnitEditCardBase[] Cards;

	public long TotalHP
	{
		get { return Cards.Select(c => c.HP).Sum(); }
	}

	public long TotalCost
	{
		get { return Cards.Select(c => c.Cost).Sum(); }
	}

	public long TotalAtk
	{
		get 
		{	
			long atkValue = Cards.Select(c => c.Atk).Sum();

			if (atk != null)
			{
				atk.text = atkValue.ToString();
			}

			return atkValue;
		}
	}

public void SetCards(NetworkModel.UserCard[] cards)
{
	for (int i = 0; i < cards.Length; ++i)
	{
		Cards[i].SetCard(cards[i]);
	}
}
}
