/*
 * Holds unspent points and the pending stamina and charisma allocations as reactive properties,
 * moving points between them one at a time or all at once.
 */
using UnityEngine;
using UniRx;
using Donuts.Common;
using NetworkModel;

public class StatusModel
{
	public const int MaxAllocatePoint = 999;

	public ReactiveProperty<long> Point = new ReactiveProperty<long>();
	public ReactiveProperty<long> Stamina = new ReactiveProperty<long>();
	public ReactiveProperty<long> Charisma = new ReactiveProperty<long>();

	public StatusModel(long hasPoint)
	{
		Point.Value = hasPoint;
	}

	public void IncrementStamina()
	{
		addValue(Stamina, 1);
	}
	public void DecrementStamina()
	{
		takeValue(Stamina, 1);
	}
	public void AllocateAllStamina()
	{
		addValue(Stamina, Point.Value);
	}

	public void IncrementCharisma()
	{
		addValue(Charisma, 1);
	}
	public void DecrementCharisma()
	{
		takeValue(Charisma, 1);
	}
	public void AllocateAllCharisma()
	{
		addValue(Charisma, Point.Value);
	}

	void addValue(ReactiveProperty<long> prop, long value)
	{
		// Rejects requests larger than the remaining points, and negative ones; AllocateAll passes
		// the whole Point value, so it is never larger than the remaining points.
		if (Point.Value < value)
		{
			return;
		}
		if (value < 0)
		{
			return;
		}
        var userStatus = Player.Instance.UserStatus;

        var current = prop.Equals(Stamina) ? userStatus.stamina + Stamina.Value : userStatus.charisma + Charisma.Value;
        // Caps base stat plus allocation at 999: with base 990 and pending 5, adding 10 gives
        // current 995, so only 4 is moved and Point drops by 4.
        if (current + value > MaxAllocatePoint)
        {
            value = MaxAllocatePoint - current;
        }

		Point.Value -= value;

		prop.Value += value;
	}

	void takeValue(ReactiveProperty<long> prop, long value)
	{
		// Cannot take back more than is allocated, so for a non-negative value the allocation
		// never goes below zero from here.
		if (prop.Value < value)
		{
			return;
		}
		if (value < 0)
		{
			return;
		}

		Point.Value += value;

		prop.Value -= value;
	}
}
