namespace Constants
{
    /// <summary>
    /// Save keys; the files that import it use none yet.
    /// </summary>
    public static class SaveKey
    {
    }
}
