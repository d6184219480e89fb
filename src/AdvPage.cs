/*
 * Holds everything one scenario page sets: characters, background, choices, effects, sound, titles
 * and text; fields stay at their empty or None defaults when the page does not set them.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdvPage
{
    public enum EffectType
    {
        None,
        FlashYellow,
        FlashWhite,
        Shake,
        CrossFade,
        SlideOut,
        BlackOut,
        BlackIn,
        SlideInBlack,
        SlideOutBlack,
        WhiteOut,
        WhiteIn,
        FadeIn,
        FadeOut,
        FlashRed,
		FilterGray,
		FilterSepia,
    }

    public enum TextFrame
    {
        /// <summary>
        /// None sits at -1 so the three real frames start at 0.
        /// </summary>
        None = -1,
        WindowOpen,
        NoNameWindow,
        WindowClose,
    }

    public enum ItemPosition
    {
        Left = -283,
        Center = 0,
        Right = 283,
        None = 284,
    }

    public List<Dictionary<string, string>> Position = new List<Dictionary<string, string>>();
    public List<int> Active = new List<int>();
    public string Background = null;
    public Color? BackColor = null;
    public List<KeyValuePair<string, string>> Choice = new List<KeyValuePair<string, string>>();
    public string Start = null;
    public string End = null;
    public EffectType Effect = EffectType.None;
    public string EffectFileName = null;
    public TextFrame Frame = TextFrame.None;
    public KeyValuePair<string, ItemPosition> Item = new KeyValuePair<string, ItemPosition>();
    public string Movie = null;
    public string Music = null;
    public List<string> Title = new List<string>();
    public KeyValuePair<string, string> SoundEffect = new KeyValuePair<string, string>();
    public List<string> SubTitle = new List<string>();
    public string Voice = null;
    public string SpeakerName = null;
    public string Text = null;
    public int WaitFrame = 0;
    /// <summary>
    /// A SubTitle holding only a single space does not count as a title; any Title entry or any
    /// other subtitle does.
    /// </summary>
    public bool HasTitle { get { return Title.Count > 0 || (SubTitle.Count > 0 && (SubTitle.Count != 1 || SubTitle[0] != " ")); } }

    public void SetWaitFrame(int frame)
    {
        // Keeps the first nonzero value: after SetWaitFrame(30), SetWaitFrame(10) leaves 30, and
        // calls with 0 change nothing.
        WaitFrame = (WaitFrame == 0) ? frame : WaitFrame;
    }
}
