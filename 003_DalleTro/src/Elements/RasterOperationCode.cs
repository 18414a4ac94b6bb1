namespace DalleTro.Elements
{
    /// <summary>
    /// ラスタオペレーションコード(Win32 BitBlt/StretchBltの値)
    /// </summary>
    public enum RasterOperationCode : uint
    {
        SRCCOPY = 0x00CC0020,
    }
}
