/*
 * Builds the character library screen: a carousel with one node per character master entry, sorted
 * by SortName, and a filter combo that hides non-matching nodes. A decide button and a tap on the
 * picked-up character both open the character detail sub-scene. The load parameter restores the
 * carousel index and filter on return. Before leaving, the current values are written back through
 * ChangeBackParameter. Nodes are created in the server response callback, and the screen starts
 * once initTask drains.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// State restored when coming back to the library: the picked carousel index and the active filter.
/// </summary>
public class LibraryLoadParameter : ISceneLoadParameter
{
    public int PickupIndex { get; set; }

    public ComboType FilterType { get; set; }
}

public class LibraryManager : SubSceneBase
{
    [SerializeField]
    private ComboBox filter;

    [SerializeField]
    private LibraryPickupChara pickupChara;

    [SerializeField]
    private ButtonGroupManager buttonGroupManager;

    [SerializeField]
    private Carousel carousel;

    [SerializeField]
    private LibraryNode nodeBase;

    public CommandButton DecideButton { get; private set; }

    protected override Title title { get { return Title.Library; } }

    private void Start()
    {
        var param = SceneManager.Instance.LoadParameter as LibraryLoadParameter;
        // On a first visit there is no parameter, so the filter defaults to All and PickupIndex to
        // 0.
        if (param == null)
        {
            param = new LibraryLoadParameter()
            {
                FilterType = ComboType.All
            };
        }

        LibraryNode[] nodes = null;

        // Saves the current index and filter as the back parameter before loading, so returning
        // from the character scene restores them.
        Action goLibraryCharacter = () =>
        {
            param.PickupIndex = carousel.PickupIndex;
            param.FilterType = filter.Item.Type;
            SceneManager.Instance.ChangeBackParameter(param);

            var node = carousel.PickupNode as LibraryNode;
            var newParam = new LibraryCharacterLoadParameter(node.Master);

            SceneManager.Instance.LoadSubScene(SubScene.LibraryCharacter, newParam);
        };

        buttonGroupManager.AddButtonGroup(initTask, button =>
        {
            DecideButton = button;
            button.ChangeType(Title.Library, CommandButton.Type.Decide);
            button.ButtonTapped += button.PlayAnimation;
            button.AfterAnimation += () =>
            {
                // If the load is aborted, the decide button is shown again.
                SceneManager.Instance.OnAbortLoad += button.Show;
                goLibraryCharacter();
            };
        });

        //-------------------_PickupChara押下処理
        pickupChara.Button.onClick.AddListener(() =>
        {
            // Acts like the decide button only while it is enabled; LibraryNode.Pickup disables it
            // for characters that have no library info.
            if (DecideButton.IsEnabled)
            {
                goLibraryCharacter();

                SoundManager.Instance.PlaySE(SE.ButtonTap);
            }
        });
        //-------------------_PickupChara押下処理

        filter.Initialize(ComboCategory.LibraryFilter, param.FilterType);
        filter.OnItemChange += item =>
        {
            var func = item.GetNameFilter();

            // nodes is a captured local, so this reads the array assigned later in the response
            // callback.
            nodes.ForEach(n =>
            {
                n.gameObject.SetActive(func(n.Master));
            });

            // The visible set has changed, so the side previews are cleared and the carousel jumps
            // back to the first node.
            pickupChara.Left.color = Color.clear;
            pickupChara.Right.color = Color.clear;
            carousel.MovePickup(Carousel.MoveDir.First);
        };

        var req = makeSceneRequest<NetworkModel.ResLibraryMain>();
        req.OnSuccess += res =>
        {
            var func = filter.Item.GetNameFilter();

            // Create nodes.
            nodes = CharacterMaster.Load().OrderBy(m => m.SortName).Select(chara =>
            {
                var node = Instantiate(nodeBase);
                // info is null for characters absent from the server list; LibraryNode shows those
                // as secret.
                var info = res.libraryCharacterList.FirstOrDefault(c => c.characterId == chara.CharacterId);
                node.Initialize(this, initTask, chara, info);

                node.gameObject.SetActive(func(chara));
                return node;
            }).ToArray();

            // Queued after the texture loads that each node.Initialize enqueued, so the carousel
            // is set up only once those have run.
            initTask.Enqueue(
                () =>
                {
                    carousel.Initialize(nodes, param.PickupIndex);

                    carousel.OnMoveEnd += pickupChara.MoveEnd;

                    // pickupChara.MoveEndを実行して左右見切れないようにする
                    initTask.Next();
                });

            StatusBar.CreateInstance(initTask, status =>
            {
                status.transform.SetParent(this.transform, false);
                status.AddItem(StatusItem.Type.CollectedIdol, res.userLibraryNum, res.totalLibraryNum);
            });

            // Runs the queued init tasks and then starts the screen.
            startTask();
        };
        StartCoroutine(req.Connect());
    }
}
