/*
 * Category attribute whose shown text is looked up in the DisplayString resources, with the
 * category string as the key and the culture taken from DisplayString.Culture.
 */
using System.Text;
using System.ComponentModel;

namespace DalleTro.PropertyDisplay
{
    /// <summary>
    /// プロパティのカテゴリをローカライズして表示できるようにするための属性クラス
    /// </summary>
    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LocalizedCategoryAttribute() : base()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="category">カテゴリ</param>
        public LocalizedCategoryAttribute(string category) : base(category)
        {
        }

        /// <summary>
        /// ローカライズされた情報を取得します。
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>ローカライズされた文字列</returns>
        protected override string GetLocalizedString(string value)
        {
            try
            {
                return Language.DisplayString.ResourceManager.GetString(value, Language.DisplayString.Culture);
            }
            catch
            {
                // Any exception thrown by the resource lookup falls back to the base class
                // handling the same string.
                return base.GetLocalizedString(value);
            }
        }
    }
}
