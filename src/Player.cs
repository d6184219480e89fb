/*
 * Holds the logged-in player's state for the session: Create copies cards, units, items, status
 * and recovery rates from a login response and marks the player logged in, and the other methods
 * edit those arrays locally, derive current stamina and charisma from elapsed time, and keep a
 * key-value session store. Option is loaded and saved back on construction, and Create mirrors
 * three status flags into its notification settings. The stamina, charisma and list methods read
 * UserStatus or the arrays Create sets, so they need Create to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Donuts;
using Donuts.Common;
using NetworkModel;
using UnityEngine;

public class Player : SingletonBase<Player>
{
    /// <summary>
    /// ゴールジュ数の上限
    /// </summary>
    public const int MaxGold = 999999999;

    // 一時的な状態の保持
    private Dictionary<SessionKey, object> session = new Dictionary<SessionKey, object>();

    public Player()
    {
        Option = Option.Load();
        Option.Save();
    }

    // ログイン情報初期化済みか
    public bool IsLoggedIn { get; private set; }

    // ステータス
    public UserStatus UserStatus { get; private set; }

    // 所持カード
    public UserCard[] UserCardList { get; private set; }

    // カード潜在能力
    public UserCardPotential[] UserCardPotential { get; private set; }

    // カードマラソン売却数
    public UserCardSell UserCardSell { get; private set; }

    // ネットワークで取得する
    public UserUnit[] UserUnitList { get; private set; }

	// 特別支配人
	public UserEventUnit[] UserEventUnitList { get; private set; }

    // 所有素材
    public UserItem[] UserItemList { get; private set; }

    // スタミナ回復速度
    public long StaminaRecoverySecond { get; private set; }

    // 魅了回復速度
    public long CharismaRecoverySecond { get; private set; }

    // マラソンレジェンドボスの受付中フラグ
    public bool LegendBossExistsFlg { get; private set; }

    public NetworkModel.Background[] Backgrounds { get; private set; }

    // 設定
    public Option Option { get; private set; }

    // 保存データ
    public SaveData SaveData { get; private set; }

    public void Create(ResLogin login, SaveData saveData = null)
    {
        UserStatus = login.userStatus;
        UserCardList = login.userCardList;
        UserCardPotential = login.userCardPotential;
        UserCardSell = login.userCardSell;
        UserUnitList = login.userUnitList;
        UserItemList = login.userItemList;
        StaminaRecoverySecond = login.staminaRecoverySecond;
        CharismaRecoverySecond = login.charismaRecoverySecond;
        LegendBossExistsFlg = login.legendBossExistsFlg;
        // Nullify されるので ?? で繋いでる
        UserEventUnitList = login.userEventUnitList ?? new [] { UserEventUnit.CreateDummy() };

        // A null saveData keeps whatever SaveData was set before.
        if (saveData != null)
        {
            SaveData = saveData;
        }

        this.Option.Notification.Request = UserStatus.raidRequestFlg;
        this.Option.Notification.Greeting = UserStatus.greetingFlg;
        this.Option.Notification.Gacha = UserStatus.gachaChanceVariationFlg;

        IsLoggedIn = true;
    }

    // 現在のスタミナを取得する
    public long GetCurrentStamina()
    {
        // Adds one point per full StaminaRecoverySecond elapsed since staminaRecoveryTime, then
        // clamps to 0..maxStamina; e.g. stamina 10, 125 s elapsed and 60 s per point give 12,
        // capped at maxStamina.
        var recoveryDiff = Utility.GetUnixTime() - UserStatus.staminaRecoveryTime;
        var recoveryStamina = UserStatus.stamina + recoveryDiff / StaminaRecoverySecond;
        return (long)Mathf.Clamp(recoveryStamina, 0, UserStatus.maxStamina);
    }

    // 現在の魅了値を取得する
    public long GetCurrentCharisma()
    {
        var recoveryDiff = Utility.GetUnixTime() - UserStatus.charismaRecoveryTime;
        var recoveryCharisma = UserStatus.charisma + recoveryDiff / CharismaRecoverySecond;
        return (long)Mathf.Clamp(recoveryCharisma, 0, UserStatus.maxCharisma);
    }

    /// <summary>
    /// カードを追加する
    /// </summary>
    /// <param name="userCards">追加カード配列</param>
    public void AddCards(params UserCard[] userCards)
    {
        // Builds a new array rather than editing in place, so references to the previous
        // UserCardList keep the old contents.
        var newCardList = UserCardList.ToList();
        newCardList.AddRange(userCards);
        UserCardList = newCardList.ToArray();
    }

    /// <summary>
    /// カードを削除する
    /// </summary>
    /// <param name="userCard">削除対象カード</param>
    public void RemoveCard(UserCard userCard)
    {
        // Drops every card whose userCardId matches, not just the first.
        UserCardList = UserCardList.Where(c => c.userCardId != userCard.userCardId).ToArray();
    }

    /// <summary>
    /// カードを削除する
    /// </summary>
    /// <param name="userCardIds">削除対象カードのuserCardId配列</param>
    public void RemoveCards(long[] userCardIds)
    {
        UserCardList = UserCardList.Where(c => !userCardIds.Contains(c.userCardId)).ToArray();
    }

    // メイン支配人を取得する
    public UserUnit GetMainUnit()
    {
        // First throws InvalidOperationException when no unit has mainUnitFlg set.
        return UserUnitList.First(u => u.mainUnitFlg);
    }

    /// <summary>
    /// カードポテンシャルを追加する
    /// </summary>
    /// <param name="userCardPotentials">追加ポテンシャル配列</param>
    public void AddCardPotentials(params UserCardPotential[] userCardPotentials)
    {
        var newCardPotentialList = UserCardPotential.ToList();
        newCardPotentialList.AddRange(userCardPotentials);
        UserCardPotential = newCardPotentialList.ToArray();
    }

    /// <summary>
    /// アイテムを追加する
    /// </summary>
    /// <param name="userItems">追加アイテム配列</param>
    public void AddItems(params UserItem[] userItems)
    {
        var itemList = UserItemList.ToList();
        var additionalItems = userItems.ToList();

        // まず、所持アイテムを増やす
        for (var i = additionalItems.Count - 1; i >= 0; i--)
        {
            // The incoming items are walked from the end so removing index i never shifts entries
            // still to be visited. An incoming item whose itemId matches a held item passes its
            // own itemNum to that item's SetItemNumber, not added to the held count, and is then
            // dropped from the list.
            foreach (var item in itemList)
            {

                if (item.itemId != additionalItems[i].itemId) continue;
                item.SetItemNumber(additionalItems[i].itemNum);
                additionalItems.Remove(additionalItems[i]);
                break;
            }
        }

        // それでも、余った場合は注文用のアイテムが追加されたとみなす
        if (additionalItems.Count != 0)
        {
            // Only unmatched ids are appended, and UserItemList is replaced only in that case;
            // e.g. adding ids 3 and 9 when only 3 is held updates 3 and appends 9.
            itemList.AddRange(additionalItems);
            UserItemList = itemList.ToArray();
        }
    }

    /// <summary>
    /// アイテムを消費する
    /// </summary>
    /// <param name="itemId">消費アイテムのID</param>
    /// <param name="consumeNum">消費個数</param>
    public void ConsumeItem(int itemId, int consumeNum)
    {
        // First throws InvalidOperationException when no held item has this itemId; the count
        // passed on is itemNum minus consumeNum, e.g. 5 - 2 = 3.
        var item = UserItemList.First(c => c.itemId == itemId);
        item.SetItemNumber(item.itemNum - consumeNum);
    }

    #region SessionKeyのGet/Set
    public void SetSession<T>(SessionKey key, T value)
    {
        // Overwrites any value already stored under the key.
        session[key] = value;
    }

    public void DeleteSession(SessionKey key)
    {
        session.Remove(key);
    }

    public T GetSession<T>(SessionKey key, T defaultValue = default(T), bool delete = false)
    {
        if (session.ContainsKey(key))
        {
            // The cast throws InvalidCastException if the stored value is not a T.
            var value = (T)session[key];

            // The entry is removed only when found and delete is true; a missing key returns
            // defaultValue.
            if (delete)
            {
                session.Remove(key);
            }

            return value;
        }

        return defaultValue;
    }

    #endregion

    /// <summary>
    /// カードポテンシャルを取得する
    /// </summary>
    /// <param name="potentialGroup">潜在能力群</param>
    /// <returns>該当データが無ければnull</returns>
    public UserCardPotential GetUserCardPotentialByGroup(long potentialGroup)
    {
        return Array.Find(UserCardPotential, (p) =>
        {
            return p.potentialGroup == potentialGroup;
        });
    }

    /// <summary>
    /// 背景データを更新する
    /// </summary>
    public void UpdateBackgrounds(NetworkModel.Background[] backgrounds)
    {
        Backgrounds = backgrounds;
    }

    /// <summary>
    /// 全回復までかかる時間を取得する
    /// </summary>
    public int GetRestRecoveryTime(GaugeManager.Type type)
    {
        var isCharisma = type == GaugeManager.Type.Charisma;
        var recoveryTime = isCharisma ? UserStatus.charismaRecoveryTime : UserStatus.staminaRecoveryTime;
        var recoverySecond = isCharisma ? CharismaRecoverySecond : StaminaRecoverySecond;
        var maxValue = isCharisma ? UserStatus.maxCharisma : UserStatus.maxStamina;
        var currentValue = isCharisma ? UserStatus.charisma : UserStatus.stamina;

        // Seconds left until full: points missing times seconds per point, minus time elapsed
        // since the recovery timestamp, floored at 0; e.g. max 100, current 90, 60 s per point and
        // 150 s elapsed give 600 - 150 = 450.
        var sec = (maxValue - currentValue) * recoverySecond - (Utility.GetUnixTime() - recoveryTime);
        return (int)Mathf.Max(0, sec);
    }

    public void UpdateUserList(UserUnit[] unit)
    {
        UserUnitList = unit;
    }

    public void UpdateEventUserList(UserEventUnit unit)
    {
        // Writes slot 0 in place; Create puts a one-element array from UserEventUnit.CreateDummy
        // here when the login gives none, so slot 0 exists in that case.
        UserEventUnitList[0] = unit;
    }
}
