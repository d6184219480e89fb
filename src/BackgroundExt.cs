/// <summary>
/// Maps each listed Background value to the image file name used for it, for example Office to
/// bg_002.jpg and Stage to bg_014.jpg. A value not listed in the switch returns null, so callers
/// must handle a null name.
/// </summary>
public static class BackgroundExt
{
    public static string GetFileName(this Background self) {
        switch (self) {
            case Background.SubScene:
                return "bg_01.jpg";
            case Background.WhiteOneStripeBlue:
                return "bg_02.jpg";
            case Background.Office:
                return "bg_002.jpg";
            case Background.WhiteOnly:
                return "bg_03.jpg";
            case Background.Audition:
                return "bg_003.jpg";
            case Background.Lesson:
                return "bg_004.jpg";
            case Background.Stage:
                return "bg_014.jpg";
            case Background.SeventhStreet:
                return "bg_023.jpg";
            default:
                return null;
        }
    }
}
