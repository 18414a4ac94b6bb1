namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// プリンター制御コマンドの書式に渡すパラメータクラス
    /// </summary>
    public class PrinterCommandParameter
    {
        private string mName;
        private object mValue;

        /// <summary>
        /// 名前を指定してパラメータを作成します。値は null です。
        /// </summary>
        /// <param name="name">パラメータ名</param>
        public PrinterCommandParameter(string name)
        {
            this.mName = name;
        }

        /// <summary>
        /// パラメータ名（コマンド定義のパラメータ行の名前）
        /// </summary>
        public string Name
        {
            get { return this.mName; }
        }

        /// <summary>
        /// 書式に埋め込む値
        /// </summary>
        public object Value
        {
            get { return this.mValue; }
            set { this.mValue = value; }
        }
    }
}
