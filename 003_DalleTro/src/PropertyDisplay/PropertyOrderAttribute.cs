using System;

namespace DalleTro.PropertyDisplay
{
    /// <summary>
    /// プロパティ グリッドでのプロパティの表示順を表す属性クラス
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="order">表示順</param>
        public PropertyOrderAttribute(int order)
        {
            Order = order;
        }

        /// <summary>表示順</summary>
        public int Order { get; private set; }
    }
}
