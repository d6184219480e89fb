/*
 * Shows HP, attack and cost totals over all groups and validates the unit before it is saved.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Donuts.Common;

public class UnitEditInfo : UnitEditInfoBase {
	[SerializeField]
	Text hp;

	[SerializeField]
	Text atk;

	[SerializeField]
	Text cp;

	public bool IsCostOver{ get; private set; }

	void Awake()
	{
		OnUpdateStatus += () =>
			{
				hp.text = groups.Select(g => g.TotalHP).Sum().ToString();
				atk.text = groups.Select(g => g.TotalAtk).Sum().ToString();

				long cost = groups.Select(g => g.TotalCost).Sum();
				long cc = Player.Instance.UserStatus.maxCharisma;

				// A cost equal to maxCharisma is allowed and only a higher one is over. For
				// example, 120 against 100 turns the cost red.
				IsCostOver = cost > cc;

				cp.text = string.Format(IsCostOver ? "<color=red>{0}</color>/{1}" : "{0}/{1}", cost, cc);
			};
	}

	public MessageID CheckError()
	{
		// Checks run in order and the first failure is returned: an empty leader slot, then cost
		// over, then, during the tutorial, fewer than two cards.
		if (groups[0].Cards[0].Data == null)
		{
			return MessageID.UnitEditErrorNoLeader;
		}

		if (IsCostOver)
		{
			return MessageID.UnitEditErrorCostOver;
		}

		if (TutorialManager.Instance.InTutorial)
		{
			if(GetCards().Count(x => x != null) <= 1)
			{
				return MessageID.UnitEditErrorAtTutorial;
			}
		}

		return MessageID.None;
	}
}
