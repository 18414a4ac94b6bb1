using DalleTro.Elements;

namespace SylaRio
{
    /// <summary>
    /// 納品先 (収容先テーブルのレコード) を選ぶコンボボックスの項目。Key が null ならすべての納品先。
    /// </summary>
    public class cmbStoreTableRecodeObject
    {
        /// <summary>
        /// 表示文字列とレコードを指定して初期化します。
        /// </summary>
        public cmbStoreTableRecodeObject(string text, StringTableRecord key)
        {
            this.Text = text;
            this.Key = key;
        }

        /// <summary>
        /// 表示文字列
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// 収容先テーブルのレコード (すべての納品先なら null)
        /// </summary>
        public StringTableRecord Key { get; private set; }

        /// <summary>
        /// 表示文字列を返します。
        /// </summary>
        public override string ToString()
        {
            return this.Text;
        }
    }
}
