/*
 * Makes a property's display name follow the current UI language by using the name given to the
 * attribute as a key into the DisplayString resources.
 */
namespace DalleTro.PropertyDisplay
{
    using System.ComponentModel;

    using DalleTro.Language;

    /// <summary>
    /// 言語に対応した DisplayName を取得する属性を表します。
    /// </summary>
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// LocalizedDisplayName クラスのインスタンスを初期化します。
        /// </summary>
        public LocalizedDisplayNameAttribute()
            : base()
        {
        }

        /// <summary>
        /// LocalizedDisplayName クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="displayName">表示名に使用する文字列。</param>
        public LocalizedDisplayNameAttribute(string displayName)
            : base(displayName)
        {
        }

        /// <summary>
        /// 言語に対応したプロパティまたはイベントの表示名を取得します。
        /// </summary>
        /// <returns>言語に対応したプロパティまたはイベントの表示名。</returns>
        public override string DisplayName
        {
            get
            {
                string result;
                string displayName = base.DisplayName;
                try
                {
                    // Looks the key up for DisplayString.Culture; a missing resource, or any
                    // exception during lookup, returns the key itself, so untranslated names still
                    // display.
                    result = DisplayString.ResourceManager.GetString(displayName, DisplayString.Culture) ?? displayName;
                }
                catch
                {
                    result = displayName;
                }
                return result;
            }
        }
    }
}
