/*
 * Shows a full-screen background texture on a canvas RawImage and toggles a separate triangles
 * object. The RawImage is cached only in Start, which then sets IsReady, so callers should wait
 * for IsReady before calling SetBackground.
 */
using Donuts.Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>背景管理</summary>
public class BackgroundManager : SingletonMonoBehaviour<BackgroundManager>
{
    [SerializeField]
    private GameObject triangSsa;

    [SerializeField]
    private GameObject bgCanvas;

    private RawImage bgRaw;

    public bool IsReady { get; private set; }

    private void Start()
    {
        this.bgRaw = this.bgCanvas.GetComponent<RawImage>();
        this.IsReady = true;
    }

    public void SetBackground(Background name, System.Action callback = null)
    {
        // None clears the texture but still activates the canvas and runs the callback at once.
        if (name == Background.None)
        {
            this.bgRaw.texture = null;
            this.bgCanvas.SetActive(true);
            if (callback != null)
            {
                callback();
            }

            return;
        }

        // Every other value is turned into a file name and loaded through the string overload.
        this.SetBackground(BackgroundExt.GetFileName(name), callback);
    }

    public void SetBackground(string fileName, System.Action callback = null)
    {
        // The canvas is activated and the callback run inside the load callback, so both happen
        // only after the texture is assigned.
        ResourceManager.Instance.LoadTexture(
            fileName,
            (Texture2D tex) =>
                {
                    this.bgRaw.texture = tex;
                    this.bgCanvas.SetActive(true);
                    if (callback != null)
                    {
                        callback();
                    }
                },
            1f);
    }

    public void ActivateTriangles()
    {
        this.triangSsa.SetActive(true);
    }

    public void DeactivateTriangles()
    {
        this.triangSsa.SetActive(false);
    }

    public void ActivateBackground()
    {
        this.bgCanvas.SetActive(true);
    }

    public void DeactivateBackground()
    {
        this.bgCanvas.SetActive(false);
    }
}
