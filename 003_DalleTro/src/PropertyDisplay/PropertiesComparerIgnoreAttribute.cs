/*
 * Declares two markers for property comparison. The first makes the comparison skip the marked
 * property. The second names one property of the marked property's value to skip, and can be
 * applied several times.
 */
using System;

namespace DalleTro.PropertyDisplay
{
    /// <summary>
    /// プロパティの比較で、このプロパティを比べないことを表す属性クラス
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertiesComparerIgnoreAttribute : Attribute
    {
    }

    /// <summary>
    /// プロパティの比較で、このプロパティの値の指定したプロパティを比べないことを表す属性クラス
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class PropertiesComparerIgnorePropertyAttribute : Attribute
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="propertyName">比べないプロパティの名前</param>
        public PropertiesComparerIgnorePropertyAttribute(string propertyName)
        {
            // Each attribute instance holds one name, so skipping three inner properties takes
            // three attributes on the same property.
            PropertyName = propertyName;
        }

        /// <summary>比べないプロパティの名前</summary>
        public string PropertyName { get; private set; }
    }
}
