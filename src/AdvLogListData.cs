/*
 * Holds one log entry's speaker name, text and optional voice file name as list data, plus the
 * selection and pickup flags the list interface requires.
 */
using Jigbox.UI;

public class AdvLogListData : IListData
{
    public AdvLogListData(string name, string text, string voiceFileName)
    {
        Name = name;
        Text = text;
        VoiceFileName = voiceFileName;
    }

    public bool IsSelected { get; set; }
    public bool IsPickuped { get; set; }

    public string Name;
    public string Text;
    public string VoiceFileName;
}
