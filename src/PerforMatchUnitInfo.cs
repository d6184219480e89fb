/*
 * Adds total attack and HP readouts to the unit-edit info and reports whether every slot is
 * filled.
 */
using System.Linq;
using Donuts.Network;
using UnityEngine;

public class PerforMatchUnitInfo : UnitEditInfoBase
{
    [SerializeField]
    private ImageString totalAtk, totalHp;
    
    /// <summary>
    /// True only when no slot in any group lacks data, and also true when there are no groups.
    /// </summary>
    public bool IsAllCardSet => !groups.Any(g => g.Cards.Any(c => c.Data is null));

    private void Awake()
    {
        OnUpdateStatus += () =>
        {
            totalHp.SetText(TotalHP);
            totalAtk.SetText(TotalAtk);
        };
    }
}
