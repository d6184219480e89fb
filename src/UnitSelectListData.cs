/*
 * Wraps one user unit as a list row, with the selection and pick-up flags the list code reads.
 */
using NetworkModel;
using UnityEngine;
public class UnitSelectListData : IListData
{
    public bool IsSelected
    {
        get;
        set;
    }
    /// <summary>
    /// 一覧から拾われたかどうか
    /// </summary>
    public bool IsPickuped
    {
        get;
        set;
    }

    public UserUnit Data { get; private set; }

    public UnitSelectListData(UserUnit unit)
    {
        Data = unit;
    }
}
