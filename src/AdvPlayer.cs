/*
 * Plays a scripted scene one page at a time, with text, speaker names, backgrounds, characters,
 * effects, sound, movies, titles and choices. CreateInstance loads the script text, builds the
 * prefab and an AdvScriptAnalyzer, then hands the player to a callback, which is expected to call
 * Play. Each page runs playPage, then playImage, playEffectPhase and playMoviePhase, and then
 * either a title, a subtitle or playFramePhase. Performer events then lead into playWaitPhase,
 * which either shows a choice or calls playWaitFrame to advance or wait for a tap. The shared
 * fields mode, isAuto and endTag decide how taps, buttons and events move between pages.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class AdvPlayer : MonoBehaviour
{
    [SerializeField]
    RawImage baseImage = null;

    [SerializeField]
    Button screenButton = null;

    [SerializeField]
    AdvControlButtonManager buttonControl = null;

    [SerializeField]
    Image speedIcon = null;

    [SerializeField]
    AdvPerformer performer = null;

    [SerializeField]
    Sprite fasrForwardMark = null;

    [SerializeField]
    Sprite autoMark = null;

    /// <summary>
    /// Assigned by CreateInstance; Play reads it, so Play must not run before CreateInstance's
    /// callback.
    /// </summary>
    AdvScriptAnalyzer analyzer;
    /// <summary>
    /// Play primes this with one MoveNext; after that, only playNextPage advances it.
    /// </summary>
    IEnumerator<AdvPage> enumerator;
    AdvPage currentPage;
    /// <summary>
    /// Starts at FastForward, the enum's zero value, until Awake calls changeMode(Standby); because
    /// the mode differs, that call does take effect.
    /// </summary>
    Mode mode;
    bool isAuto;
    AdvLogListPopup logListPopup;
    string cueName;
    string originalBgm;
    bool isPlayOriginalBgm;
    SkipType skipType;
    /// <summary>
    /// During fast forward, effects in this list still run; every other effect is skipped straight
    /// to playMoviePhase.
    /// </summary>
    readonly List<AdvPage.EffectType> noSkipEffects = new List<AdvPage.EffectType>
    {
        AdvPage.EffectType.CrossFade,
        AdvPage.EffectType.FilterGray,
        AdvPage.EffectType.FilterSepia,
    };
    public bool AutoDestroy = true;
    /// <summary>
    /// A non-empty value means a search is in progress; playPage skips pages until one whose End
    /// equals it.
    /// </summary>
    string endTag = string.Empty;

    enum Mode
    {
        FastForward,
        TextRunning,
        Standby,
        InTransition,
        SearchTag,
        Waiting,
    }

    public enum SkipType
    {
        Normal,
        HasRecollection,
    }

    public event System.Action Finish;
    /// <summary>
    /// These are frame counts for performer.WaitForFrame; TitleSEPlayTime is in seconds and is used
    /// by waitTitleSE.
    /// </summary>
    const int TitleWaitFrame = 70;
    const int FastForwardFrame = 4;
    const int AutoFrame = 40;
    const float TitleSEPlayTime = 1.7f;

    void Awake()
    {
        // In fast forward the full text is shown at once; otherwise the mode becomes TextRunning,
        // so that a screen tap calls ShowText.
        performer.OnTextAnimationFinished += () =>
        {
            if (mode == Mode.FastForward)
            {
                performer.ShowText();
            }
            else
            {
                changeMode(Mode.TextRunning);
            }
        };

        // Either event ends the page's display step, and playWaitPhase then decides between a
        // choice and a wait.
        performer.OnTextCloseAnimationFinished += playWaitPhase;
        performer.OnTextUpdate += playWaitPhase;

        // A title or subtitle end waits on the page then current, unless that page has a voice.
        performer.OnTitleAnimationFinished += () =>
        {
            if (currentPage.Voice == null)
            {
                performer.WaitForFrame(TitleWaitFrame, InputBlocker.Instance.Release);
                currentPage.SetWaitFrame(TitleWaitFrame);
                playWaitFrame();
            }
        };

        // Because mode starts as FastForward, this sets Standby and hides the speed icon, since
        // isAuto is still false.
        changeMode(Mode.Standby);
        buttonControl.SkipButton.onClick.AddListener(skipButtonCallback);
        buttonControl.FastForwardButton.onClick.AddListener(fastForwardButtonCallback);
        buttonControl.AutoButton.onClick.AddListener(autoButtonCallback);
        buttonControl.LogButton.onClick.AddListener(logButtonCallback);
    }

    void OnDestroy()
    {
        // Releases the cue loaded in CreateInstance, and brings back the BGM that Play recorded
        // when enableAfterBgm was true.
        SoundManager.Instance.UnLoadCue(cueName);

        if (isPlayOriginalBgm)
        {
            SoundManager.Instance.PlayBGM(originalBgm, false);
        }

        SoundManager.Instance.StopSE();
        SleepTimeManager.Instance.SystemSetting();
    }

    void skipButtonCallback()
    {
        // Fast forward and auto are turned off before the confirmation is shown; on Yes,
        // finishPlayer runs.
        endFastForward();
        toggleAuto(false);

        BasePopUp<SimplePopup>.CreateInstance(popup =>
        {
            MessageID message = MessageID.ScenarioSkipConfirm;

            if (skipType == SkipType.HasRecollection)
            {
                message = MessageID.ScenarioSkipConfirmWithRecollection;
            }

            popup.AddTitle();
            popup.AddTopInformation(message);
            popup.AddButton(CanvasButton.Type.Yes, () =>
            {
                popup.HideImmediately();
                finishPlayer();
            }, CanvasButton.Type.No, null, false, false);
        }, PopUpAlphaType.Light);
    }

    void fastForwardButtonCallback()
    {
        // SearchTag is set while a choice is on screen, so the button does nothing until a choice
        // is picked.
        switch (mode)
        {
            case Mode.FastForward:
                endFastForward();
                break;
            case Mode.SearchTag:
                break;
            default:
                toggleAuto(false);
                // Auto is turned off first, so that only the fast-forward icon shows; the next
                // page then starts at once.
                changeMode(Mode.FastForward);
                SleepTimeManager.Instance.NeverSleep();
                playNextPage();
                break;
        }
    }

    void autoButtonCallback()
    {
        endFastForward();
        toggleAuto(!isAuto);

        // In Standby the current page has finished and is waiting for a tap, so the player moves
        // on right away. If auto was just turned on while Waiting, toggleAuto has already advanced
        // the page.
        if (mode == Mode.Standby)
        {
            playNextPage();
        }
    }

    void logButtonCallback()
    {
        toggleAuto(false);
        endFastForward();
        logListPopup.Show();
    }

    void screenButtonCallback()
    {
        // While the text window is closed, a tap only reopens it and does not act on the page.
        if (buttonControl.IsClosed)
        {
            buttonControl.OpenTextWindow();
            return;
        }

        switch (mode)
        {
            case Mode.FastForward:
                changeMode(Mode.Standby);
                playNextPage();
                break;
            case Mode.TextRunning:
                performer.ShowText();
                break;
            case Mode.Waiting:
                // A tap advances a Waiting page only when the page has a voice and auto is off.
                // Without a voice, the tap falls through to toggleAuto(false) below, which stops
                // the wait and sets Standby, so the next tap advances.
                if (!string.IsNullOrEmpty(currentPage.Voice) && !isAuto)
                {
                    playNextPage();
                }

                break;
            case Mode.Standby:
                playNextPage();
                break;
        }

        // This runs after the mode action, so any tap also ends auto mode.
        toggleAuto(false);
    }

    /// <summary>
    /// Undoes the pause that Play's close handler made when it stopped performer coroutines.
    /// Standby restarts the current page's wait, fast forward advances, and an auto wait starts
    /// over.
    /// </summary>
    void textWindowOpenCallback()
    {
        if (mode == Mode.Standby)
        {
            playWaitFrame();
            return;
        }

        if (mode == Mode.FastForward)
        {
            playNextPage();
            return;
        }

        if (isAuto && mode == Mode.Waiting)
        {
            playWaitFrame();
        }
    }

    void toggleAuto(bool isEnabled)
    {
        isAuto = isEnabled;
        // The sprite is set even when auto is being turned off; only the active state controls
        // whether the icon is seen.
        speedIcon.sprite = autoMark;
        speedIcon.gameObject.SetActive(isEnabled);

        if (isEnabled)
        {
            SleepTimeManager.Instance.NeverSleep();
        }
        else
        {
            SleepTimeManager.Instance.SystemSetting();
        }

        if (mode == Mode.Waiting)
        {
            // While a voice is playing, the voice-end callback in playVoice decides whether to
            // advance.
            if (!string.IsNullOrEmpty(currentPage.Voice))
            {
                return;
            }

            if (isEnabled)
            {
                playNextPage();
            }
            else
            {
                // Stopping the performer cancels the pending WaitForFrame, and mode is then set
                // directly to Standby, so a tap is needed to advance.
                performer.StopAllCoroutines();
                mode = Mode.Standby;
            }
        }
    }

    void endFastForward()
    {
        // This does something only in fast forward, and it ends by advancing to the next page in
        // normal mode.
        if (mode == Mode.FastForward)
        {
            changeMode(Mode.Standby);
            SleepTimeManager.Instance.SystemSetting();
            playNextPage();
        }
    }

    /// <summary>
    /// Shows the script "first_&lt;id&gt;.txt" at most once, for example id 3 uses the key
    /// "FirstViewFlag3" and the file "first_3.txt". The flag is set as soon as the load starts, not
    /// when viewing ends, and nothing is shown while a tutorial runs.
    /// </summary>
    public static void CheckFirstView(int id)
    {
        string setting = "FirstViewFlag" + id;

        if (SaveManager.GetInt(setting) == 0 &&
           !TutorialManager.Instance.InTutorial)
        {
            CreateInstance("first_" + id + ".txt", player =>
            {
                player.FixBaseImageAlphaForFirstView();
                player.Play(true, true, SkipType.Normal);
            });
            SaveManager.SetInt(setting, 1);
        }
    }

    public static void CreateInstance(string fileName, System.Action<AdvPlayer> callback, System.Action onNoText = null)
    {
        // Input stays blocked across the asynchronous load; each exit path, empty text or a
        // created player, releases it.
        InputBlocker.Instance.Block();

        ResourceManager.Instance.LoadText(fileName, (text) =>
        {
            if (string.IsNullOrEmpty(text))
            {
                InputBlocker.Instance.Release();

                if (onNoText != null)
                {
                    onNoText();
                }

                return;
            }

            ResourceManager.Instance.InstantiatePrefab<AdvPlayer>("Adv/AdvPlayer", (player) =>
            {
                // The cue name comes from the first two parts of the file name, so "first_3.txt"
                // gives "first_3". Names other than tutorial ones need at least one '_' or '.'.
                string[] split = fileName.Split(new char[] { '_', '.' });

                if (split[0] == "tutorial")
                {
                    player.cueName = "Tutorial";
                }
                else
                {
                    player.cueName = split[0] + "_" + split[1];
                }

                CriAtomExAcb data = SoundManager.Instance.LoadCue(player.cueName);
                // The cue data lets the analyzer keep only VO voices that exist in this cue.
                player.analyzer = new AdvScriptAnalyzer(text, data);

                SceneManager.Instance.AddCurrentSceneObject(player.gameObject);

                // On the main scene, the MyPageChara is paused for the whole playback and unpaused
                // through the Finish event.
                if(SceneManager.Instance.LoadingSubScene == SubScene.MainScene)
                {
                    MyPageChara mypageChara = FindObjectOfType<MyPageChara>();

                    if (mypageChara != null)
                    {
                        mypageChara.Pause();
                        player.Finish += mypageChara.Unpause;
                    }
                }

                // The callback runs before Release, and Play blocks input again right away, so
                // input is not let through between the two steps.
                callback(player);
                InputBlocker.Instance.Release();
            });
        });
    }

    /// <summary>
    /// Does nothing for the current mode. The icon shows fasrForwardMark in FastForward; otherwise
    /// it shows autoMark, and only when auto is on.
    /// </summary>
    void changeMode(Mode newMode)
    {
        if (mode == newMode)
        {
            return;
        }

        mode = newMode;
        bool isFastForward = (newMode == Mode.FastForward);
        speedIcon.sprite = isFastForward ? fasrForwardMark : autoMark;
        speedIcon.gameObject.SetActive(isFastForward || isAuto);
    }

    void addListData(AdvLogListData data = null)
    {
        // Data passed in, such as a choice entry, is logged as it is; otherwise the current page
        // is logged, unless its text is only whitespace.
        if (data != null)
        {
            logListPopup.AddData(data);
            return;
        }

        if (currentPage != null)
        {
            string speakerName = currentPage.SpeakerName;
            string text = currentPage.Text;
            string voice = currentPage.Voice;
            var isTextEmpty = string.IsNullOrEmpty(text.Trim());

            if (isTextEmpty)
            {
                return;
            }

            data = new AdvLogListData(speakerName, text, voice);
            logListPopup.AddData(data);
        }
    }

    public void FixBaseImageAlphaForFirstView()
    {
        baseImage.CrossFadeAlpha(0.5f, 0.0f, false);
    }

    public void Play(bool useBaseImage = true, bool enableAfterBgm = true, SkipType type = SkipType.HasRecollection)
    {
        InputBlocker.Instance.Block();
        // Enumerating Pages parses the script lazily, one page per MoveNext. The first page is
        // read here and played later, inside the queued task.
        enumerator = analyzer.Pages().GetEnumerator();
        enumerator.MoveNext();

        screenButton.onClick.AddListener(screenButtonCallback);
        baseImage.gameObject.SetActive(useBaseImage);
        // Recorded before any MU tag changes the music, so that OnDestroy can bring it back.
        originalBgm = SoundManager.Instance.CurrentBgm;
        isPlayOriginalBgm = enableAfterBgm;
        skipType = type;
        var task = new TaskQueue();
        // Closing the text window stops performer coroutines during an auto wait or fast forward;
        // textWindowOpenCallback resumes them.
        buttonControl.Initialize(() =>
        {
            if ((isAuto && mode == Mode.Waiting) || mode == Mode.FastForward)
            {
                performer.StopAllCoroutines();
            }
        });

        buttonControl.TextWindowOpenCallback += textWindowOpenCallback;
        AdvChara.Initialize(task);
        AdvLogScrollView.Initialize(task);

        task.Enqueue(() =>
        {
            BasePopUp<AdvLogListPopup>.CreateInstance(popup =>
            {
                InputBlocker.Instance.Release();
                logListPopup = popup;
                gameObject.SetActive(true);
                // The first page starts only after the log popup exists, because addListData and
                // finishPlayer both use logListPopup.
                playPage(enumerator.Current);
            }, PopUpAlphaType.Light);
        });

        task.Start();
    }

    void playNextPage()
    {
        if (enumerator.MoveNext())
        {
            playPage(enumerator.Current);
        }
        else
        {
            finishPlayer();
        }

        // Runs after every advance, including recursive skips made during a tag search, so input
        // is released after the next page or finishPlayer has started.
        InputBlocker.Instance.ForceRelease();
    }

    void playPage(AdvPage page)
    {
        currentPage = page;

        // Example: with endTag "#A", each page whose End is not "#A" is skipped by recursion. The
        // matching page clears the search, and a choice's SearchTag mode turns into Standby unless
        // fast forward is on.
        if (endTag != string.Empty)
        {
            // if searching
            if (currentPage.End != endTag)
            {
                playNextPage();
                return;
            }

            if (mode != Mode.FastForward)
            {
                changeMode(Mode.Standby);
            }

            endTag = string.Empty;
        }

        // The page is logged before its visuals start, and only pages that pass the search are
        // logged.
        addListData(null);

        playImage(() =>
        {
            performer.Refresh();
            playEffectPhase();
        });
    }

    void finishPlayer()
    {
        // Finish fires before destruction. With AutoDestroy false, the player and its log popup
        // stay for the caller to remove.
        if (Finish != null)
        {
            Finish();
        }

        if (AutoDestroy)
        {
            Destroy(gameObject);
            Destroy(logListPopup.gameObject);
        }
    }

    void playEffectPhase()
    {
        // These steps take effect at once; an effect, if there is one, must finish before
        // playMoviePhase runs through its callback.
        playStart();
        playColor();
        playCharacter();

        if (currentPage.Effect != AdvPage.EffectType.None)
        {
            playEffect(playMoviePhase);
            return;
        }

        playMoviePhase();
    }

    void playMoviePhase()
    {
        playVoice();
        playSE();
        playItem();
        bool hasMovie = currentPage.Movie != null;
        playMovie();

        // playMovie has already advanced to the next page, so the rest of this page is dropped.
        if (hasMovie)
        {
            return;
        }

        playMusic();

        // A title comes before a subtitle. Their end handlers continue the page, so playFramePhase
        // is called here only when a page has neither.
        if (currentPage.Title.Count > 0)
        {
            playTitle();
        }
        else if (currentPage.SubTitle.Count > 0)
        {
            playSubTitle();
        }
        else
        {
            playFramePhase();
        }
    }

    void playFramePhase()
    {
        buttonControl.Toggle(true);
        playText();
        playFrame();
    }

    void playWaitPhase()
    {
        // A choice page stops here until an option is picked; its wait frame is not used.
        if (currentPage.Choice.Count > 0)
        {
            playChoice();
            return;
        }

        playWaitFrame();
    }

    void playStart()
    {
        if (currentPage.Start != null)
        {
            // The following pages are then skipped until one has an End equal to this tag (see
            // playPage).
            endTag = currentPage.Start;
        }
    }

    void playVoice()
    {
        if (currentPage.Voice == null)
        {
            return;
        }

        // While the voice plays, WaitFrame is 32767, so an auto wait started meanwhile keeps going
        // until the voice ends. Afterwards, a title page waits AutoFrame, fast forward does
        // nothing, manual mode goes to Standby, and auto advances when Waiting with the window
        // open; otherwise it restores the original wait.
        int originalWaitFrame = currentPage.WaitFrame;
        currentPage.WaitFrame = 32767;

        StartCoroutine(waitTitleSE(() => 
        {
            SoundManager.Instance.PlayVoice(currentPage.Voice, () =>
            {
                if (currentPage.HasTitle)
                {
                    performer.WaitForFrame(AutoFrame, InputBlocker.Instance.Release);
                    currentPage.WaitFrame = AutoFrame;
                    playWaitFrame();
                    return;
                }

                if (mode == Mode.FastForward)
                {
                    return;
                }

                if (!isAuto)
                {
                    mode = Mode.Standby;
                    return;
                }

                if (mode == Mode.Waiting && !buttonControl.IsClosed)
                {
                    playNextPage();
                }
                else
                {
                    currentPage.WaitFrame = originalWaitFrame;
                }
            });
        }));
    }

    IEnumerator waitTitleSE(System.Action callback)
    {
        if (currentPage.HasTitle)
        {
            // Title pages delay the voice: by 1.7 seconds when a sound-effect key is present,
            // otherwise by 1 second.
            float delay = (currentPage.SoundEffect.Key != null) ? TitleSEPlayTime : 1.0f;
            yield return new WaitForSeconds(delay);
        }

        callback();
    }

    void playSE()
    {
        // A Value of "ms" stops the sound effects instead of playing one, even when a Key is set.
        if (currentPage.SoundEffect.Value == "ms")
        {
            SoundManager.Instance.StopSE();
        }
        else if (currentPage.SoundEffect.Key != null)
        {
            SoundManager.Instance.PlaySE(currentPage.SoundEffect.Key, false);
        }
    }

    void playEffect(System.Action callback)
    {
        // Outside fast forward, the mode becomes InTransition and the effect then calls
        // playMoviePhase when it ends.
        if (mode != Mode.FastForward)
        {
            changeMode(Mode.InTransition);
        }
        else if (!noSkipEffects.Contains(currentPage.Effect))
        {
            playMoviePhase();
            return;
        }

        performer.Effect(currentPage.Effect, currentPage.EffectFileName, callback);
    }

    void playColor()
    {
        if (currentPage.BackColor != null)
        {
            // BackColor is nullable, and the cast is made only after the null check.
            performer.BackColor((Color)currentPage.BackColor);
        }
    }

    void playImage(System.Action onFinish)
    {
        // The rest of the page starts only after the background change finishes; with no
        // background it starts at once.
        if (currentPage.Background != null)
        {
            performer.BackGround(currentPage.Background, onFinish);
            return;
        }

        onFinish();
    }

    void playMovie()
    {
        if (currentPage.Movie != null)
        {
            // Sleep is turned off only around the MoviePlayer.Play call, and the page is advanced
            // as soon as that call returns.
            SoundManager.Instance.StopSE();
            SleepTimeManager.Instance.NeverSleep();
            MoviePlayer.Play(currentPage.Movie);
            SleepTimeManager.Instance.SystemSetting();

            playNextPage();
        }
    }

    void playTitle()
    {
        // Input and buttons stay off until OnTitleAnimationFinished or the voice-end path releases
        // input and waits before the next page.
        changeMode(Mode.InTransition);
        InputBlocker.Instance.Block();
        buttonControl.Toggle(false);

        performer.Title(currentPage.Title);
    }

    void playSubTitle()
    {
        //サブタイトルなしの場合：サブタイトルを空白文字で登録する
        if (currentPage.SubTitle.Count == 1 && currentPage.SubTitle[0] == " ")
        {
            performer.ResetSubTitle();
            playFramePhase();
            return;
        }

        // For a real subtitle, the mode, input and buttons are handled as they are for titles.
        changeMode(Mode.InTransition);
        InputBlocker.Instance.Block();
        buttonControl.Toggle(false);

        performer.SubTitle(currentPage.SubTitle);
    }

    void playMusic()
    {
        // Null leaves the music as it is, a single space pauses it, and any other value plays as
        // BGM.
        if (currentPage.Music == null)
        {
            return;
        }
        else if (currentPage.Music != " ")
        {
            SoundManager.Instance.PlayBGM(currentPage.Music, false);
        }
        else
        {
            SoundManager.Instance.Pause();
        }
    }

    void playCharacter()
    {
        if (currentPage.Position != null)
        {
            // Each entry comes from a position or MA tag. Missing keys fall back to
            // Position.Three, an empty file name and zero fades, and unknown keys are ignored.
            foreach (Dictionary<string, string> param in currentPage.Position)
            {
                var _position = AdvChara.Position.Three;
                var _fileName = string.Empty;
                int _fadeIn = 0;
                int _fadeOut = 0;

                foreach (KeyValuePair<string, string> pair in param)
                {
                    switch (pair.Key)
                    {
                        case "position":
                            _position = (AdvChara.Position)(int.Parse(pair.Value));
                            break;
                        case "fileName":
                            _fileName = pair.Value;
                            break;
                        case "fadeIn":
                            _fadeIn = int.Parse(pair.Value);
                            break;
                        case "fadeOut":
                            _fadeOut = int.Parse(pair.Value);
                            break;
                        default:
                            break;
                    }
                }

                performer.Position(_position, _fileName, _fadeIn, _fadeOut);
            }
        }

        if (currentPage.Active != null)
        {
            // Each index is sent to performer.Active as it is, including the -1 that the analyzer
            // stores for a blank AC tag.
            foreach (int index in currentPage.Active)
            {
                performer.Active(index);
            }
        }
    }

    void playItem()
    {
        // A null key leaves the item unchanged; the position None hides it.
        if (currentPage.Item.Key != null)
        {
            if (currentPage.Item.Value == AdvPage.ItemPosition.None)
            {
                performer.HideItem();
            }
            else
            {
                performer.Item(currentPage.Item.Key, currentPage.Item.Value);
            }
        }
    }

    void playFrame()
    {
        // In fast forward the mode stays the same and the frame is set to TextFrame.None.
        if (mode != Mode.FastForward)
        {
            changeMode(Mode.InTransition);
            performer.Frame(currentPage.Frame);
        }
        else
        {
            performer.Frame(AdvPage.TextFrame.None);
        }
    }

    void playChoice()
    {
        // SearchTag blocks the fast-forward button. The chosen option is logged in purple, its tag
        // becomes endTag, and the next pages are searched for a matching End.
        changeMode(Mode.SearchTag);

        performer.Choice(currentPage.Choice, (text, tag) =>
        {
            string logText = MessageManager.GetMessage(MessageID.AdvChoiceLog, text).ToPurple();
            var data = new AdvLogListData(null, logText + "\n", null);

            addListData(data);
            endTag = tag;
            playNextPage();
        });
    }

    void playText()
    {
        if (currentPage.SpeakerName != null)
        {
            performer.SpeakerName(currentPage.SpeakerName);
        }

        performer.Text(currentPage.Text);
    }

    void playWaitFrame()
    {
        // While the window is closed the page waits in Standby, and textWindowOpenCallback
        // restarts the wait once the window opens.
        if (buttonControl.IsClosed)
        {
            changeMode(Mode.Standby);
            return;
        }

        if (mode == Mode.FastForward)
        {
            performer.WaitForFrame(FastForwardFrame, playNextPage);
            return;
        }

        // A page's own WaitFrame wins when it is positive; otherwise auto uses 40 and manual uses
        // 0. Example: manual with WaitFrame 0 waits in Standby for a tap, auto with WaitFrame 0
        // waits 40 frames, and WaitFrame 20 waits 20 either way.
        int waitFrame = isAuto ? AutoFrame : 0;
        waitFrame = (currentPage.WaitFrame <= 0) ? waitFrame : currentPage.WaitFrame;

        if (waitFrame > 0)
        {
            changeMode(Mode.Waiting);

            performer.WaitForFrame(waitFrame, () =>
            {
                changeMode(Mode.Standby);
                playNextPage();
            });
        }
        else
        {
            changeMode(Mode.Standby);
        }
    }
}
