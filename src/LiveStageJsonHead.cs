using Donuts.Datas;

/// <summary>
/// Base for chart lists read from JSON; the indexer reads the loaded array directly.
/// </summary>
public abstract class LiveStageJsonHead<T>
{
  protected LiveStageJsonHead() { }

  [JsonField]
  public T[] _datalist { get; private set; }
  public T this[int i] { get { return _datalist[i]; } }
}

public static class EvaluationExtension
{
  public static bool IsConnected(this Evaluation self)
  {
    // Depends on enum order: Great and every value above it keep the combo.
    return self >= Evaluation.Great;
  }
}
