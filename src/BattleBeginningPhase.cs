/*
 * Plays the opening animation that shows both leader cards. Initialize queues loading of each
 * leader's stand-up illustration and fills the two speech texts from each leader's Battle message.
 * Play then puts those textures into the sprite slots, replays the animation and shows or hides
 * each text at fixed frames. The queued loads must finish before Play runs, because Play reads the
 * texture fields that the load callbacks set. When the animation ends, the base class's onFinish
 * tears the phase down.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts;

public class BattleBeginningPhase : BattlePhase
{
	/// <summary>
	/// Animation frames at which the player's text and then the enemy's text are shown and hidden;
	/// each text stays visible for 21 frames (68 to 89, then 129 to 150).
	/// </summary>
	private enum EventFrame
	{
		ShowPlayerText = 68,
		HidePlayerText = 89,
		ShowEnemyText = 129,
		HideEnemyText = 150
	}

	/// <summary>
	/// Slots in the beginning animation whose textures are either replaced with a leader
	/// illustration or cleared for the speech balloons.
	/// </summary>
	private enum SsSpriteIndex
	{
		CharaMine = 7,
		CharaEnemy = 1,
		CharaMineSmall = 8,
		CharaEnemySmall = 2,
		PlayerBaloon = 5,
		EnemyBaloon = 9,
	}

	/// <summary>
	/// Image addresses passed to SetTextureOfImage for the shadow copy of each leader illustration.
	/// </summary>
	private readonly SsIndices PlayerCharaShadowIndex = new SsIndices(0, 6);
	private readonly SsIndices EnemyCharaShadowIndex = new SsIndices(10, 6);

	[SerializeField]
	private SsSprite ssBeginning = null;

	[SerializeField]
	private Text playerText = null;
	[SerializeField]
	private Text enemyText = null;

	private Texture2D playerLeaderImage;
	private Texture2D enemyLeaderImage;

	public override void Initialize(TaskQueue queue)
	{
		var playerMaster = manager.Battle.playerUnit.LeaderCardMaster;
		var enemyMaster = manager.Battle.enemyUnit.LeaderCardMaster;

		// The callbacks store the loaded textures for Play; both fields stay null until the queue
		// runs them.
		queue.EnqueueLoadTexture(playerMaster.GetStandUpIllustFileName(), t => playerLeaderImage = t);
		queue.EnqueueLoadTexture(enemyMaster.GetStandUpIllustFileName(), t => enemyLeaderImage = t);

		// The message list is indexed by message type, so every leader card needs an entry at the
		// Battle position.
		playerText.text = playerMaster.CardMessageMasterList[(int)CardMessageIndex.Battle].Message;
		enemyText.text = enemyMaster.CardMessageMasterList[(int)CardMessageIndex.Battle].Message;
	}

	public override void Play()
	{
		ssBeginning.gameObject.SetActive(true);

		// set texture
		ssBeginning.SetTextureAtIndex((int)SsSpriteIndex.CharaMine, playerLeaderImage);
		ssBeginning.SetTextureAtIndex((int)SsSpriteIndex.CharaMineSmall, playerLeaderImage);
		ssBeginning.SetTextureOfImage(PlayerCharaShadowIndex, playerLeaderImage);
		ssBeginning.SetTextureAtIndex((int)SsSpriteIndex.CharaEnemy, enemyLeaderImage);
		ssBeginning.SetTextureAtIndex((int)SsSpriteIndex.CharaEnemySmall, enemyLeaderImage);
		ssBeginning.SetTextureOfImage(EnemyCharaShadowIndex, enemyLeaderImage);
		// Assigning with = replaces any handler already on this sprite, so only this phase's
		// onFinish runs when the animation ends.
		ssBeginning.AnimationFinished = _ => onFinish();
		GameUtility.Replay(ssBeginning);
		// The balloon slots are cleared after the replay, and the speech is shown by the two Text
		// objects that the frame events below toggle.
		ssBeginning.SetTextureAtIndex((int)SsSpriteIndex.PlayerBaloon, null);
		ssBeginning.SetTextureAtIndex((int)SsSpriteIndex.EnemyBaloon, null);

		ssBeginning.AddFrameEvent((int)EventFrame.ShowPlayerText, () => playerText.gameObject.SetActive(true));
		ssBeginning.AddFrameEvent((int)EventFrame.HidePlayerText, () => playerText.gameObject.SetActive(false));
		ssBeginning.AddFrameEvent((int)EventFrame.ShowEnemyText, () => enemyText.gameObject.SetActive(true));
		ssBeginning.AddFrameEvent((int)EventFrame.HideEnemyText, () => enemyText.gameObject.SetActive(false));
	}

	/// <summary>
	/// Destroys the animation object and then this phase's own GameObject.
	/// </summary>
	protected override void destroyAnimations()
	{
		Destroy(ssBeginning.gameObject);
		Destroy(gameObject);
	}
}
