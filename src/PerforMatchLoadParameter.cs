/*
 * Holds parameter objects passed when loading the event's sub-scenes: the rival id before battle,
 * the fight response and cards used after battle, the result response, the panel type on returning
 * from the shop, and a first-entry flag for the unit screen. Each one sets its values only in its
 * constructor, behind private setters.
 */
using UnityEngine;

//月夜バトル戦闘前
public class PerforMatchPreBattleLoadParameters : ISceneLoadParameter
{
    public PerforMatchPreBattleLoadParameters(long rivalId)
    {
        RivalId = rivalId;
    }

    public long RivalId { get; private set; }
}

//月夜本戦闘
public class PerforMatchAfterBattleLoadParameters : ISceneLoadParameter
{
    public PerforMatchAfterBattleLoadParameters(NetworkModel.ResTeamBattleFight resFig, long[] battleCards)
    {
        // The array is stored as given, so later changes by the caller show through.
        this.battleCardIds = battleCards;
        this.ResTeamBattleFight = resFig;
    }
    //対戦時使ったカードのIDたち
    public long[] battleCardIds { get; private set; }
    public NetworkModel.ResTeamBattleFight ResTeamBattleFight { get; private set; }
}

//月夜リザルト
public class PerforMatchBattleResultLoadParameters : ISceneLoadParameter
{
    public PerforMatchBattleResultLoadParameters(NetworkModel.ResTeamBattleResult res)
    {
        ResTeamBattleResult = res;
    }
    public NetworkModel.ResTeamBattleResult ResTeamBattleResult { get; private set; }
}

//月夜交換所パネルから帰った時
public class PerforMatchShopBackLoadParameters : ISceneLoadParameter
{
    public PerforMatchShopBackLoadParameters(PerforMatchTopMenu.PanelType ty)
    {
        panelType = ty;
    }
    public PerforMatchTopMenu.PanelType panelType { get; private set; }
}

//月夜ユニット使用カード選択画面
public class PerforMatchUnitLoadParameters : ISceneLoadParameter
{
    //初めての参加ならtrue
    public PerforMatchUnitLoadParameters(bool isFirst)
    {
        // The entry screen passes true when the player has no leader set.
        IsFirst = isFirst;
    }

    public bool IsFirst { get; private set; }
}
