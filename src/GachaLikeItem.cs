/// <summary>
/// Data for one gacha-style menu entry: a description and a url from JSON, plus image paths
/// supplied by each subclass.
/// </summary>
public abstract class GachaLikeItem {
    [Donuts.Datas.JsonField]
    public string description { get; private set; }

    [Donuts.Datas.JsonField]
    public string url { get; private set; }

    public abstract string MenuPath { get; }
    public abstract string BannerPath { get; }
    public abstract string WebViewButtonPath { get; }
}
