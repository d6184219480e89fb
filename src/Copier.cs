/*
 * Uses reflection to copy each readable, non-indexed public property of one object onto the
 * writable property of the same name on another. Names with no writable match are skipped, and a
 * type mismatch makes SetValue throw.
 */
using System.Reflection;

// プロパティをコピーする
// - リフレクション利用のコストは高い
public class Copier
{
  public static void CopyProperty(object from, object to)
  {
    var toType = to.GetType();

    foreach (var fromProperty in from.GetType().GetProperties())
    {
      // 取得不可か、パラメータがあるなら処理しない
      if (!fromProperty.CanRead || fromProperty.GetIndexParameters().Length > 0)
      {
        continue;
      }

      // もしも書き込めなければ処理しない
      var toProperty = toType.GetProperty(fromProperty.Name);
      if (toProperty == null || !toProperty.CanWrite)
      {
        continue;
      }

      // コピーする
      toProperty.SetValue(to, fromProperty.GetValue(from, null), null);
    }
  }
}
