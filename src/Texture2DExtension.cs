/*
 * Converts between Texture2D and Sprite, and resizes a texture in place by bilinear interpolation.
 * ToSprite centers the pivot. ToTexture2D copies out only the sprite's own pixels when the sprite
 * covers part of a larger texture. Resize builds a new pixel array at the new size and then writes
 * it back.
 */
using UnityEngine;

/// <summary>
/// Texture2Dに関するメソッドを拡張メソッドに追加
/// </summary>
public static class Texture2DExtension
{
    /// <summary>
    /// Texture2DをSprite型に変換する
    /// </summary>
    /// <param name="rect">指定すると、TextureをSprite化する際の指定領域を変更することができる（nullはTextureの範囲）</param>
    public static Sprite ToSprite(this Texture2D self, Rect? rect = null)
    {
        var _rect = rect ??  new Rect(0, 0, self.width, self.height);
        return Sprite.Create(self, _rect, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// SpriteをTexture2Dに変換する<br />
    /// スプライトアトラスに対応
    /// </summary>
    public static Texture2D ToTexture2D(this Sprite self)
    {
        Texture2D texture;

        // スプライトアトラスに対応
        if (self.rect.width != self.texture.width)
        {
            // A width different from the texture's means the sprite is a region of a shared
            // texture, so its pixels are copied into a new texture the size of the rect.
            texture = new Texture2D((int)self.rect.width, (int)self.rect.height);
            var colors = self.texture.GetPixels(
                (int)self.textureRect.x, (int)self.textureRect.y,
                (int)self.textureRect.width, (int)self.textureRect.height);
            texture.SetPixels(colors);
            texture.Apply();
        }
        else
        {
            // The sprite's own texture object is returned, not a copy.
            texture = self.texture;
        }

        return texture;
    }

    /// <summary>Texture2Dのサイズを指定した比率に設定</summary>
    /// <remarks>線形補完計算してサイズ変更</remarks>
    public static void Resize(this Texture2D tex, float rate)
    {
        var newWidth = (int)(tex.width * rate);
        var newHeight = (int)(tex.height * rate);
        var pixels = tex.GetPixels();
        var subPixels = new Color[newWidth * newHeight];
        // Source step per output pixel. For example, width 100 at rate 0.5 gives newWidth 50 and a
        // step of 99/50 = 1.98.
        var coefs_x = 1 / ((float)newWidth / (tex.width - 1));
        var coefs_y = 1 / ((float)newHeight / (tex.height - 1));
        var width = tex.width;
        for (int y = 0; y < newHeight; y++)
        {
            var oldArrayYIndex = (int)Mathf.Floor(y * coefs_y);
            var oldArrayYIndexWidth = oldArrayYIndex * width;
            var oldArrayYIndexPlus1Width = (oldArrayYIndex + 1) * width;
            for (int x = 0; x < newWidth; x++)
            {
                var oldArrayXIndex = (int)Mathf.Floor(x * coefs_x);
                // The fractional source position is the blend weight between two neighboring
                // columns, and rows are weighted the same way.
                var blend_x = x * coefs_x - oldArrayXIndex;
                subPixels[y * newWidth + x] = Color.LerpUnclamped(
                    Color.LerpUnclamped(pixels[oldArrayYIndexWidth + oldArrayXIndex],
                                        pixels[oldArrayYIndexWidth + oldArrayXIndex + 1],
                                        blend_x),
                    Color.LerpUnclamped(pixels[oldArrayYIndexPlus1Width + oldArrayXIndex],
                                        pixels[oldArrayYIndexPlus1Width + oldArrayXIndex + 1],
                                        blend_x),
                    (y + 0.0f) * coefs_y - oldArrayYIndex);
            }
        }
        // Texture2D.Resize does not keep the pixels, so the blended array is set afterwards and
        // applied.
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(subPixels);
        tex.Apply();
    }
}
