/*
 * Turns script text into a lazy sequence of AdvPage objects. The constructor puts the user name in
 * place of "PLAYER" and splits the text into lines. Pages, createPage, parseTag and getTagBody all
 * work through the shared cursor over lines, so the sequence can be enumerated only once. A page
 * gathers tag lines and speaker lines until a 「…」 dialogue block ends it, and blank lines between
 * pages are skipped.
 */
using System.Collections.Generic;

public class AdvScriptAnalyzer
{
    const int FlashFrame = 10;
    const int DefaultFrame = 20;
    const int FadeInFrame = 40;
    /// <summary>
    /// Tag bodies begin after a two-character code and a space, so "BG x" gives "x".
    /// </summary>
    const int TagStartIndex = 3;

    int cursor;
    string[] lines;
    AdvPage page;
    CriAtomExAcb voiceData;

    public AdvScriptAnalyzer(string text, CriAtomExAcb voiceData)
    {
        var userName = string.Empty;

        if (Player.Instance.UserStatus != null)
        {
            userName = Player.Instance.UserStatus.userName;
        }

        // The replacement covers the whole text, tag lines included, and uses an empty name when
        // there is no user status.
        text = text.Replace("PLAYER", userName);
        cursor = 0;
        // "\r\n" line ends are read as '\n', so the empty-line and 」 checks see no '\r'.
        lines = text.Replace("\r\n", "\n").Split(new char[] { '\n' });
        this.voiceData = voiceData;
    }

    public IEnumerable<AdvPage> Pages()
    {
        while (cursor < lines.Length)
        {
            // This skip happens only between pages; an empty line inside a page falls through to
            // the speaker-name branch.
            if (lines[cursor] == string.Empty)
            {
                ++cursor;
                continue;
            }

            page = new AdvPage();
            createPage();
            yield return page;
        }
    }

    void createPage()
    {
        while (cursor < lines.Length)
        {
            string line = lines[cursor];

            // A tag line must be longer than three characters and have a space at index 2.
            if (line.Length > TagStartIndex && line[2] == ' ')
            {
                parseTag(line);
            }
            else if (line.StartsWith("「"))
            {
                // Lines are collected until one ends with 」 or the lines run out, and each gets
                // its 「 and 」 trimmed from both ends and a "\n" added. Example: "「Hi" and "there」"
                // give "Hi\nthere\n". The post-increment leaves cursor past the closing line, and
                // break skips the ++cursor below.
                do
                {
                    page.Text += lines[cursor].Trim(new char[] { '「', '」' }) + "\n";
                }
                while (!lines[cursor++].EndsWith("」") && cursor < lines.Length);

                break;
            }
            else
            {
                // Any other line is taken as the speaker, and the last such line before the
                // dialogue wins.
                page.SpeakerName = line;
            }

            ++cursor;
        }
    }

    void parseTag(string line)
    {
        string[] buffer;

        switch (line.Substring(0, 2))
        {
            //アクティブキャラクター
            case "AC":
                string data = getTagBody();

                // A body of a single space (the line "AC  ") stores -1; anything else must parse
                // as an integer.
                if (data == " ")
                {
                    page.Active.Add(-1);
                    break;
                }

                page.Active.Add(int.Parse(data));
                break;

            //背景画定義
            case "BG":
                page.Background = getTagBody();
                break;

            //画面フィルター定義
            case "BC":
                buffer = getCommaSeparatedTags();
                // The first field is read as alpha; fields 1 to 3 lose their first two characters
                // before parsing, and every value is divided by 255, so "64" gives about 0.25.
                float r = float.Parse(buffer[1].Substring(2)) / 255f;
                float g = float.Parse(buffer[2].Substring(2)) / 255f;
                float b = float.Parse(buffer[3].Substring(2)) / 255f;
                float a = float.Parse(buffer[0]) / 255f;
                page.BackColor = new UnityEngine.Color(r, g, b, a);
                break;

            //選択肢定義
            case "CO":
                // A choice takes two lines. The second line is raw "text,tag" with no tag prefix,
                // and cursor is moved onto it so that createPage's increment goes past it.
                buffer = getCommaSeparatedTags();
                var firstElem = new KeyValuePair<string, string>(buffer[0], buffer[1]);
                page.Choice.Add(firstElem);
                ++cursor;
                buffer = lines[cursor].Split(new char[] { ',' });
                var secondElem = new KeyValuePair<string, string>(buffer[0], buffer[1]);
                page.Choice.Add(secondElem);
                break;

            //開始時ラベル定義
            case "#S":
                // The "#" prefix means Start and End values match each other in AdvPlayer's
                // search, for example "#S a" and "#E a" both give "#a".
                page.Start = "#" + getTagBody();
                break;

            //終了時ラベル定義
            case "#E":
                page.End = "#" + getTagBody();
                break;

            //演出効果定義
            case "EF":
                buffer = getCommaSeparatedTags();
                // The effect type is the first space-separated token of the first field. A wait is
                // set only when a second field exists: 40 for FadeIn, 10 for the three flashes, 20
                // otherwise, and 0 without a second field.
                string firstCommaData = buffer[0].Split(new char[] { ' ' })[0];
                var type = (AdvPage.EffectType)int.Parse(firstCommaData);

                int frame = 0;

                if (buffer.Length > 1)
                {
                    frame = DefaultFrame;
                    bool isFlash = 
                        type == AdvPage.EffectType.FlashRed ||
                        type == AdvPage.EffectType.FlashWhite ||
                        type == AdvPage.EffectType.FlashYellow;

                    if (type == AdvPage.EffectType.FadeIn)
                    {
                        frame = FadeInFrame;
                    }
                    else if (isFlash)
                    {
                        frame = FlashFrame;
                    }
                }

                if (type == AdvPage.EffectType.CrossFade)
                {
                    // The CrossFade file name is the first field from index 2 on.
                    page.EffectFileName = buffer[0].Substring(2);
                }

                page.Effect = type;
                page.SetWaitFrame(frame);
                break;

            //フレーム色定義
            case "FR":
                string tagBody = getTagBody();
                page.Frame = tagBody.ToEnum<AdvPage.TextFrame>();
                break;

            //アイテム表示定義
            case "IT":
                buffer = getCommaSeparatedTags();
                AdvPage.ItemPosition pos;

                // A blank first field means None, and AdvPlayer hides the item for it; otherwise
                // the second field must exist, and unknown position names also give None.
                if (buffer[0].IsNullOrWhiteSpace())
                {
                    pos = AdvPage.ItemPosition.None;
                }
                else
                {
                    string positionName = buffer[1];

                    switch (positionName)
                    {
                        case "ip00":
                            pos = AdvPage.ItemPosition.Left;
                            break;
                        case "ip01":
                            pos = AdvPage.ItemPosition.Center;
                            break;
                        case "ip02":
                            pos = AdvPage.ItemPosition.Right;
                            break;
                        default:
                            pos = AdvPage.ItemPosition.None;
                            break;
                    }
                }

                page.Item = new KeyValuePair<string, AdvPage.ItemPosition>(buffer[0], pos);
                break;

            //キャラクターの位置情報定義
            case "MA":
                var option = new Dictionary<string, string>();
                // Only a file name is stored, so AdvPlayer uses Position.Three by default.
                option["fileName"] = getTagBody();
                page.Position.Add(option);
                break;

            //動画定義
            case "MV":
                page.Movie = getTagBody();
                break;

            //BGM定義
            case "MU":
                page.Music = getTagBody();
                break;

            //サウンドエフェクト定義
            case "SE":
                buffer = getCommaSeparatedTags();
                page.SoundEffect = new KeyValuePair<string, string>(buffer[0], buffer[1]);

                // An optional third field, with its first character dropped, sets the wait; for
                // example "x30" gives 30.
                if (buffer.Length > 2)
                {
                    page.SetWaitFrame(int.Parse(buffer[2].Substring(1)));
                }

                break;

            //サブタイトル定義
            case "ST":
                buffer = getCommaSeparatedTags();
                // At most the first two fields are kept, and the same holds for TI.
                page.SubTitle.Add(buffer[0]);
                
                if (buffer.Length > 1)
                {
                    page.SubTitle.Add(buffer[1]);
                }

                break;

            //タイトル定義
            case "TI":
                buffer = getCommaSeparatedTags();
                page.Title.Add(buffer[0]);

                if (buffer.Length > 1)
                {
                    page.Title.Add(buffer[1]);
                }

                break;

            //ボイス定義
            case "VO":
                string voice = getTagBody();

                // Voices missing from the cue data are dropped, and when there is no cue data
                // every voice is dropped, so those pages play as voiceless.
                if (voiceData != null && voiceData.Exists(voice))
                {
                    page.Voice = voice;
                }

                break;

            default:
                //キャラクターの位置情報定義
                var param = new Dictionary<string, string>();
                // Any other code is a character tag, and the character at index 1 is its position
                // number. Example: "P2 face,i10,o5,n30" gives position "2", file "face", fadeIn
                // "10", fadeOut "5" and a 30-frame wait.
                param["position"] = line.Substring(1, 1);

                buffer = getCommaSeparatedTags();

                foreach (string item in buffer)
                {
                    string key = string.Empty;
                    string value = string.Empty;

                    // Fields starting with i, o or n are always read as options, so a file name
                    // that starts with one of these letters is not kept as a file name.
                    if (item.StartsWith("i"))
                    {
                        key = "fadeIn";
                        value = item.Substring(1);
                    }
                    else if (item.StartsWith("o"))
                    {
                        key = "fadeOut";
                        value = item.Substring(1);
                    }
                    else if (item.StartsWith("n"))
                    {
                        page.SetWaitFrame(int.Parse(item.Substring(1)));
                    }
                    else
                    {
                        key = "fileName";
                        value = item;
                    }

                    // An "n" field leaves both key and value empty, which adds a ""→"" entry that
                    // AdvPlayer's switch ignores.
                    param[key] = value;
                }

                page.Position.Add(param);
                break;
        }
    }

    string getTagBody()
    {
        string value = string.Empty;

        // This reads lines[cursor], so callers must use it before moving cursor, as the CO case
        // does.
        if (lines[cursor].Length > TagStartIndex)
        {
            value = lines[cursor].Substring(TagStartIndex);
        }

        return value;
    }

    string[] getCommaSeparatedTags()
    {
        // Fields are not trimmed, so "a, b" yields " b".
        return getTagBody().Split(new char[] { ',' });
    }
}
