/*
 * Moves pooled passers-by along ground and air lines on the scout screen. Initialize loads the
 * picture and line masters and stores a finish callback. SetData splits the configured IDs into
 * walkers and flyers and loads their pictures one by one, and its final step sizes the pool and
 * calls SpawnWalker. SpawnWalker places a random first batch, starts a loop that may add one every
 * 0.1 seconds, and fires the callback. Pause, start and reset act on that loop and on active
 * pooled objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Donuts;
using Donuts.Datas;
using UnityEngine;

/// <summary>
/// 通行人をスカウト画面内で動かすためのクラス
/// </summary>
public class ScoutWalkerManager : MonoBehaviour
{
	// 空中ラインのマスターID
	private const int AirLineNumber = 4;

	/// <summary>
	/// 人の出現率
	/// </summary>
	private readonly int WalkerRate = 90;

	/// <summary>
	/// 判定する最大値
	/// </summary>
	private const int DecideMaxRate = 100;

	/// <summary>
	/// 通行人のプレハブ
	/// </summary>
	[Header("通行人プレハブ")]
	[SerializeField]
	private GameObject walkerPrefab;

	/// <summary>
	/// 地上ライン
	/// </summary>
	[Header("地上表示位置")]
	[SerializeField]
	private GameObject[] groundLines;

	/// <summary>
	/// 空ライン
	/// </summary>
	[Header("空中表示位置")]
	[SerializeField]
	private GameObject[] airLines;

	/// <summary>
	/// 生成位置
	/// </summary>
	[Header("生成位置")]
	[SerializeField]
	private Transform[] spawnPos;

	/// <summary>
	/// 削除位置
	/// </summary>
	[SerializeField, Header("削除位置")]
	private Transform[] deletePos;

	/// <summary>
	/// 人のオブジェクトプール
	/// </summary>
	private Pool poolOfWalker;

	/// <summary>
	/// ScoutManager
	/// </summary>
	private ScoutManager scoutManager;

	/// <summary>
	/// 設定マスター
	/// </summary>
	private ScoutSettingMaster scoutSettingMaster;

	/// <summary>
	/// オブジェクトにつけるIDカウンター
	/// </summary>
	private int cnt = 0;

	/// <summary>
	/// スポーンを行うコルーチン
	/// </summary>
	private IEnumerator spawnCoroutine;

	/// <summary>
	/// スポーン感覚
	/// </summary>
	private readonly float WalkerSpawnTime = 0.1f;

	/// <summary>
	/// スカウトアニメピクトマスターデータ
	/// </summary>
	private List<ScoutAnimePictMaster> scoutAnimePictMaster;

	/// <summary>
	/// スカウトアニメラインマスターデータ
	/// </summary>
	private List<ScoutAnimeLineMaster> scoutAnimeGroundLineMaster, scoutAnimeAirLineMaster;

	/// <summary>
	/// 歩く人のIDデータ
	/// </summary>
	private List<int> walker, flyer;

	/// <summary>
	/// 地面に使っているようのデータ
	/// </summary>
	private List<int> usedGroundLine, usedAirLine;

	/// <summary>
	/// 出現率
	/// </summary>
	private float repopRate;

	/// <summary>
	/// 歩く人の画像入れ
	/// </summary>
	private Dictionary<int, Texture> walkerImages;

	/// <summary>
	/// 設定マスターに入っているID情報
	/// </summary>
	private int[] walkerIDs, lineIDs;

	/// <summary>
	/// 終了時のコールバック
	/// </summary>
	private Action onFinish;

	/// <summary>
	/// 初期化処理
	/// </summary>
	/// <param name="manager"></param>
	public void Initialize(ScoutManager manager, Action callback)
	{
		scoutManager = manager;
		walkerImages = new Dictionary<int, Texture>();
		scoutAnimePictMaster = new List<ScoutAnimePictMaster>();
		scoutAnimeGroundLineMaster = new List<ScoutAnimeLineMaster>();

		// マスターデータのロード
		scoutAnimePictMaster = ScoutAnimePictMaster.Load();
		// A line master ID equal to AirLineNumber is the only air line and every other ID counts
		// as ground; SetData splits the configured line IDs by the same rule.
		scoutAnimeGroundLineMaster = ScoutAnimeLineMaster.FindAll(m => m.Id != AirLineNumber);
		scoutAnimeAirLineMaster = ScoutAnimeLineMaster.FindAll(m => m.Id == AirLineNumber);
		onFinish = callback;
	}

	/// <summary>
	/// データをセットする
	/// </summary>
	public void SetData()
	{
		walker = new List<int>();
		flyer = new List<int>();
		usedGroundLine = new List<int>();
		usedAirLine = new List<int>();

		scoutSettingMaster = scoutManager.Master.SettingMaster;
		poolOfWalker = Pool.GetObjectPool(walkerPrefab);

		// 地上のラインオブジェクトのスケールを設定する
		setLineObjectScale(groundLines, scoutAnimeGroundLineMaster);
		
		// 空中のラインオブジェクトのスケールを設定する
		setLineObjectScale(airLines, scoutAnimeAirLineMaster);

		// Each queued step runs only after the previous one calls Next, so the image loads happen
		// one at a time and the final setup step runs after all of them.
		var task = new TaskQueue();

		// ウォーカーの分別
		walkerIDs = textSplitter(scoutSettingMaster.AnimePictIds);
		foreach (int id in walkerIDs)
		{
			if (ScoutAnimePictMaster.GetByPK(id).IsInMidair == (int)AnimePictStateType.InMidair)
			{
				flyer.Add(id);
			}
			else
			{
				walker.Add(id);
			}
		}

		// 使用するラインIDの分別
		lineIDs = textSplitter(scoutSettingMaster.AnimeLineIds);
		foreach (int id in lineIDs)
		{
			if (id != AirLineNumber)
			{
				usedGroundLine.Add(id);
			}
			else
			{
				usedAirLine.Add(id);
			}
		}

		// ウォーカーの画像読み込み
		foreach (int i in walkerIDs)
		{
			var num = i;
			// The master list is indexed at ID minus one, so ID n must sit at position n-1; ID 3
			// reads element 2. Only the file name without its extension is kept and looked up
			// under Scout.
			string fileName = System.IO.Path.GetFileNameWithoutExtension(scoutAnimePictMaster[num - 1].ImageName);
			string imagePath = System.IO.Path.Combine("Scout", fileName);
			task.Enqueue(() =>
			{
				ResourceManager.Instance.LoadFromResources<Texture2D>(imagePath, (tex) =>
				{
					// A repeated ID loads twice but keeps only the first texture and reports it.
					// Next is called either way, so the queue keeps moving.
					if (!walkerImages.ContainsKey(num))
					{
						walkerImages.Add(num, tex);
					}
					else
					{
						Debugger.Panel("同じIDが既に存在しています");
					}
					task.Next();
				});
			});
		}

		// 残りの表示オブジェクトをセットして準備を終了する
		task.Enqueue(() =>
		{
			// The pool limit and respawn threshold come from the setting master. The prepared
			// count is clamped to the limit so the first batch in SpawnWalker stays below it.
			poolOfWalker.maxCount = scoutSettingMaster.AnimePictMaxCount;
			repopRate = scoutSettingMaster.AnimePictRepopRate;

			if (poolOfWalker.prepareCount > poolOfWalker.maxCount)
			{
				poolOfWalker.prepareCount = poolOfWalker.maxCount;
			}

			SpawnWalker();
		});

		task.Start();
	}

	/// <summary>
	/// 表示ラインのスケールを変更
	/// </summary>
	/// <param name="lineObj"></param>
	/// <param name="lineMaster"></param>
	private void setLineObjectScale(GameObject[] lineObj, List<ScoutAnimeLineMaster> lineMaster)
	{
		// Scene lines and master entries are paired by position, so the i-th line gets the i-th
		// master scale. A null entry leaves that line's scale as it was.
		int i = 0;
		foreach (var line in lineObj)
		{
			if (lineMaster[i] != null)
			{
				line.transform.SetLocalScale(lineMaster[i].Scale);
			}
			i++;
		}
	}

	/// <summary>
	/// テキストを分割して配列にして返す
	/// </summary>
	/// <param name="text"></param>
	/// <returns>rtn</returns>
	private int[] textSplitter(string text)
	{
		// Splits on commas and parses each part. A part that is not an integer logs an error and
		// leaves 0 in its slot, so "1,x,3" gives [1, 0, 3].
		string[] strAry = text.Split(',');
		int[] rtn = new int[strAry.Length];

		for (int i = 0; i < strAry.Length; i++)
		{
			int num;
			bool flag = int.TryParse(strAry[i], out num);
			if (flag)
			{
				rtn[i] = num;
			}
			else
			{
				Debug.LogError("データの区切りが正しくありません.");
			}
		}
		return rtn;
	}

	/// <summary>
	/// スタートと同時に最初に生成する人
	/// </summary>
	public void SpawnWalker()
	{
		// 最初に生成する人の数
		int num = UnityEngine.Random.Range(0, poolOfWalker.prepareCount);
		// The integer Range excludes its maximum, so with prepareCount 5 the first batch has 0 to
		// 4 walkers.
		for (int i = 0; i < num; i++)
		{
			createWalker(isFirst : true);
		}

		// ゲーム起動時から立ち上げるコルーチンのセット
		spawnCoroutine = spawn();
		// The enumerator is kept so StartMoveWalkers and PauseMoveWalkers stop and resume this
		// same loop instead of making a new one.
		StartCoroutine(spawnCoroutine);

		// コール
		if (onFinish != null)
		{
			onFinish();
		}
	}

	/// <summary>
	/// 通行人を生成する
	/// </summary>
	/// <returns></returns>
	private IEnumerator spawn()
	{
		while (true)
		{
			// A walker is added when the random value in [0,1] is at least repopRate, so a higher
			// rate means fewer spawns. With repopRate 0.3, about 70% of the 0.1-second ticks add
			// one.
			if (repopRate <= UnityEngine.Random.value)
			{
				createWalker();
			}
			yield return new WaitForSeconds(WalkerSpawnTime);
		}
	}

	/// <summary>
	/// この人のポジションを取得する
	/// </summary>
	/// <returns></returns>
	private float getPositionX(bool isFirst = false)
	{
		// For the first batch, X is an integer from -width up to width minus one, since the
		// integer Range excludes its maximum. Later walkers start at one of the two spawn points
		// with equal chance.
		int width = ScreenManager.Width / 2 ;
		if (isFirst)
		{
			return UnityEngine.Random.Range(-width, width);
		}
		return (UnityEngine.Random.value < 0.5f ? spawnPos[(int)PointPos.Spawn1] : spawnPos[(int)PointPos.Spawn2]).position.x;
	}

	/// <summary>
	/// 歩く人の生成
	/// </summary>
	private void createWalker(bool isFirst = false)
	{
		// プールから歩く人を抽出
		GameObject walkerObj = poolOfWalker.GetInstance();

		// When the pool returns an object named dummy, no walker is placed and the name counter
		// does not advance.
		if (walkerObj.name == "dummy")
		{
			return;
		}

		walkerObj.name = "Walker" + cnt;
		cnt++;

		// 人の立ち位置のX座標
		float posX = getPositionX(isFirst);

		// 人 or 鳥
		int num = UnityEngine.Random.Range(0, DecideMaxRate);
		// A roll of 0 to 99 below WalkerRate (90) picks a ground walker, so a roll of 89 gives a
		// walker and 90 gives a flyer. With no walker IDs the roll is forced to 100, so a flyer is
		// chosen. With no flyer IDs it is forced to 0, so a walker is chosen.
		if (!walker.Any())
		{
			num = DecideMaxRate;
		}
		else if (!flyer.Any())
		{
			num = 0;
		}

		bool isHuman = num < WalkerRate;

		setWalkerData(isHuman, walkerObj, posX);
	}

	/// <summary>
	/// 歩く人のデータをセットする
	/// </summary>
	/// <param name="isHuman"></param>
	/// <param name="walkerObj"></param>
	/// <param name="posX"></param>
	/// <returns></returns>
	private void setWalkerData(bool isHuman, GameObject walkerObj, float posX)
	{
		// 人ならば
		int imageIndex;
		int lineIndex;
		Texture tex;
		var walkerEntity = walkerObj.GetComponent<Walker>();
		// The line index is drawn from the count of configured lines, then used as a position in
		// the scene line array and in the line master list. Both must hold that many entries, in
		// matching order.
		if (isHuman)
		{
			// ウォーカーのIDの配列から持ってくる
			imageIndex = UnityEngine.Random.Range(0, walker.Count);
			tex = walkerImages[walker[imageIndex]];

			// 地面から持ってくる
			lineIndex = UnityEngine.Random.Range(0, usedGroundLine.Count);
			walkerObj.transform.SetParent(groundLines[lineIndex].transform, false);
		}

		// フライヤーならば
		else
		{
			// フライヤーのIDの配列から持ってくる
			imageIndex = UnityEngine.Random.Range(0, flyer.Count);
			tex = walkerImages[flyer[imageIndex]];

			// 空中から持ってくる
			lineIndex = UnityEngine.Random.Range(0, usedAirLine.Count);
			walkerObj.transform.SetParent(airLines[lineIndex].transform, false);
		}
		// X is set after reparenting, so it is applied under the new parent. Walker.Initialize
		// then reads this X and faces left when it is above 0.
		walkerObj.transform.SetPositionX(posX);

		if (isHuman)
		{
			walkerEntity.Initialize(scoutAnimePictMaster[walker[imageIndex] - 1], scoutAnimeGroundLineMaster[lineIndex], tex, deletePos);
		}
		else
		{
			walkerEntity.Initialize(scoutAnimePictMaster[flyer[imageIndex] - 1], scoutAnimeAirLineMaster[lineIndex], tex, deletePos);
		}
	}

	/// <summary>
	/// 通行人のスポーンを終了させる
	/// </summary>
	public void PauseMoveWalkers()
	{
		StopCoroutine(spawnCoroutine);

		// スポーン済みの人間について、移動を終了させる
		var oldWalkers = poolOfWalker.PooledObjectList;
		foreach (var walkerObj in oldWalkers)
		{
			if (walkerObj.activeSelf)
			{
				var walker = walkerObj.GetComponent<Walker>();
				walker.MovePause();
			}
		}
	}

	/// <summary>
	/// 通行人のスポーンを開始させる
	/// </summary>
	public void StartMoveWalkers()
	{
		// Passing the stored enumerator resumes the spawn loop where it paused. SpawnWalker must
		// have run first, because it creates that enumerator.
		StartCoroutine(spawnCoroutine);
		
		// スポーン済みの人間について、移動を開始させる
		var oldWalkers = poolOfWalker.PooledObjectList;
		foreach (var walkerObj in oldWalkers)
		{
			if (walkerObj.activeSelf)
			{
				var walker = walkerObj.GetComponent<Walker>();
				walker.MoveStart();
			}
		}
	}

	/// <summary>
	/// 通行人のリセットを行う
	/// </summary>
	public void ResetData()
	{
		// Stops spawning, empties the ID lists and loaded images, and resets the name counter.
		// SetData builds the lists again.
		StopCoroutine(spawnCoroutine);
		Destroy(poolOfWalker);
		walker.Clear();
		flyer.Clear();
		usedGroundLine.Clear();
		usedAirLine.Clear();
		walkerImages.Clear();
		cnt = 0;
	}
}
