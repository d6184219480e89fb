/*
 * Draws one day slot of the login bonus. Obtained days get the obtained frame and other days hide
 * the obtained mark. A given texture is shown as the icon, and the day number is always written.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ログインボーナスのアイコン
/// </summary>
public class PopupLoginBonusIcon : MonoBehaviour
{

    // アイコンの枠
    [SerializeField]
    private Image iconFrame;
    // アイコン獲得時の枠
    [SerializeField]
    private Sprite getIconFrameSprite;
    // アイコンの画像
    [SerializeField]
    private RawImage icon;
    // アイコン獲得済みマーク
    [SerializeField]
    private Image getMark;
    // ○日目の表示
    [SerializeField]
    private ImageString dayCount;

    /// <summary>
    /// 初期設定
    /// </summary>
    /// <param name="day">日数</param>
    /// <param name="obtained">獲得済みかどうか</param>
    /// <param name="iconImage">アイコン画像</param>
    public void Initialize(int day, bool obtained = false, Texture iconImage = null)
    {
        // 獲得済みかどうか
        if (obtained)
        {
            iconFrame.sprite = getIconFrameSprite;
        }
        else
        {
            // The obtained mark is only ever hidden here, so for obtained days it keeps the
            // prefab's state.
            getMark.gameObject.SetActive(false);
        }

        // アイコン表示？
        if (iconImage != null)
        {
            // With no texture, as for blank trailing slots, the icon object is left untouched.
            icon.texture = iconImage;
            icon.gameObject.SetActive(true);
        }
        dayCount.SetText(day);
    }
}
