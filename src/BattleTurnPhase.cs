/*
 * Replays the server's turn list one turn at a time. For each turn, playTurn builds a small task
 * queue that first checks for a team change and then hands the turn to the attacking side's
 * battler. That battler's completion callback calls playTurn again for the next turn, and onFinish
 * runs once the enumerator is used up. On teardown, finalize puts both battlers into their state
 * after the last turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>バトルの各ターン行動を行うフェイズ。</summary>
public class BattleTurnPhase : BattlePhase
{
	[SerializeField]
	private SsSprite ssChangeTeam = null;

	private List<NetworkModel.Turn> turnList;

	private TaskQueue changeTeamQueue;
	
	public override void Initialize(TaskQueue queue)
	{
		turnList = manager.Battle.turn.ToList();
	}

	public override void Play()
	{
		string turnBeginConey = MessageManager.GetMessage(MessageID.BattleConeyTurnBegin);
		showConey(turnBeginConey);
		battlePlayer.ShowConey = showConey;

		var enumerator = turnList.GetEnumerator();
		playTurn(enumerator, onFinish);
	}

	#region Private Methods

	private void playTurn(IEnumerator<NetworkModel.Turn> enumerator, Action callback)
	{
		// ターンプレイタスクをつくる
		TaskQueue queue = new TaskQueue();

		// ターンプレイ
		if (enumerator.MoveNext())
		{
			NetworkModel.Turn turn = enumerator.Current;

			// The team check runs before the attack; it either advances the queue at once or waits
			// for the team-change animation to end.
			queue.Enqueue(() => checkChangeTeam(queue, turn));
			queue.Enqueue(() =>
			{
				// Attacker 1 plays on the player's side; any other value plays on the enemy's
				// side.
				var side = turn.attacker == 1 ? battlePlayer : battleEnemy;
				side.PlayTurn(turn, () => playTurn(enumerator, callback));
			});

			queue.Start();
		}
		else
		{
			callback();
		}
	}

	private void checkChangeTeam(TaskQueue queue, NetworkModel.Turn turn)
	{
		// A team change happens on odd turns after the first, that is turns 3, 5, 7 and so on, and
		// never on turn 1 or on an even turn.
		bool didChange = turn.turnNum != 1 && turn.turnNum % 2 != 0;
		if (didChange)
		{
			battlePlayer.ChangeTeam(turn);
			battleEnemy.ChangeTeam(turn);
			// Stored so that onChangeTeamFinished, which only receives the sprite, can advance the
			// waiting queue.
			changeTeamQueue = queue;
			ssChangeTeam.AnimationFinished += onChangeTeamFinished;
			GameUtility.Replay(ssChangeTeam);
		} else
		{
			queue.Next();
		}
	}

	private void onChangeTeamFinished(SsSprite sprite)
	{
		// The handler removes itself, so the next team change does not run it twice.
		ssChangeTeam.AnimationFinished -= onChangeTeamFinished;
		changeTeamQueue.Next();
	}

	/// <summary>終了後の後処理。</summary>
	private void finalize()
	{
		// n is the turn number of the last entry in the list.
		var n = turnList.LastOrDefault().turnNum;
		// 防御で終わるパターンもあるので最終ターンに攻撃側ではなく、逆の側で取得する
		var playerTurn = turnList.LastOrDefault(t => t.attacker == 2);
		var enemyTurn = turnList.LastOrDefault(t => t.attacker == 1);
		if (playerTurn != null)
		{
            // enemyTurn is the last turn the player attacked; when there is none, playerTurn
            // itself is passed.
            battlePlayer.ToLastState(playerTurn.afterHp, n, enemyTurn??playerTurn);
		}
		if (enemyTurn != null)
		{
            battleEnemy.ToLastState(enemyTurn.afterHp, n, playerTurn??enemyTurn);
		}
	}

	#endregion

	#region BattlePhase Member Methods

	protected override void destroyAnimations()
	{
		finalize();
		battlePlayer.AbortTurn();
		battleEnemy.AbortTurn();
		Destroy(ssConey.gameObject);
		Destroy(coneyText.gameObject);
		Destroy(gameObject);
	}
	#endregion
}
