/*
 * Builds the scout map screen. On start it loads the background and requests either normal or
 * legend map data from the server. It then places a city icon on the map panel for each city it
 * shows, and each enabled city placed overwrites zoomPosition. The panel later zooms to that spot.
 * Tapping a city opens an area list popup, which a per-city setter fills. A first-time city
 * animation locks navigation until it finishes, and may reload the map in legend mode to reveal a
 * newly opened legend.
 */
using Donuts;
using Donuts.Network;
using System;
using System.Linq;
using UnityEngine;

public class MapManager : SubSceneBase
{
    /// <summary>
    /// A city whose scoutRatio equals this value gets the star type, which is checked before the
    /// plain clear flag.
    /// </summary>
    private const long CompleteScoutRatio = 100L;
    private const int ShowListAnimationFinishFrame = 30;
    /// <summary>
    /// Texture slots in the legend cut-in and window animations that receive the boss illustration.
    /// </summary>
    private const int CutinCharaIndex = 5;
    private const int WindowCharaIndex = 2;
    
    [SerializeField]
    private MapButtons mapButtons;
    [SerializeField]
    private MapPanel mapPanel;
    [SerializeField]
    private UnitCity cityBase;
    [SerializeField]
    private AreaBGAnimation showListAnimation;
    [SerializeField]
    private UnityEngine.UI.Button popupCover;

    /// <summary>
    /// When true, a first-time city animation outside the tutorial records which episode to share
    /// and track.
    /// </summary>
    public static bool CheckTwitterShare = false;
    /// <summary>
    /// showCities sets this, and the start task only sends the clear event and share when it is
    /// above zero.
    /// </summary>
    public int TwitterEpisodeId;
    private MapLoadParameter param;
    private Vector3 zoomPosition;
    /// <summary>
    /// Highest scoutId across every city and area of the normal response, used to find the legend
    /// that opens next.
    /// </summary>
    private long maxScoutId;

    [SerializeField]
    private SsSprite legendAnimeCutin, legendAnimeWindow;

    protected override Background background
    {
        get { return Background.None; }
    }

    protected override Title title
    {
        get { return param.Kind == ScoutKind.Legend ? Title.Legend : Title.Stage; }
    }

    protected override bool titleHasCircle
    {
        get { return false; }
    }

    protected override bool hasTriangles
    {
        get { return false; }
    }

    protected override Title firstViewId
    {
        get { return Title.None; }
    }

    public UnityEngine.UI.Button PopupCover
    {
        get { return popupCover; }
    }

    void Start()
    {
        // The loader must pass a MapLoadParameter; its kind decides the title, background and
        // which request is made.
        param = SceneManager.Instance.LoadParameter as MapLoadParameter;
        mapPanel.SetBackground(initTask, param.Kind);

        if (param.Kind != ScoutKind.Legend)
            connectNormal();
        else
            connectLegend();
    }

    private Vector3 getPosition(ScoutMapIconMaster icon)
    {
        // Icon coordinates are doubled, then half the panel size is subtracted, which moves the
        // origin from the top-left to the centre with y pointing up. For a 2048x1024 panel, an
        // icon at (100, 50) lands at (-824, 412).
        return new Vector3(icon.CoordinateX * 2 - mapPanel.Size.x / 2.0f, -(icon.CoordinateY * 2) + mapPanel.Size.y / 2.0f, 0.0f);
    }

    private UnitCity showCity(ScoutMapIconMaster icon, CityType type, Action callback = null)
    {
        Vector3 position = getPosition(icon);
        // Disabled cities never become the zoom target, so the panel centres on the last enabled
        // city placed.
        if (type != CityType.Disabled)
            zoomPosition = position;

        UnitCity newCity = Instantiate(cityBase);
        newCity.transform.localPosition = position;
        newCity.transform.SetParent(mapPanel.transform, false);
        newCity.CreateCity(initTask, icon.CityId, type, callback);

        return newCity;
    }

    private Action showList(Action<AreaListPopup> dataSetter)
    {
        // The popup is built only when the returned action runs, that is, when the city is tapped.
        return () =>
        {
            // Input stays blocked until the list animation ends and the popup starts its tween.
            InputBlocker.Instance.Block();
            BasePopUp<AreaListPopup>.CreateInstance((popup) =>
            {
                if (!TutorialManager.Instance.InTutorial)
                {
                    // The cover is shared by every city's popup, so its old listeners are cleared
                    // before this popup's close handler is added.
                    popupCover.onClick.RemoveAllListeners();
                    popupCover.onClick.AddListener(() =>
                    {
                        popup.HideImmediately();
                        SoundManager.Instance.PlaySE(SE.ButtonTap);
                    });

                    popup.OnClose += () =>
                    {
                        showListAnimation.gameObject.SetActive(false);
                        popupCover.gameObject.SetActive(false);
                    };
                }

                showListAnimation.Show(() =>
                {
                    InputBlocker.Instance.Release();
                    popup.StartChildTween();
                });

                dataSetter(popup);
            }, PopUpAlphaType.Light);
        };
    }

    private void connectNormal()
    {
        var request = makeSceneRequest<NetworkModel.ResSelectScout>( );
        request.OnSuccess += (res) =>
        {
            // Nested maximum over every scout of every area of every city; an empty city, area or
            // scout list makes Max throw, so the response must hold at least one of each.
            maxScoutId = res.cityList.Select(c => c.areaList.Select(a => a.scoutList.Select(s => s.scoutId).Max()).Max()).Max();
            // The count is the highest region number plus one, so regions are taken to start at
            // zero.
            int regionCount = res.cityList.Select(c => c.Region).Max() + 1;
            if (param.Kind == ScoutKind.Normal)
            {
                // Wraps a region stepped one past either end: with three regions, -1 becomes 2 and
                // 3 becomes 0. Values below -regionCount stay negative, since C# % keeps the sign
                // of the left operand.
                param.Region = (param.Region + regionCount) % regionCount;
            }

            mapButtons.SetData(param, res, maxScoutId, regionCount > 1);
            Returner.Instance.OnBackButtonTapped += () =>
            {
                SceneManager.Instance.LoadScene(Scene.MyPage);
            };

            // Only cities of the current kind and region are placed; the result tells whether a
            // first-time animation will play.
            bool haveNewAnime = showCities(res.cityList
                    .Where(c => c.scoutKind == (int)param.Kind && c.Region == param.Region).ToArray());

            // Registered after the cities are placed, so zoomPosition already holds the last
            // enabled city's position.
            startTask(() =>
            {
                if (TutorialManager.Instance.InTutorial)
                {
                    TutorialManager.Instance.PlayADV();
                }

                mapPanel.AnimateMap(zoomPosition);

                if (TwitterEpisodeId > 0)
                {
                    TrackEpisodeClear(TwitterEpisodeId);
                    SNSManager.ScenarioClearTwitterShare(TwitterEpisodeId);
                }

                // Back navigation and map buttons stay off until onNewAnimationFinished restores
                // them or reloads the map.
                if (haveNewAnime)
                {
                    Returner.Instance.Deactivate();
                    mapButtons.ToggleButtons(false);
                }
            });
        };

        StartCoroutine(request.Connect());
    }

    private void TrackEpisodeClear(int episodeId)
    {
        // The event number is one below the id passed in: an id of 5 sends Episode4Clear.
        episodeId--;
        string eventName = string.Format("Episode{0}Clear", episodeId);
        PartyTrackEventSender.SendEvent(eventName);
    }


    /// <summary>
    /// 都市とそのエリアの表示
    /// </summary>
    /// <param name="cities">都市情報配列</param>
    private bool showCities(NetworkModel.City[] cities)
    {
        // Set only when a first-time animation plays outside the tutorial; the caller uses it to
        // lock navigation.
        bool lockBackButton = false;

        foreach (var city in cities)
        {
            CityType cityType = CityType.Next;
            // The Event kind marks a limited event city; it is labelled as such whatever its progress
            // and also gets a remaining-time display below.
            if (city.scoutKind == (int)ScoutKind.Event)
            {
                cityType = CityType.SpecialEvent;
            }
            else if (city.scoutRatio == CompleteScoutRatio)
            {
                cityType = CityType.ClearStar;
            }
            else if (city.clearFlg)
            {
                cityType = CityType.Clear;
            }
            else if (city.areaList.All(area => area.progress == 0))
            {
                string key = "city" + city.cityId;
                if (SaveManager.GetInt(key, 0) == 0)
                {
                    cityType = CityType.NewWithAnime;

                    // The seen flag is written only outside the tutorial, so during the tutorial
                    // the animation plays again on every visit.
                    if (!TutorialManager.Instance.InTutorial)
                    {
                        lockBackButton = true;

                        if (MapManager.CheckTwitterShare)
                        {
                            // TwittterClear
                            TwitterEpisodeId = MasterBase<ScoutScenarioMaster>.Find(m => m.CityId == city.cityId).EpisodeId - 1;
                        }

                        SaveManager.SetInt(key, 1);
                    }
                }
                else
                {
                    cityType = CityType.New;
                }
            }

            // Each popup setter captures this iteration's city, so a tap fills the list with that
            // city's data.
            UnitCity cityUnit = showCity(ScoutMapIconMaster.GetByPK(city.cityId), cityType, showList(popup => popup.SetData(city, this)));
            cityUnit.CityID = city.cityId;
            // Only first-time cities report back when their animation and follow-up scenario end.
            if (cityType == CityType.NewWithAnime)
            {
                cityUnit.OnAnimationFinished += onNewAnimationFinished;
            }

            if (city.scoutKind == (int)ScoutKind.Event)
            {
                cityUnit.SetRemainingTime(initTask, city.limitTime);
            }
        }

        return lockBackButton;
    }

    private void onNewAnimationFinished()
    {
        // Looks for a legend that opens at the scout just below the highest one and whose
        // OpenLegendIds is the string "0".
        var legend = MasterBase<LegendMaster>.Find(m => m.OpenScoutId == maxScoutId - 1 && m.OpenLegendIds == "0");
        if (legend != null)
        {
            // A match reloads the map in legend mode, where NewLegendId triggers the reveal
            // animation.
            var param = new MapLoadParameter(ScoutKind.Legend);
            param.NewLegendId = legend.LegendId;
            SceneManager.Instance.LoadSubScene(SubScene.Map, param);
        }
        else
        {
            // No new legend: re-enable the navigation that connectNormal switched off.
            Returner.Instance.ActivateBackButton();
            Returner.Instance.ActivateMyPageButton();
            mapButtons.ToggleButtons(true);
        }
    }

    private void connectLegend()
    {
        var request = makeSceneRequest<NetworkModel.ResLegendStageMain>( );
        request.OnSuccess += (res) =>
        {
            // Every legend map icon is placed whether or not the user has legends there, so locked
            // cities still appear.
            foreach (var city in MasterBase<ScoutMapIconMaster>.FindAll(m => m.ScoutKind == (int)ScoutKind.Legend))
            {
                var cityLegends = res.userLegendList.Where(l => l.Master.CityId == city.CityId).ToArray();
                if (cityLegends.Any())
                {
                    // Copied to a local so the tap closure keeps this city's name.
                    string cityName = city.CityName;
                    // A city counts as cleared as soon as any of its legends has scenarioFlg set.
                    var type = cityLegends.Any(l => l.scenarioFlg) ? CityType.Clear : CityType.New;
                    showCity(city, type, showList(popup => popup.SetData(cityName, cityLegends, this)));
                }
                else
                {
                    // Disabled cities get no tap action and do not move the zoom target.
                    showCity(city, CityType.Disabled);
                }
            }

            startTask(() =>
            {
                if (param.NewLegendId != 0)
                {
                    // First throws if the response lacks the legend named by NewLegendId.
                    playLegendAnime(res.userLegendList.First(l => l.legendId == param.NewLegendId));
                }
                else if (res.userLegendList.Length > 0)
                {
                    mapPanel.AnimateMap(zoomPosition);
                    AdvPlayer.CheckFirstView((int)Title.Legend);
                }
                else
                {
                    // With no legends the map neither zooms nor unlocks dragging; only a message
                    // is shown.
                    SimplePopup.OkMessageWindow(MessageID.LegendStageNotExist);
                }
            });
        };

        StartCoroutine(request.Connect());
    }

    private void playLegendAnime(NetworkModel.UserLegend legend)
    {
        // Input stays blocked through both animations until the cut-in finishes.
        InputBlocker.Instance.Block();

        var bossCardFileName = CardMaster.GetByPK(legend.BossMaster.BossId).GetStandUpIllustFileName();
        ResourceManager.Instance.LoadTexture(bossCardFileName, (tex) =>
        {
            var cityIcon = ScoutMapIconMaster.GetByPK(legend.Master.CityId);
            // The city's panel-local position is scaled by the panel's x scale before it is used
            // as the window's world position.
            legendAnimeWindow.transform.position = getPosition(cityIcon) * mapPanel.transform.localScale.x;
            legendAnimeWindow.gameObject.SetActive(true);
            legendAnimeWindow.SetTextureAtIndex(WindowCharaIndex, tex);
            // The window's end starts the cut-in, and the cut-in's end hands control back to the
            // map.
            legendAnimeWindow.AnimationFinished += (anime) =>
            {
                legendAnimeCutin.gameObject.SetActive(true);
                legendAnimeCutin.SetTextureAtIndex(CutinCharaIndex, tex, true);
            };
            legendAnimeCutin.AnimationFinished += (anime) =>
            {
                Destroy(legendAnimeWindow.gameObject);
                InputBlocker.Instance.Release();
                mapPanel.AnimateMap(zoomPosition);
                AdvPlayer.CheckFirstView((int)Title.Legend);
            };
        });
    }
}
