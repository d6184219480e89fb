/*
 * Drives an HP bar by scaling its transform's x axis to hp / maxHp, mirrored for the player side,
 * over ten frames per change, and can jump straight to the battler's current HP.
 */
using UnityEngine;

public class BattleHpGauge : MonoBehaviour
{
    [SerializeField]
    Battler battler;

    [SerializeField]
    FrameTween tween;

    const int AnimationFrame = 10;

    int direction;
    long maxHp;
    long prevHp;

    public void SetUp(Battler.Type type, long maxHp)
    {
        this.maxHp = maxHp;

        direction = type == Battler.Type.Player ? -1 : 1;
        tween.StartTween();
    }

    /// <summary>
    /// prevHp is updated at once, so a call made mid-animation starts from the new target; the
    /// first call starts from 0, since SetUp never sets prevHp.
    /// </summary>
    public void Animate(long hp)
    {
        StartCoroutine(animate(prevHp, hp));
        prevHp = hp;
    }

    System.Collections.IEnumerator animate(long prevHp, long hp)
    {
        for (var i = 1; i <= AnimationFrame; ++i)
        {
            var h = Mathf.Lerp(prevHp, hp, (float)i / AnimationFrame);

            transform.SetLocalScaleX(h / maxHp * direction);

            yield return null;
        }
    }

    public void SkipAnimation()
    {
        StopAllCoroutines();
        tween.SkipTween();
        transform.SetLocalScaleX((float)battler.Hp / maxHp * direction);
    }
}
