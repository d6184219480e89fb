/*
 * When a spot is chosen, hides the tutorial pointer during the tutorial, stores the spot's scout
 * id in its load parameter and loads the scout scene.
 */
using Donuts;
public class SpotListManager : ListManagerBase<SpotListData,SpotScrollList>
{
    public override void OnDecide(SpotListData nodeData)
    {
        if(TutorialManager.Instance.InTutorial)
        {
            TutorialPointerManager.Instance.Hide();
        }
        nodeData.LoadParam.ScoutId = nodeData.Data.scoutId;
        SceneManager.Instance.LoadScene(Scene.Scout, nodeData.LoadParam);
    }
}
