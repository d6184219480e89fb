/*
 * Shows one fever time result row. ChangeData fills the label, the count and the icon texture,
 * then UpdateData picks the frame sprite from IsPoint.
 */
using UnityEngine;
using UnityEngine.UI;

using Donuts;

/// <summary>
/// ListManager controller for FeverTimeResultNode.uGUI.
/// </summary>
public class FeverTimeResultNode : ListNodeBase<FeverTimeResultListData, FeverTimeResultListManager, FeverTimeResultScrollList>
{
    [SerializeField]
    Text iconName = null;

    [SerializeField]
    Text getNumber = null;

    [SerializeField]
    RawImage iconImage = null;

    [SerializeField]
    Sprite pointFrame = null;
    [SerializeField]
    Sprite numberFrame = null;

    protected void Start()
    {
        UpdateData();
    }

    public override void ChangeData(int dataId, IListData iData)
    {
        Data = (FeverTimeResultListData)iData;
        var data = Data;
        // The texture arrives through a callback, which checks it against the captured data. A
        // node reused for another row in the meantime then keeps its new icon.
        ResourceManager.Instance.LoadTexture(Data.ImagePath, (tex) => { if (ReferenceEquals(Data, data)) iconImage.texture = tex; });
        iconName.text = Data.IconName;
        getNumber.text = Data.GetNumber.ToString();
        DataId = dataId;

        UpdateData();
    }

    public override void UpdateData()
    {
        if (Data != null)
        {
            if (listManager != null)
            {
                // Point rewards get pointFrame and item rewards get numberFrame. Nothing changes
                // while the node has no list manager.
                uiBaseImage.sprite = Data.IsPoint ? pointFrame : numberFrame;
            }
        }
    }
}
