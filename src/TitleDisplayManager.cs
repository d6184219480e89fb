/*
 * Plays the title display effect. Activate hides the renderer, enables the effect object and sets
 * whether the circle part shows. It then queues loads of the title's text and icon textures onto
 * their sprite parts and replays the animation after both loads. Deactivate hides the effect
 * object.
 */
using UnityEngine;
using Donuts.Common;

/// <summary>
/// タイトル表示演出に必要な情報を入手するためのクラス
/// </summary>
public class TitleDisplayManager : SingletonMonoBehaviour<TitleDisplayManager>
{
  [SerializeField]
  private GameObject titleSsa;

  public bool IsReady { get; private set; }

  /// <summary> titleSsaのspriteComponent </summary>
  /// <remarks>arrange_file/title/ss_title.ssa のやつ。</remarks>
  private enum TitleSsSpriteIndex
  {
    Text = 1,
    Icon = 7,
    Circle = 12,
  }

  private SsSprite titleSpr;
  private MeshRenderer titleRend;

  private void Start()
  {
    this.titleSpr = this.titleSsa.GetComponent<SsSprite>();
    this.titleRend = this.titleSsa.GetComponent<MeshRenderer>();

    // Activate uses titleSpr and titleRend, which are set here, so it needs IsReady to be true
    // first.
    this.IsReady = true;
  }

  /// <summary>
  /// 変数を初期化し、タイトル表示演出を開始する
  /// </summary>
  public void Activate(Title titleId, int subId, bool hasCircle = true)
  {
    //テキストの読み込みに時間がかかるのでシーンを開始しておいて問題ない
    this.titleRend.enabled = false;
    this.titleSsa.SetActive(true);
    this.titleSpr.GetPart((int)TitleSsSpriteIndex.Circle).ForceShow(hasCircle);

    var task = new TaskQueue();
    // Example: titleId 3 with subId 2 loads text_title_3_2.png, while subId 0 loads
    // text_title_3.png; the icon file uses only titleId.
    task.EnqueueLoadTexture("text_title_" + (int)titleId + ( subId != 0 ? "_" + subId : string.Empty ) + ".png",
                            tex => this.titleSpr.SetTextureAtIndex((int)TitleSsSpriteIndex.Text, tex));
    task.EnqueueLoadTexture("icon_title_" + (int)titleId + ".png",
                            tex => this.titleSpr.SetTextureAtIndex((int)TitleSsSpriteIndex.Icon, tex));

    task.Enqueue(() =>
    {
      GameUtility.Replay(this.titleSpr, null);
    });

    task.Start();
  }

  /// <summary>
  /// タイトル演出を抑止する
  /// </summary>
  public void Deactivate()
  {
    this.titleSsa.SetActive(false);
  }
}
