/*
 * Carousel entry for choosing a background: it starts gray, turns white when picked up, and only a
 * tap while picked up reports the background id through onDecide.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SelectBackgroundNode : CarouselNode
{
  [SerializeField]
  private RawImage image;

  private NetworkModel.Background background;
  private Action<long> onDecide;

  public bool IsPickuped { get; private set; }

  public void Initiallize(TaskQueue queue, NetworkModel.Background background, Action<long> onDecide)
  {
    this.background = background;
    this.onDecide = onDecide;

    queue.EnqueueLoadTexture(background.filename, t => image.texture = t);
    // Each node starts not picked up until the carousel calls Pickup.
    RemovePickup();
  }

  public override void Pickup()
  {
    image.color = Color.white;
    IsPickuped = true;
  }

  public override void RemovePickup()
  {
    image.color = Color.gray;
    IsPickuped = false;
  }

  public void OnTap()
  {
    if (IsPickuped)
    {
      onDecide(background.id);
    }
  }
}
