/*
 * Shows a collection item's name and held count, taken from its master record and the user data.
 * It then loads the item image and calls onFinish once the image is set.
 */
using Donuts;
using Donuts.Network;
using UnityEngine;
using UnityEngine.UI;

public class PopupCollectItemInfomation : MonoBehaviour
{

    //アイテムの画像
    [SerializeField]
    private RawImage itemImage;

    //アイテム名
    [SerializeField]
    private Text nameText;

    //アイテム数
    [SerializeField]
    private Text numText;

    //データ、変数をセットする
    public void SetData(NetworkModel.UserCollectionItem data, System.Action onFinish)
    {

        CollectionItemMaster itemMaster = CollectionItemMaster.GetByPK(data.collectionItemId);

        //アイテム名、アイテム数、画像
        nameText.text = itemMaster.CollectionItemName;
        // The text is set before the image arrives, so only the image waits on the download.
        numText.text = data.retentionNum.ToString();

        //画像のダウンロード
        ResourceManager.Instance.LoadTexture(itemMaster.GetItemFileName(), delegate (Texture2D t)
        {
            itemImage.texture = t;
            onFinish();
        });
    }
}
