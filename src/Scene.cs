/// <summary>
/// None is 0, so a default value names no scene.
/// </summary>
public enum Scene
{
    None,
    Title,           //タイトル
    MyPage,          //マイページ
    Scout,          //スカウト
    Battle,         //バトル
    LiveStage,      //ステージ/ライブ/ソロパフォーマンス
    Tutorial,       //チュートリアル
}
