/*
 * Keeps a list of button groups, each a row of CommandButtons centred on zero, and shows one group
 * at a time. AddButtonGroup queues one prefab instantiation per callback on a TaskQueue, followed
 * by a task that registers the filled list. CurrentIndex chooses the group that Pop, ToggleAll and
 * SwitchGroup act on. Each button's BeforeAnimation hook places one shared SsSprite at the button,
 * blocks input and replays the sprite. When the sprite finishes, the hook calls the button back
 * and releases input.
 */
using System.Collections.Generic;
using Donuts.Common;
using Donuts.SSSpriteAnimetion;
using UnityEngine;

/// <summary>ボタングループ管理</summary>
public class ButtonGroupManager : MonoBehaviour
{
    /// <summary>
    /// Values are slot indices in ssSprite, passed to SetTextureAtIndex.
    /// </summary>
    private enum SsSpriteIndex
    {
        Icon = 1,
        Label,
        Background,
        Outline = 5, // Icon, Labelを置くと被ってそれぞれのテクスチャーが見れないのでスロットを一つ空けておく
    }

    [SerializeField]
    private SsSprite ssSprite = null;
    private List<List<CommandButton>> buttonGroupList = new List<List<CommandButton>>();
    /// <summary>
    /// Offset from a pressed button's position to where the shared animation is placed.
    /// </summary>
    private readonly Vector3 AnimationPositionDiff = new Vector3(-78f, 52f, 0f);

    private const int ButtonWidth = 152;

    public List<List<CommandButton>> Group { get { return this.buttonGroupList; } }

    public int CurrentIndex { get; private set; }

    private void Start()
    {
        // Empties the icon and label slots so that no texture shows there.
        this.ssSprite.SetTextureAtIndex((int)SsSpriteIndex.Icon, null, isSetSlotToAnimatorManager: false);
        this.ssSprite.SetTextureAtIndex((int)SsSpriteIndex.Label, null, isSetSlotToAnimatorManager: false);
    }

    public void AddButtonGroup(TaskQueue queue, params System.Action<CommandButton>[] callbacks)
    {
        List<CommandButton> buttons = new List<CommandButton>();

        foreach (System.Action<CommandButton> callback in callbacks)
        {
            // Each button is parented here, added to the shared list and handed to its own
            // callback.
            queue.EnqueueInstantiatePrefab<CommandButton>(
                "Button/CommandButton",
                (button) =>
                    {
                        button.BeforeAnimation += this.beforeAnimation(button);
                        button.transform.SetParent(this.transform);
                        buttons.Add(button);
                        callback(button);
                    });
        }

        // This task is queued after the instantiations so that the group is registered with all
        // its buttons. It calls queue.Next itself so that the queue can go on.
        queue.Enqueue(
            () =>
                {
                    this.addButtonGroup(buttons);
                    queue.Next();
                });
    }

    private void addButtonGroup(List<CommandButton> group)
    {
        this.buttonGroupList.Add(group);
        this.alignGroup(group);

        // Only the first group registered is shown here, and CurrentIndex is still 0 at that
        // point; later groups are shown through SwitchGroup.
        if (this.buttonGroupList.Count == 1)
        {
            this.showGroup(this.CurrentIndex);
        }
    }

    public void Pop()
    {
        List<CommandButton> group = this.buttonGroupList[this.CurrentIndex];
        // On an empty group the index is -1 and the indexer throws.
        int index = group.Count - 1;

        CommandButton popout = group[index];
        group.Remove(popout);

        this.alignGroup(group);
        Destroy(popout.gameObject);
    }

    private System.Action beforeAnimation(CommandButton button)
    {
        return
            () =>
                {
                    // This is reassigned on every press, so only the most recently pressed button
                    // gets the finish callback.
                    this.ssSprite.AnimationFinished =
                        (SsSprite ss) =>
                            {
                                button.PlayAnimationCallback();
                                InputBlocker.Instance.Release();
                            };

                    // A button that is not animatable starts nothing here, but the finish handler
                    // above is still replaced.
                    if (button.IsAnimatable)
                    {
                        InputBlocker.Instance.Block();
                        this.ssSprite.transform.position = button.transform.position + this.AnimationPositionDiff;
                        GameUtility.Replay(this.ssSprite);
                        button.Hide();
                    }
                };
    }

    public void Show()
    {
        base.gameObject.SetActive(true);
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
    }

    public void ToggleAll(bool isEnabled)
    {
        this.buttonGroupList[this.CurrentIndex].ForEach(
            (CommandButton button) =>
                {
                    button.IsEnabled = isEnabled;
                });
    }

    public void EnableAll()
    {
        this.ToggleAll(true);
    }

    public void DisableAll()
    {
        this.ToggleAll(false);
    }

    public void SwitchGroup(int groupIndex)
    {
        // The old group is hidden before CurrentIndex changes; groupIndex is not range-checked.
        this.hideGroup(this.CurrentIndex);
        this.showGroup(groupIndex);

        this.CurrentIndex = groupIndex;
    }

    private void showGroup(int groupIndex)
    {
        foreach (CommandButton button in this.buttonGroupList[groupIndex])
        {
            button.Show();
        }
    }

    private void hideGroup(int groupIndex)
    {
        foreach (CommandButton button in this.buttonGroupList[groupIndex])
        {
            button.Hide();
        }
    }

    private void alignGroup(List<CommandButton> group)
    {
        // ButtonWidth / 2 is integer division, giving 76. With three buttons posX starts at -152,
        // so the buttons sit at -152, 0 and 152; a single button sits at 0.
        float posX = -1 * (ButtonWidth / 2) * (group.Count - 1);

        foreach (CommandButton button in group)
        {
            button.transform.SetLocalPosition(posX, 0f);
            posX += ButtonWidth;
        }
    }

    public void MoveRight()
    {
        // Shifts the whole bar by half a button width, 76 units.
        this.transform.AddPositionX(ButtonWidth / 2);
    }
}
