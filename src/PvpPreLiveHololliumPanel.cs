/*
 * Lets the player pick how many stars to use before a PvP live, and spend recovery items to unlock
 * more star slots. Slots are parallel arrays: hololliumButtons, hololliumScripts and the inherited
 * hololliumOnImages share indexes, and scoreUpSprites is indexed the same way. Pressing slot i
 * shows stars 0 to i, hides the rest and sets UseStarNum to i + 1. Spending an item goes through
 * the inherited charge flow. It raises curStarCount up to maxEventStar, tallies the item in
 * UseItemDic and plays the charge effect on the newly gained slots, which also become pressable.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Donuts.Common;

public class PvpPreLiveHololliumPanel : PvpChargerBase
{
    public int UseStarNum
    {
        get; private set;
    }

    public Dictionary<long, int> UseItemDic
    {
        get; private set;
    }

    /// <summary>
    /// スターの回復種類
    /// </summary>
    private enum RecoveryType
    {
        Mini,   //微
        Full    //小盛
    }

    private const string TypeYou = "you";
    private const float MinFadeValue = 0.5f;

    [SerializeField]
    private Button[] hololliumButtons;

    [SerializeField]
    private PvpHololliumButton[] hololliumScripts;

    [SerializeField]
    private Image scoreUp;

    [SerializeField]
    private Sprite[] scoreUpSprites;

    [SerializeField]
    private UIFader[] startUiFader;

    [SerializeField]
    private Sprite offImage;

    [SerializeField]
    private Sprite onImage;

    private int curStarCount = 0;
    private int oldStarCount = 0;

    private RecoveryType recoveryType;

    public void Initialize(ResPvpUserEventStatusBase status, long customStarCount)
    {
        var defaultStarCount = 0;

        // Passes 0 as the default star count; the custom count also decides, below, how many slots
        // start pressable.
        base.Initialize(status, defaultStarCount, customStarCount);
        UseItemDic = new Dictionary<long, int>();
        fullButton.onClick.AddListener(() => charge((long)ItemType.ItemId.SmallLunchBox));
        miniButton.onClick.AddListener(() => charge((long)ItemType.ItemId.WeakCakesSet));
        hololliumScripts.ForEach(s => s.Initialize());
        // The first star is shown here, so the showAnimation(0) call below finds it already shown
        // and leaves it in place.
        hololliumScripts[0].ShowStar();

        //押下可能なスターをカスタムスター回復アイテム数まで表示させる
        for (int i = 0; i < hololliumButtons.Length; ++i)
        {
            // Copied per iteration so each listener keeps its own index instead of the loop's
            // final value.
            int useIndex = i;
            hololliumButtons[i].onClick.AddListener(() =>
           {
               SoundManager.Instance.PlaySE(SE.ButtonTap);
               showAnimation(useIndex);
           });
        }
        // Only the first customStarCount slots start pressable; e.g. 3 enables slots 0 to 2 and
        // leaves the rest off.
        hololliumButtons.Take((int)customStarCount).ForEach(t => t.interactable = true);

        scoreUp.gameObject.SetActive(true);
        curStarCount = UserStarCount;

        // Selects one star by default.
        showAnimation(0);
    }

    //使用済みのスターを光らせる
    private void stayImageOn()
    {
        for (int i = 0; i < hololliumScripts.Length; ++i)
        {
            if (hololliumScripts[i].IsShow)
            {
                // Gives each currently shown star the on sprite; hidden slots keep whatever sprite
                // they have.
                hololliumOnImages[i].sprite = onImage;
            }
        }
    }

    /// 指定数のスターアニメを再生する
    /// <param name="index">0は1個分</param>
    private void showAnimation(int index)
    {
        // The index is zero-based, so index 2 means three stars: UseStarNum is 3, slots 0 to 2 are
        // shown and slots 3 onward are hidden.
        UseStarNum = index + 1;

        int i;
        for (i = 0; i < index + 1; ++i)
        {
            hololliumScripts[i].ShowStar();
        }

        for (; i < hololliumScripts.Length; ++i)
        {
            hololliumScripts[i].HideStar();
        }
        // scoreUpSprites needs an entry for every selectable index.
        scoreUp.sprite = scoreUpSprites[index];
        updateButtonStatus(index);
    }

    private void setCharge(int newNum, int oldNum, System.Action callback)
    {
        var diffNum = newNum - oldNum;
        hololliumButtons.Take(newNum).ForEach(t => t.interactable = true);
        // Charges only the slots gained by this use; e.g. old 2, new 4 charges slots 2 and 3. If
        // newNum is not above oldNum, Take gets zero or a negative count and no slot is charged.
        // Each charged slot gets the callback, so it runs once per slot.
        hololliumScripts.Skip(oldNum).Take(diffNum).ForEach(t => t.SetCharge(callback));
    }

    private void updateButtonStatus(int onIndexes)
    {
        var cnt = 0;
        // Turns on the first onIndexes + 1 images; the rest go to the off sprite only when their
        // button is pressable, so locked slots keep their sprite.
        hololliumOnImages.Take(onIndexes + 1).ForEach(img =>
        {
            img.sprite = onImage;
            cnt++;
        });
        for (int i = cnt; i < hololliumButtons.Length; ++i)
        {
            if (hololliumButtons[i].interactable)
            {
                hololliumOnImages[i].sprite = offImage;
            }
        }
    }

    private void charge(long itemId)
    {
        recoveryType = itemId == (long)ItemType.ItemId.WeakCakesSet ? RecoveryType.Mini : RecoveryType.Full;
        charge(itemId, master =>
        {
            SoundManager.Instance.PlaySE(SE.UseItem);
            // Saved so setCharge can tell which slots this item added.
            oldStarCount = curStarCount;
            // Picks which item count label to refresh for the item used.
            var itemNum = itemId == (long)ItemType.ItemId.SmallLunchBox ? itemFullNum : itemMiniNum;
            curStarCount += master.Effect;
            // Caps the total; e.g. 4 plus an effect of 3 with a maximum of 5 gives 5.
            if (curStarCount >= maxEventStar) curStarCount = maxEventStar;
            updateChageItem(itemId, master, itemNum);
        });
    }

    private void updateChageItem(long itemId, ItemMaster master, ImageString itemNum)
    {
        // Takes one of the item from the player's local inventory before its count label is
        // refreshed below.
        Player.Instance.ConsumeItem((int)itemId, 1);
        updateUserStar(curStarCount);

        itemNum.SetText(master.GetPlayerItemIdNum());

        menu.SetActive(false);

        stayImageOn();
        var useItemId = (int)master.ItemId;
        // UseItemDic counts how many of each item were used on this screen; the first use adds the
        // key with a count of 1.
        if (UseItemDic.ContainsKey(useItemId))
        {
            UseItemDic[useItemId]++;
        }
        else
        {
            UseItemDic.Add(itemId, 1);
        }

        // The new slot count is UserStarCount as left by updateUserStar above; the callback runs
        // once for each charged slot when its off tween finishes.
        setCharge(UserStarCount, oldStarCount, () =>
        {
            updateUserStar(UserStarCount);
            stayImageOn();
        });
    }

    public void StartStarFade()
    {
        startUiFader.ForEach(t =>
        {
            t.MinFadeAlpha = MinFadeValue;
            t.StartFade();
        });
    }
}
