/*
 * One carousel entry for a character. It loads the stand-up illustration and, when picked up,
 * shows the name, nickname and age, or secret placeholder text. It also enables or disables the
 * manager's decide button. Every frame it paints its texture onto the left or right preview image
 * of the pick-up area, fading with distance.
 */
using Donuts;
using UnityEngine;
using UnityEngine.UI;

public class LibraryNode : CarouselNode
{
    [SerializeField]
    private RawImage image;
    /// <summary>
    /// Applied to the image only for characters without library info; Initialize clears it for
    /// known characters.
    /// </summary>
    [SerializeField]
    private Material material;
    [SerializeField]
    private LibraryPickupChara pickupChara;
    [SerializeField]
    private GameObject infoNew;
    [SerializeField]
    private Text infoName;
    [SerializeField]
    private Text infoValue;

    private LibraryManager manager;
    private NetworkModel.LibraryCharacter info;
    private Transform targetTrans;
    private Transform selfTrans;

    public CharacterMaster Master { get; private set; }

    private void Start()
    {
        targetTrans = pickupChara.transform;
        selfTrans = transform;
    }

    private const float DistMax = 205.9f;
    private const float HideDist = 50;
    private void Update()
    {
        var selfPosX = selfTrans.position.x;
        var dist = selfPosX - targetTrans.position.x;
        var distAbs = Mathf.Abs(dist);

        // The node's own image is hidden while it sits within 50 units of the pick-up center.
        image.enabled = distAbs > HideDist;

        // Within 205.9 units, alpha is 1 minus distance over 205.9; at 103 units that is about
        // 0.5. A negative distance means the node is left of center, so it drives the Left image.
        if (distAbs < DistMax)
        {
            var chara = dist < 0 ? pickupChara.Left : pickupChara.Right;

            chara.texture = image.texture;
            chara.material = material;
            chara.color = new Color(1, 1, 1, 1 - distAbs / DistMax);
        }
    }

    public void Initialize(LibraryManager manager, TaskQueue task, CharacterMaster master, NetworkModel.LibraryCharacter info)
    {
        this.manager = manager;
        this.info = info;
        Master = master;

        task.EnqueueLoadTexture(CardMaster.GetStandUpIllustFileName(master.CharaNormalImageId), tex =>
        {
            image.texture = tex;
        });

        if (info != null)
        {
            // Known characters draw with no special material.
            material = null;
        }

        image.material = material;
    }

    public override void Pickup()
    {
        if (info == null)
        {
            infoNew.SetActive(false);
            infoName.text = MessageManager.GetMessage(MessageID.LibrarySecretName);
            infoValue.text = MessageManager.GetMessage(MessageID.LibrarySecretNickName) + "\n" + MessageManager.GetMessage(MessageID.LibrarySecretAge);
            // Secret characters can't be opened, so the decide button is disabled.
            manager.DecideButton.Disable();
        }
        else
        {
            infoNew.SetActive(info.newFlg);
            infoName.text = Master.CharacterName;
            infoValue.text = Master.Nickname + "\n" + MessageManager.GetMessage(MessageID.LibraryAge, Master.Age);
            manager.DecideButton.Enable();
        }
    }
}
