/*
 * Counts nested Block calls on one input-blocking object, which stays active while the count is
 * positive. Release undoes one call and never goes below zero, while ForceRelease clears them all.
 * The debug button shows red while input is blocked and white when it is free.
 */
using UnityEngine;

public class InputBlocker : MonoBehaviour
{
  public static InputBlocker Instance
  {
    get;
    private set;
  }

  private int blockCount;

  public bool IsBlocking
  {
    get
    {
      return (blockCount > 0);
    }
  }

  private void Awake()
  {
    Instance = this;
    ForceRelease();
  }

  public void Block()
  {
    gameObject.SetActive(true);
    blockCount++;

    // テストの動作確認時に使いやすいようにデバッグメニューボタンを赤くしておく
    Debugger.SetColor(Color.red);
  }

  public void Release()
  {
    if (blockCount > 0)
    {
      blockCount--;
    }

    if (blockCount == 0)
    {
      gameObject.SetActive(false);
      Debugger.SetColor(Color.white);
    }
  }

  public void ForceRelease()
  {
    gameObject.SetActive(false);
    blockCount = 0;
    Debugger.SetColor(Color.white);
  }
}
