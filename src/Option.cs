/*
 * User settings grouped into game, sound, live stage and notification sections, stored as one JSON
 * string under the "option" key through SaveManager. Load parses the saved string if one exists.
 * Otherwise it builds defaults and saves them at once, so the key exists from then on. Clone
 * copies each section's properties into a fresh Option.
 */
using Common = Donuts.Common;
using Datas = Donuts.Datas;

/// 基幹メニュー「オプション」に使用するクラス
public class Option
{

    private const string SaveKey = "option";

    /// <summary>
    /// Every section is created here, so a newly constructed Option never has a null section.
    /// </summary>
    public Option()
    {
        Game = new GameOption();
        Sound = new SoundOption();
        LiveStage = new LiveStageOption();
        Notification = new NotificationOption();
    }

    /// <summary>
    /// ゲームオプション
    /// </summary>
    [Datas.JsonField]
    public GameOption Game { get; set; }
    /// <summary>
    /// サウンドオプション
    /// </summary>
    [Datas.JsonField]
    public SoundOption Sound { get; set; }
    /// <summary>
    /// ライブステージオプション
    /// </summary>
    [Datas.JsonField]
    public LiveStageOption LiveStage { get; set; }
    /// <summary>
    /// 通知オプション
    /// </summary>
    [Datas.JsonField]
    public NotificationOption Notification { get; set; }

    public static Option Load()
    {
        if (SaveManager.HasKey(SaveKey))
        {
            return Datas.Json.Parse<Option>(SaveManager.GetString(SaveKey, string.Empty));
        }

        var option = new Option();
        // Defaults are Fast text speed (2), half volume for every channel, and the live tap sound
        // and every notification switched on.
        option.Game.TextSpeed = (int)Option.TextSpeed.Fast;
        option.Sound.BgmVolume = 0.5f;
        option.Sound.SEVolume = 0.5f;
        option.Sound.VoiceVolume = 0.5f;
        option.LiveStage.Volume = 0.5f;
        option.LiveStage.SE = true;
        option.Notification.Stamina = true;
        option.Notification.Charisma = true;
        // Request, Greeting and Gacha, like GameOption.UserName, lack the JsonField mark that the
        // other settings carry.
        option.Notification.Request = true;
        option.Notification.Greeting = true;
        option.Notification.Gacha = true;
        option.Save();

        return option;
    }

    public void Save()
    {
        SaveManager.SetString(SaveKey, Datas.Json.Stringify(this));
    }

    public Option Clone()
    {
        var option = new Option();
        // Copies into the sections the constructor just made, so the clone's sections are separate
        // objects from this one's.
        Copier.CopyProperty(this.Game, option.Game);
        Copier.CopyProperty(this.Sound, option.Sound);
        Copier.CopyProperty(this.LiveStage, option.LiveStage);
        Copier.CopyProperty(this.Notification, option.Notification);
        return option;
    }

    /// <summary>
    /// テキスト送り速度
    /// </summary>
    public enum TextSpeed
    {
        /// <summary>
        /// The values 0, 1 and 2 match the numbers stored in GameOption.TextSpeed.
        /// </summary>
        Slow,
        Normal,
        Fast
    }
}

/// <summary>
/// ゲームオプション
/// </summary>
public class GameOption
{
    public GameOption() { }

    /// <summary>
    /// ユーザ名
    /// </summary>
    public string UserName
    {
        get;
        set;
    }

    /// <summary>
    ///  テキスト送り速度
    /// </summary>
    /// <remarks>
    /// 0:遅い 1:普通 2:速い
    /// </remarks>
    [Datas.JsonField]
    public int TextSpeed
    {
        get;
        set;
    }
}

/// <summary>
/// サウンドオプション
/// </summary>
public class SoundOption
{
    public SoundOption() { }

    /// <summary>
    /// BGM音量
    /// </summary>
    [Datas.JsonField]
    public float BgmVolume
    {
        // Kept on a 0–1 scale, and Load defaults it to 0.5.
        get;
        set;
    }

    /// <summary>
    /// SE音量
    /// </summary>
    [Datas.JsonField]
    public float SEVolume
    {
        get;
        set;
    }

    /// <summary>
    /// VOICE音量
    /// </summary>
    [Datas.JsonField]
    public float VoiceVolume
    {
        get;
        set;
    }
}

/// <summary>
/// ライブステージオプション
/// </summary>
public class LiveStageOption
{
    public LiveStageOption() { }

    /// <summary>
    /// LIVE中のBGMの音量
    /// </summary>
    [Datas.JsonField]
    public float Volume
    {
        // Music volume during a live, 0.5 by default and scaled down from 0–100 when taken over
        // from the old save.
        get;
        set;
    }

    /// <summary>
    /// ズレ補正
    /// </summary>
    [Datas.JsonField]
    public int Calibration
    {
        // Integer offset, taken unchanged from the old save's LiveCalibrateValue.
        get;
        set;
    }

    /// <summary>
    /// ライブ中のタップ音
    /// </summary>
    [Datas.JsonField]
    public bool SE
    {
        get;
        set;
    }
}

/// <summary>
/// 通知オプション
/// </summary>
public class NotificationOption
{
    public NotificationOption() { }

    /// <summary>
    /// スタミナ回復量
    /// </summary>
    [Datas.JsonField]
    public bool Stamina
    {
        // True by default from Load. The old save's SPRecoveryNotification sets it to true only
        // when its value is "1".
        get;
        set;
    }

    /// <summary>
    /// チャリスマ回復量
    /// </summary>
    [Datas.JsonField]
    public bool Charisma
    {
        get;
        set;
    }

    /// <summary>
    /// おねだり
    /// </summary>
    public bool Request
    {
        get;
        set;
    }

    /// <summary>
    /// グリーティング
    /// </summary>
    public bool Greeting
    {
        get;
        set;
    }

    /// <summary>
    /// ガチャ告知
    /// </summary>
    public bool Gacha
    {
        get;
        set;
    }
}
