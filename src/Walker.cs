using System;
using Donuts.Datas;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 1人の歩行者のクラス
/// </summary>
public class Walker : MonoBehaviour
{
	/// <summary>
	/// スクリーンサイズ高さ
	/// </summary>
	private const float ScreenSizeY = 500.0f;

	/// <summary>
	/// y方向オフセット値（地面位置調整用）
	/// </summary>
	private const float OffsetY = -104.166664f;

	/// <summary>
	/// 乗算値
	/// </summary>
	private const float MulY = 2f;

	/// <summary>
	/// 補正値
	/// </summary>
	private const float Ofs = 86f;

	/// <summary>
	/// 基準の高さ
	/// </summary>
	private const float BaseY = 111.799995f;

	/// <summary>
	/// 上下動の振幅
	/// </summary>
	private const float AmplitudeY = 8f;

	/// <summary>
	/// 半円
	/// </summary>
	private const float HalfCircle = 180f;

	/// <summary>
	/// 円
	/// </summary>
	private const float Cirle = 360f;
	
	/// <summary>
	/// walkerのImage参照
	/// </summary>
	[SerializeField]
	private RawImage walkerImage;

	/// <summary>
	/// 上下動間隔
	/// </summary>
	[SerializeField, Header("上下動間隔")]
	private int stepFrame;

	/// <summary>
	/// 反転しているか
	/// </summary>
	private bool isReverse;

	/// <summary>
	/// 移動速度
	/// </summary>
	private float speed;

	/// <summary>
	/// speedによる移動量
	/// </summary>
	private Vector3 deltaPosition;

	/// <summary>
	/// 移動の差分
	/// </summary>
	private Vector3 speedDelta;

	/// <summary>
	/// 動いているか
	/// </summary>
	private bool isMoving;

	/// <summary>
	/// 最初の位置
	/// </summary>
	private Vector3 defaultPos;

	/// <summary>
	/// アクティブかどうか
	/// </summary>
	private bool isAlive;

	/// <summary>
	/// インデックス
	/// </summary>
	private float index;

	/// <summary>
	/// 削除のポジション
	/// </summary>
	private Transform[] delPoints;

	/// <summary>
	/// フレームカウント
	/// </summary>
	private int curFrame;
	/// <summary>
	/// 角度
	/// </summary>
	private float degree;

	/// <summary>
	/// 初期化処理
	/// </summary>
	/// <param name="animMaster"></param>
	/// <param name="lineMaster"></param>
	/// <returns></returns>
	public void Initialize(ScoutAnimePictMaster animMaster, ScoutAnimeLineMaster lineMaster, Texture walkerImg, Transform[] delPoints)
	{
		stepFrame = animMaster.StepFrame;

		walkerImage.texture = walkerImg;
		this.delPoints = delPoints;

		walkerImage.SetNativeSize();
		if (animMaster.IsInMidair != (int)AnimePictStateType.InMidair)
		{
			// Ground and air walkers mirror the same line height around BaseY; with BottomY 200, a
			// ground walker sits at -(95.83 * 2) + 111.8, about -79.9.
			float posY = -((lineMaster.BottomY + OffsetY) * MulY) + BaseY;
			transform.SetPositionY(posY);
		}
		else
		{
			float posY = ((lineMaster.BottomY + OffsetY) * MulY) + BaseY;
			transform.SetPositionY(posY);
		}

		// The resting height is kept so the bob in Update always swings around it.
		defaultPos = transform.position;

		// Walkers right of centre face left and move left; the rest move right.
		if (transform.position.x > 0)
		{
			transform.SetLocalScaleX(-1);
			isReverse = true;
		}
		else
		{
			transform.SetLocalScaleX(1);
			isReverse = false;
		}

		// Multiplied by 60 because speed is applied per second with deltaTime, so the master speed
		// reads per frame at 60 fps.
		speed = UnityEngine.Random.Range(animMaster.MinSpeed, animMaster.MaxSpeed) * lineMaster.Scale * 60.0f;
		deltaPosition = Vector3.zero;
		isMoving = true;
		isAlive = true;
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		if (isMoving && isAlive)
		{
			// 移動方向
			var direction = !isReverse ? Vector3.right : Vector3.left;

			// 移動量
			var deltaPos = direction * speed * Time.deltaTime;

			// 角度の計算
			if (stepFrame > 0)
			{
				// A positive stepFrame makes a half sine each stepFrame frames, so the figure only
				// rises; a negative one makes a full sine with up and down.
				degree = HalfCircle / stepFrame * (curFrame % stepFrame);
			}
			else if(stepFrame < 0)
			{
				degree = Cirle / stepFrame * (curFrame % stepFrame);
			}

			// 上下動の計算
			deltaPosition.y = AmplitudeY * Mathf.Sin(degree * Mathf.PI / HalfCircle);

			// ポジションの変更
			transform.position = new Vector3(transform.position.x + deltaPos.x,
																			deltaPosition.y + defaultPos.y,
																			transform.position.z);
			// 削除ポイントにあったならば
			if (transform.position.x > delPoints[(int)PointPos.Delete1].position.x || transform.position.x < delPoints[(int)PointPos.Delete2].position.x)
			{
				reset();
			}
			curFrame++;
		}
	}

	/// <summary>
	/// リセット
	/// </summary>
	private void reset()
	{
		curFrame = 0;
		isAlive = false;
		gameObject.SetActive(false);
		transform.position = Vector3.zero;
		// Moves the walker back up out of its line object, under the line's parent.
		transform.SetParent(transform.parent.parent, false);
		walkerImage.SetNativeSize();
	}

	/// <summary>
	/// 移動を止める
	/// </summary>
	public void MovePause()
	{
		isMoving = false;
	}

	/// <summary>
	/// 移動を開始する
	/// </summary>
	public void MoveStart()
	{
		isMoving = true;
	}
}
