/*
 * Binds the generic scroll list to area list data and adds nothing of its own.
 */
using Jigbox;
using Jigbox.UI;

public class AreaScrollList : ScrollListBase<AreaListData>
{

}
