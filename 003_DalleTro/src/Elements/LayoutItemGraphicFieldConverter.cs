namespace DalleTro.Elements
{
    /// <summary>
    /// TypeConverterを省略して使うためのクラスです。
    /// </summary>
    public class LayoutItemGraphicFieldConverter : LayoutItemFieldConverter
    {
    }
}
