/*
 * Base for character-level mail entries. The constructor looks up the character by id to get the
 * title and sort reading. PreLoad queues that character's card image, so image id 12 loads
 * card_chara_00012.png.
 */
using UnityEngine;
using Donuts;

public abstract class BaseScenarioMailListData : ScenarioListData
{
	private const string FileNameBase = "card_chara_{0:D5}.png";
	protected CharacterMaster characterMaster;
	protected ScenarioListManager listManager;

	public BaseScenarioMailListData(long id, ScenarioListManager listManager)
	{
		this.listManager = listManager;

		characterMaster = CharacterMaster.GetByPK(id);

		Id = id;
		Number = string.Empty;
		Title = characterMaster.CharacterName;
		Ruby = characterMaster.SortName;
		VoiceMaster = null;
	}

	public override bool IsMail { get { return true; } }

	/// <summary>
	/// Index of the manager's last tab, where subclasses put the list they expand into.
	/// </summary>
	protected int lastIndex { get { return listManager.TabCount - 1; } }

	public override void PreLoad(TaskQueue queue)
	{
		var fileName = string.Format(FileNameBase, characterMaster.CharaNormalImageId);
		queue.EnqueueLoadTexture(fileName, t => { ScreenShot = t; });
	}
}
