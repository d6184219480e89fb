using UnityEngine;

/// <summary>
/// Holds the AutoPlay flag that the debug panel's toggle sets; the log, panel and color methods
/// have empty bodies.
/// </summary>
public static class Debugger
{
  public static bool AutoPlay = false;

  private static DebuggerObject obj;

  static Debugger()
  {
  }

  public static void Initialize()
  {
  }

  public static void Log(object text)
  {
  }

  public static void Panel(object text)
  {
  }

  public static void SetColor(Color c)
  {
  }
}
