using UnityEngine;
using UnityEngine.UI;
using Donuts;

/// <summary>
/// Result of a draw, for both EventResult and LastSupply: the drawn cards of its
/// GachaResultLoadParameter with their names and new marks, and the server's message. Back goes
/// to the gacha at the banner drawn from. In the tutorial the result leads to its end.
/// </summary>
public class EventResultManager : SubSceneBase
{
    [SerializeField]
    private RawImage cardBase;

    [SerializeField]
    private Text message;

    [SerializeField]
    private Button backButton;

    protected override bool isOldDesign { get { return false; } }

    private void Start()
    {
        var param = SceneManager.Instance.LoadParameter as GachaResultLoadParameter;

        // The cards were preloaded by the gacha menu, so each holds its master and texture.
        foreach (var card in param.Cards)
        {
            var node = Instantiate(cardBase) as RawImage;
            node.transform.SetParent(cardBase.transform.parent, false);
            node.texture = card.Texture;
            node.transform.Find("cardName").GetComponent<Text>().text = card.Master.CardName;
            node.transform.Find("newMark").gameObject.SetActive(card.newFlg);
        }
        cardBase.gameObject.SetActive(false);
        message.text = param.PopupMessage;

        backButton.AddCancelSE();
        backButton.onClick.AddListener(() => SceneManager.Instance.Back(new GachaLoadParameter(param.BannerIndex)));

        // The tutorial's draw plays its step's story and then ends the tutorial.
        startTask(() =>
        {
            if (TutorialManager.Instance.InTutorial)
            {
                TutorialManager.Instance.PlayADV(TutorialManager.Instance.EndTutorial);
            }
        });
    }
}
