/*
 * Carries the item production response and the card's master data into the result sub-scene, which
 * reads them back from SceneManager.LoadParameter.
 */
using NetworkModel;

public class ItemProduceResultLoadParameter : ISceneLoadParameter
{
    public ResItemProduceResult Response { get; private set; }

    public CardMaster Master { get; private set; }

    public ItemProduceResultLoadParameter(ResItemProduceResult res, CardMaster master)
    {
        Response = res;
        Master = master;
    }
}
