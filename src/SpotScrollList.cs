/*
 * Scroll list for spots, with no behaviour beyond its base class.
 */
using UnityEngine;

public class SpotScrollList : ScrollListBase<SpotListData>
{
}
