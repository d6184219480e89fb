/*
 * Carries the chosen partner cards between the group lesson screens. SelectedPartners is never
 * null.
 */
using UnityEngine;

using Donuts;
using Donuts.Network;
using NetworkModel;

/// <summary>
/// グループレッスン用の遷移パラメータ
/// </summary>
public class GroupLessonLoadParameter : ISceneLoadParameter
{
    /// <summary>
    /// 最初はfalse
    /// パートナー選択から戻ってきた時だけ表示
    /// </summary>
    public bool ShowPopup { get; set; }

    /// <summary>
    /// 選択済みのパートナー
    /// </summary>
    public UserCard[] SelectedPartners { get; private set; }

    public GroupLessonLoadParameter(UserCard[] partners = null)
    {
        // Passing null or nothing gives an empty array.
        SelectedPartners = partners ?? new UserCard[0];
    }
}
