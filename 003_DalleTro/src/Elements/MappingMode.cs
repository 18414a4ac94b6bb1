namespace DalleTro.Elements
{
    /// <summary>
    /// マッピングモード(Win32 SetMapModeの値)
    /// </summary>
    public enum MappingMode
    {
        MM_TEXT = 1,
    }
}
