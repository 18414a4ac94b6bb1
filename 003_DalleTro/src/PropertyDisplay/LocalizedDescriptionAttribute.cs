namespace DalleTro.PropertyDisplay
{
    using System.ComponentModel;

    using DalleTro.Language;

    /// <summary>
    /// 言語に対応した Description を取得する属性を表します。
    /// </summary>
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// LocalizedDescription クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="description">説明に使用する文字列(リソースのキー)。</param>
        public LocalizedDescriptionAttribute(string description)
            : base(description)
        {
        }

        /// <summary>
        /// 言語に対応したプロパティまたはイベントの説明を取得します。
        /// </summary>
        /// <returns>言語に対応した説明。</returns>
        public override string Description
        {
            get
            {
                string result;
                string description = base.Description;
                try
                {
                    // The description is looked up as a resource key; a missing key or a failed
                    // lookup gives the key itself.
                    result = DisplayString.ResourceManager.GetString(description, DisplayString.Culture) ?? description;
                }
                catch
                {
                    result = description;
                }
                return result;
            }
        }
    }
}
