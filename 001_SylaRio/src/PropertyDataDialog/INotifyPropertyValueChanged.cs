/*
 * Callback taking no arguments that reports some property value has changed.
 */
namespace SylaRio.PropertyDataDialog
{
    /// <summary>
    /// プロパティ値変更通知インターフェース
    /// </summary>
    public interface INotifyPropertyValueChanged
    {
        void OnPropertyValueChanged();
    }
}
