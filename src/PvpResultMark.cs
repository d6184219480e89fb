/*
 * Shows the win or lose sprite at native size, raised by half its height. A draw leaves the mark
 * untouched, and only a win enables the two effect images.
 */
using Donuts;
using UnityEngine;
using UnityEngine.UI;

public class PvpResultMark : MonoBehaviour
{
    [SerializeField]
    Image main;
    [SerializeField]
    Sprite win;
    [SerializeField]
    Sprite lose;
    [SerializeField]
    Image[] effects;
    public void SetData(MatchResult result)
    {
        if (result == MatchResult.Draw)
        {
            return;
        }
        var sprite = result == MatchResult.Win ? win : lose;
        main.sprite = sprite;
        main.SetNativeSize();
        main.transform.AddPositionY(sprite.rect.height / 2);
        if (result == MatchResult.Win)
        {
            effects[0].enabled = effects[1].enabled = true;
        }
    }
}
