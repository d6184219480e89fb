/*
 * Shows one log entry as a list row. The two voice mark sprites are loaded once into static fields
 * through a task queue, and each row is instantiated from a prefab. A row then copies an entry's
 * name and text into its labels. The voice button is shown and given those sprites only for
 * entries that have a voice file, and PlayVoice plays that file.
 */
using System;
using Jigbox.UI;
using UnityEngine;
using UnityEngine.UI;

public class AdvLogNode : MonoBehaviour
{
    static Sprite voiceMarkSprite;
    static Sprite voiceMarkOnSprite;

    [SerializeField]
    Text name;

    [SerializeField]
    Text text;

    [SerializeField]
    Button voiceMark;

    [SerializeField]
    Image line;

    AdvLogListData data;

    /// <summary>
    /// Both sprite loads are only queued here, so the static fields stay null until the queue has
    /// run; ChangeData assigns whatever they hold at that moment.
    /// </summary>
    public static void Initialize(TaskQueue queue)
    {
        queue.EnqueueLoadSprite(SpriteID.VoiceMark, s => voiceMarkSprite = s);
        queue.EnqueueLoadSprite(SpriteID.VoiceMarkOn, s => voiceMarkOnSprite = s);
    }

    public static void CreateInstance(Action<AdvLogNode> callback)
    {
        ResourceManager.Instance.InstantiatePrefab("List/AdvLogNode", (AdvLogNode node) => {
            callback(node);
        });
    }

    public void ChangeData(AdvLogListData data)
    {
        this.data = data;
        name.text = data.Name;
        text.text = data.Text;
        // Entries without a voice file skip this block, so the button is neither activated nor
        // given sprites here.
        if (!string.IsNullOrEmpty(data.VoiceFileName))
        {
            voiceMark.gameObject.SetActive(true);
            voiceMark.image.sprite = voiceMarkSprite;
            voiceMark.ChangeSpriteState(voiceMarkOnSprite);
        }
    }

    public void PlayVoice()
    {
        // Uses the same check as ChangeData, so the call does nothing for entries without a voice
        // file; data must already have been set by ChangeData.
        if (!string.IsNullOrEmpty(data.VoiceFileName))
        {
            SoundManager.Instance.PlayVoice(data.VoiceFileName);
        }
    }
}
