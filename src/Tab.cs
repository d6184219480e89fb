/*
 * A tab button owned by a TabManager. Initialize sets the normal and selected sprites, routes
 * clicks to Select, and registers toggleTabState as the first callback, so each selection marks
 * this tab as current. SetText shows the caption and raises the label the first time it is used.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts;

public class Tab : MonoBehaviour
{
    const float LabelPosYWithText = 10f;

    [SerializeField]
    private Button button;

    [SerializeField]
    private Image label;

    [SerializeField]
    private Text text;

    [SerializeField]
    private GameObject icon;

    private TabManager manager;

    public event System.Action callback;

    public void Initialize(TabManager manager, Sprite normalSprite, Sprite selectedSprite)
    {
        this.manager = manager;
        button.image.sprite = normalSprite;
        button.ChangeSpriteState(null, selectedSprite);
        button.onClick.AddListener(Select);
        AddDelegate(toggleTabState);
    }

    public void SetLabel(Sprite sprite)
    {
        Show();
        label.sprite = sprite;
        label.SetNativeSize();
    }

    public void SetText(string str)
    {
        if(!text.gameObject.activeSelf)
        {
            // The label is raised and the text enabled only on the first call; later calls just
            // replace the string.
            label.transform.SetLocalPositionY(LabelPosYWithText);
            text.gameObject.SetActive(true);
        }
        text.text = str;
    }

    public void ShowIcon()
    {
        icon.SetActive(true);
    }

    public void HideIcon()
    {
        icon.SetActive(false);
    }

    public void AddDelegate(System.Action action)
    {
        callback += action;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Select()
    {
        if(callback != null)
        {
            callback();
        }
    }

    private void toggleTabState()
    {
        // Every tab is made clickable again before this one is disabled, so only the selected tab
        // stays non-interactive.
        manager.Tabs.ForEach(t => t.button.interactable = true);
        button.interactable = false;
    }

    public void OnConnectionError()
    {
        this.toggleTabState();
    }
}
