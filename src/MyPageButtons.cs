/*
 * Wires the my page navigation buttons and pulses two highlight images for low-level players.
 * Initialize binds each button to its sub-scene through the manager, and the legend boss and scout
 * buttons both open the map with different scout kinds. It also binds the menu button to the
 * manager's menu. Reload starts the pulse on the live and scout highlights while the player's
 * level is below EmphasisLimit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MyPageButtons : MonoBehaviour
{
	private const float Speed = 1f;

	private const float ScaleMax = 1f;
	private const float AlphaMax = 0.7f;
	private const float AlphaRate = 1.5f;

	private const int EmphasisLimit = 10;

	[SerializeField]
	private Button produceLesson;
	[SerializeField]
	private Button unit;
	[SerializeField]
	private Button battleStage;
	[SerializeField]
	private Button legendBoss;
	[SerializeField]
	private Button liveStage;
	[SerializeField]
	private Button gacha;
	[SerializeField]
	private Button scout;

	[SerializeField]
	private Button menu;

	[SerializeField]
	private Image livePulse;
	[SerializeField]
	private Image scoutPulse;

	public void Initialize(MyPageManager manager)
	{
		manager.SetMoveScene(produceLesson, SubScene.ProduceLesson);
		manager.SetMoveScene(unit, SubScene.UnitSelect);
		manager.SetMoveScene(battleStage, SubScene.BattleStage);
		manager.SetMoveScene(legendBoss, SubScene.Map, new MapLoadParameter(ScoutKind.Legend, -1));
		manager.SetMoveScene(liveStage, SubScene.SongSelect);
		manager.SetMoveScene(gacha, SubScene.Gacha);
		manager.SetMoveScene(scout, SubScene.Map, new MapLoadParameter(ScoutKind.Normal, -1));

		menu.AddTapSE();
		menu.onClick.AddListener(manager.Menu.Show);
	}

	public void Reload()
	{
		if (Player.Instance.UserStatus.level < EmphasisLimit)
		{
			livePulse.gameObject.SetActive(true);
			scoutPulse.gameObject.SetActive(true);
			StartCoroutine(pulsateButton(livePulse));
			StartCoroutine(pulsateButton(scoutPulse));
		}
	}

	private IEnumerator pulsateButton(Image target)
	{
		while (true)
		{
			// Each cycle lasts Speed seconds while rate goes from 0 to 1. Scale grows from 1 to 1
			// + ScaleMax, which is 2 here, and alpha drops from 0.7 by 1.5 per unit of rate,
			// reaching 0 near rate 0.47. The cycle then waits Speed seconds and restarts.
			for (float t = 0; t < Speed; t += Time.deltaTime)
			{
				var rate = t / Speed;

				target.transform.localScale = (Vector2.one * (1f + ScaleMax * rate));
				target.canvasRenderer.SetAlpha(AlphaMax - AlphaRate * rate);

				yield return null;
			}

			yield return new WaitForSeconds(Speed);
		}
	}
}
