using DalleTro.Elements;

namespace DalleTro.CommandBuilder
{
    /// <summary>
    /// コマンドと項目の組
    /// </summary>
    internal struct CommandItemPair
    {
        /// <summary>コマンド</summary>
        public string Command;
        /// <summary>項目</summary>
        public LayoutItem Item;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="command">コマンド</param>
        /// <param name="item">項目</param>
        public CommandItemPair(string command, LayoutItem item)
        {
            // Copies the reference only; the pair and the caller share the same LayoutItem.
            Command = command;
            Item = item;
        }
    }
}
