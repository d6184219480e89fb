/// <summary>
/// None is zero, and Max, at five, follows the four skill effects.
/// </summary>
public enum SkillType
{
    None,           //手動で処理するので必要
    AddEvaluation,  // +n表示 
    AddScorePoint,
    AddLifePoint,
    AddExtraPoint,  //追加フィーバーゲージ
    Max,
}
