/*
 * Passes the target, field name and value straight to LayoutChangeItemFieldCommand and adds no
 * behaviour of its own.
 */
using DalleTro.PrinterInfos;
using DalleTro.Elements;

namespace DalleTro.Undo {
	/// <summary>
	/// 編集対象項目を候補入力により変更した時の作業履歴データを生成するクラスです。
	/// </summary>
	internal class LayoutInputChangeItemFieldCommand : LayoutChangeItemFieldCommand {
		public LayoutInputChangeItemFieldCommand(object target, string fieldName, object value)
			: base(target, fieldName, value) {
		}
	}
}
