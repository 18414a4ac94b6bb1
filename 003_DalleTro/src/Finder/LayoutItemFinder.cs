/*
 * Wraps a layout and the project node that owns it, and answers queries about the layout's
 * settings, items, groups, input and history. When the layout or the parent is null, it returns
 * empty or default values. Besides the layout's own items, it keeps a list of additional items
 * that callers add and remove. Most item queries and GetLayoutItem merge these additional items
 * with the layout's items; UserRelativeItems does not. The item and group lists built here are new
 * on each access, except AdditionalItems, which is a read-only view of the live list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Undo = DalleTro.Undo;
using Projects = DalleTro.Projects;
using Elements = DalleTro.Elements;
using DalleTro.Language;
using DalleTro.Files;
using DalleTro.PrinterInfos;

namespace DalleTro.Finder {
	/// <summary>contororに依存した機器情報を取得しないLayoutItemFinder</summary>
	public class LayoutItemFinder : MarshalByRefObject {

		/// <summary>新しいインスタンスを生成する</summary>
		public LayoutItemFinder(Elements.Layout layout, Projects.ProjectLayout parent) {
			// Either argument may be null. The properties then fall back to 0, empty strings,
			// empty rectangles, white, false or empty lists.
			this.mLayout = layout;
			this.mParent = parent;
			// Starts empty and is filled only through AddAdditionalItem.
			this.mAdditionalItems = new List<Elements.LayoutItem>();
		}

		#region member var

		private Elements.Layout mLayout = null;
		private Projects.ProjectLayout mParent = null;
		/// <summary>
		/// Items held alongside the layout's own, in insertion order. Only the list overload of
		/// AddAdditionalItem screens out duplicate names.
		/// </summary>
		private List<Elements.LayoutItem> mAdditionalItems = null;

		#endregion

		#region layout property
		/// <summary>レイアウト</summary>
		public Elements.Layout Layout {
			get {
				return this.mLayout;
			}
		}

		/// <summary>親(ProjectLayout)</summary>
		public Projects.ProjectLayout Parent {
			get {
				return this.mParent;
			}
		}

		/// <summary>番号</summary>
		public int LayoutNo {
			get {
				// Returns 0 when the layout has no owning project node.
				if (this.mParent == null) return 0;
				return this.mParent.No;
			}
		}

		/// <summary>名称</summary>
		public string LayoutName {
			get {
				if (this.mParent == null) return String.Empty;
				return this.mParent.Name;
			}
		}

		/// <summary>設定</summary>
		public Elements.LayoutSettings Settings {
			get {
				if (this.mLayout == null) return null;
				return this.mLayout.Settings;
			}
		}

		/// <summary>シートの印字可能エリアサイズ</summary>
		public Rectangle SheetAvailableRectangleDot {
			get {
				if (this.mLayout == null) return Rectangle.Empty;
				Elements.LayoutSettings layoutSettings = this.mLayout.Settings;
				return layoutSettings.SheetAvailableRectangleDot;
			}
		}

		/// <summary>
		/// LayoutInfo.SelectSheetAvailableRectangleDot()
		/// シートの印字可能領域
		/// </summary>
		public Rectangle SelectSheetAvailableRectangleDot(bool headLabel, bool tailLabel, int setPrintCount) {
			if (this.mLayout == null) return Rectangle.Empty;
			Elements.LayoutSettings layoutSettings = this.mLayout.Settings;
			// The flags and count pass through unchanged to the layout settings, which do the
			// calculation.
			return layoutSettings.SelectSheetAvailableRectangleDot(headLabel, tailLabel, setPrintCount);
		}

		/// <summary>
		/// 編集画面で使う矩形サイズ計算メソッド
		/// </summary>
		public Rectangle GetSectionAvailableRectangleDot(int section) {
			if (this.mLayout == null) return Rectangle.Empty;
			Elements.LayoutSettings layoutSettings = this.mLayout.Settings;
			return layoutSettings.GetSectionAvailableRectangleDot(section);
		}

		/// <summary>シート(背景)の色</summary>
		public Color SheetColor {
			get {
				// White is the background used when there is no layout.
				if (this.mLayout == null) return Color.White;
				return this.mLayout.SheetColor;
			}
		}

		/// <summary>追加アイテム</summary>
		public IList<Elements.LayoutItem> AdditionalItems {
			get {
				// AsReadOnly wraps the live list. Later adds and removes show through this view,
				// but callers cannot change the list through it.
				return this.mAdditionalItems.AsReadOnly();
			}
		}

		/// <summary>(配置できる)ユーザアイテム</summary>
		public IList<Elements.LayoutItem> UserItems {
			get {
				List<Elements.LayoutItem> items = new List<Elements.LayoutItem>();
				if (this.mLayout != null) {
					items.AddRange(this.mLayout.UserItems);
				}
				items.AddRange(this.mAdditionalItems);
				// Sorted by DisplayName with String.Compare, which is culture-sensitive and places
				// a null name before any string. For example, additional item "B" and layout item
				// "A" come back as A, B.
				items.Sort(Compare);
				return items.AsReadOnly();
			}
		}

		/// <summary>(配置できる)ユーザアイテム</summary>
		public IList<Elements.LayoutItem> UserRelativeItems {
			get {
				List<Elements.LayoutItem> items = new List<Elements.LayoutItem>();
				if (this.mLayout != null) {
					// Unlike UserItems, this list does not include the additional items.
					items.AddRange(this.mLayout.UserRelativeItems);
				}
				items.Sort(Compare);
				return items.AsReadOnly();
			}
		}

		/// <summary>アイテム(配置できるアイテム、配置できないアイテム)</summary>
		public IList<Elements.LayoutItem> AllItems {
			get {
				List<Elements.LayoutItem> items = new List<Elements.LayoutItem>();
				if (this.mLayout != null) {
					items.AddRange(this.mLayout.AllItems);
				}
				// Each additional item is followed by its special fields when it is a field.
				// Layout items come first, and the result is not sorted.
				foreach (Elements.LayoutItem item in this.mAdditionalItems) {
					items.Add(item);
					Elements.LayoutItemField field = item as Elements.LayoutItemField;
					if (field != null) {
						foreach (Elements.LayoutItemSpecialField specialField in field.SpecialFields) {
							items.Add(specialField);
						}
					}
				}
				// A plain modifiable list, so changes made by the caller touch neither the layout
				// nor the additional items.
				return items;
			}
		}

		/// <summary>
		/// アイテム（ユーザアイテムのソート用）
		/// SylaRioでの配置欄内オブジェクトのソート対象を決める為のプロパティ。
		/// システム２の参照関係のオブジェクトはここで返し、システム２にないものはUserItemsを取って来ることで回避しています。
		/// </summary>
		public IList<Elements.LayoutItem> AllItemsForUserItemsSort {
			get {
				List<Elements.LayoutItem> items = new List<Elements.LayoutItem>();
				if (this.mLayout != null) {
					items.AddRange(this.mLayout.AllItemsForUserItemsSort);
				}
				// Additional items and their special fields are appended the same way as in
				// AllItems.
				foreach (Elements.LayoutItem item in this.mAdditionalItems) {
					items.Add(item);
					Elements.LayoutItemField field = item as Elements.LayoutItemField;
					if (field != null) {
						foreach (Elements.LayoutItemSpecialField specialField in field.SpecialFields) {
							items.Add(specialField);
						}
					}
				}
				return items;
			}
		}

		/// <summary>フィールドアイテム(配置できるアイテム、配置できないアイテム)</summary>
		public IList<Elements.LayoutItemField> AllFields {
			get {
				List<Elements.LayoutItemField> fields = new List<Elements.LayoutItemField>();
				// Filters AllItems, so the fields keep its order: layout fields first, then those
				// from the additional items.
				foreach (Elements.LayoutItem item in this.AllItems) {
					Elements.LayoutItemField field = item as Elements.LayoutItemField;
					if (field != null) {
						fields.Add(field);
					}
				}
				return fields;
			}
		}

		/// <summary>
		/// フィールドアイテム（ユーザアイテムのソート用）
		/// SylaRioでの配置欄内オブジェクトのソート対象を決める為のプロパティ。
		/// システム２の参照関係のオブジェクトはここで返し、システム２にないものはUserItemsを取って来ることで回避しています。
		/// </summary>
		public IList<Elements.LayoutItemField> AllFieldsForUserItemsSort {
			get {
				List<Elements.LayoutItemField> fields = new List<Elements.LayoutItemField>();
				foreach (Elements.LayoutItem item in this.AllItemsForUserItemsSort) {
					Elements.LayoutItemField field = item as Elements.LayoutItemField;
					if (field != null) {
						fields.Add(field);
					}
				}
				return fields;
			}
		}

		/// <summary>フィールドアイテム(半角数値チェック属性持ち)</summary>
		public IList<Elements.LayoutItemField> NumericFields {
			get {
				List<Elements.LayoutItemField> fields = new List<Elements.LayoutItemField>();
				foreach (Elements.LayoutItem item in this.AllItems) {
					Elements.LayoutItemField field = item as Elements.LayoutItemField;
					// Keeps only fields whose input check type is Numeric. Other item kinds fail
					// the as-cast and are skipped.
					if (field != null && field.InputCharCheckType == Files.InputCharCheckTypes.Numeric) {
						fields.Add(field);
					}
				}
				return fields;
			}
		}

		/// <summary>印字枚数レイアウトアイテム</summary>
		public Elements.LayoutItemPrintQuantity ItemPrintQuantity {
			get {
				if (this.mLayout == null) return null;
				return this.mLayout.ItemPrintQuantity;
			}
		}

		/// <summary>
		/// グループ
		/// </summary>
		public IList<Elements.LayoutGroup> Groups {
			get {
				List<Elements.LayoutGroup> items = new List<Elements.LayoutGroup>();
				if (this.mLayout != null) {
					items.AddRange(this.mLayout.Groups);
				}

				// Top-level groups are sorted by Name, so GetLayoutGroup and
				// GetLayoutGroupIncludeSub meet them in that order.
				items.Sort(Compare);
				return items.AsReadOnly();
			}
		}

		/// <summary>除外されたグループ</summary>
		public IList<Elements.LayoutGroup> RemovedGroups {
			get {
				List<Elements.LayoutGroup> items = new List<Elements.LayoutGroup>();
				if (this.mLayout != null) {
					items.AddRange(this.mLayout.RemovedGroups);
				}
				// Removed groups keep the layout's order and are not sorted.
				return items.AsReadOnly();
			}
		}

		/// <summary>サブグループを含む全グループ</summary>
		public IList<Elements.LayoutGroup> GroupsIncludeSubGroup {
			get {
				List<Elements.LayoutGroup> items = new List<Elements.LayoutGroup>();
				// Each sorted top-level group is followed directly by all its subgroups as
				// AllSubGroup lists them. For example, group B with subgroup B1 and group A give
				// A, B, B1.
				foreach (Elements.LayoutGroup group in this.Groups) {
					items.Add(group);
					foreach (Elements.LayoutGroup subGroup in group.AllSubGroup) {
						items.Add(subGroup);
					}
				}

				return items;
			}
		}

		/// <summary>入力アイテム</summary>
		public IList<object> InputItems {
			get {
				Elements.LayoutInput input = null;
				if (this.mLayout != null) {
					input = this.mLayout.InputReference;
				}
				// Returns a fresh empty list when there is no layout or no input reference.
				return input == null ? new List<object>() : input.Items;
			}
		}

		/// <summary>印字履歴アイテム</summary>
		public IList<Elements.LayoutPrintHistoryItem> PrintHistoryItems {
			get {
				Elements.LayoutPrintHistory printHistory = null;
				if (this.mLayout != null) {
					printHistory = this.mLayout.GetPrintHistory();
				}

				return printHistory == null ? new List<Elements.LayoutPrintHistoryItem>() : printHistory.Items;
			}
		}

		/// <summary>条件設定アイテム</summary>
		public IList<Elements.LayoutConditionTableItem> ConditionTableItems {
			get {
				Elements.LayoutConditionTable conditionTable = null;
				if (this.mLayout != null) {
					conditionTable = this.mLayout.GetConditionTable();
				}
				return conditionTable == null ? new List<Elements.LayoutConditionTableItem>() : conditionTable.Items;
			}
		}

		/// <summary>テンプレート配下にあるレイアウトか調べる</summary>
		public bool IsTemplate {
			get {
				if (this.mParent == null) return false;
				return this.mParent is Projects.ProjectTemplate;
			}
		}

		/// <summary>プリセットテーブル配下にあるレイアウトか調べる</summary>
		public bool IsPresetLayout {
			get {
				if (this.mParent == null) return false;
				return this.mParent is Projects.ProjectPresetLayout;
			}
		}

		/// <summary>アンドゥ・リドゥ管理インスタンス</summary>
		public Undo.LayoutUndoManager UndoManager {
			get {
				if (this.mLayout == null) return null;
				return this.mLayout.UndoManager;
			}
		}

		/// <summary>指定アイテムを追加アイテムに挿入する</summary>
		public void AddAdditionalItem(Elements.LayoutItem item) {
			this.mAdditionalItems.Add(item);
		}

		/// <summary>指定アイテムを追加アイテムに挿入する</summary>
		public IList<Elements.LayoutItem> AddAdditionalItem(IList<Elements.LayoutItem> items) {
			List<Elements.LayoutItem> list = new List<Elements.LayoutItem>();
			// The name snapshot is taken once, before the loop, so names added earlier in the same
			// call are not in it. Two new items that share a name are both added.
			IList<Elements.LayoutItem> allItems = this.AllItems;
			foreach (Elements.LayoutItem item in items) {
				bool bAlreadyExist = false;
				foreach (Elements.LayoutItem existItem in allItems) {
					// An item is skipped when its name equals the name of any existing item,
					// whether it comes from the layout, is an additional item or is a special
					// field of one.
					if (existItem.Name == item.Name) {
						bAlreadyExist = true;
						break;
					}
				}
				if (!bAlreadyExist) {
					this.mAdditionalItems.Add(item);
					list.Add(item);
				}
			}
			// Returns only the items actually added, in input order.
			return list;
		}

		/// <summary>指定アイテムを追加アイテムから削除する</summary>
		public void RemoveAdditionalItem(Elements.LayoutItem item) {
			// Removes the first matching occurrence. An item that is not in the list is ignored.
			this.mAdditionalItems.Remove(item);
		}

		/// <summary>指定アイテムを追加アイテムから削除する</summary>
		public void RemoveAdditionalItem(IList<Elements.LayoutItem> items) {
			foreach (Elements.LayoutItem item in items) {
				this.mAdditionalItems.Remove(item);
			}
		}

		/// <summary>指定名称のLayoutItemを取得する</summary>
		public Elements.LayoutItem GetLayoutItem(string itemName) {
			Elements.LayoutItem targetItem = null;
			if (targetItem == null && this.mLayout != null) {
				// The layout's own lookup takes priority; additional items are searched only if it
				// finds nothing.
				targetItem = this.mLayout.GetItem(itemName);
			}
			if (targetItem == null) {
				// Additional items are checked in order, each by its own name before its special
				// fields. The first match ends the search.
				foreach (Elements.LayoutItem item in this.mAdditionalItems) {
					if (item.Name == itemName) {
						targetItem = item;
					}
					Elements.LayoutItemField field = item as Elements.LayoutItemField;
					if (targetItem == null && field != null) {
						foreach (Elements.LayoutItemSpecialField specialField in field.SpecialFields) {
							if (specialField.Name == itemName) {
								targetItem = specialField;
								break;
							}
						}
					}
					if (targetItem != null) break;
				}
			}
			return targetItem;
		}

		/// <summary>指定名称のグループを取得する(サブグループ除く)</summary>
		public Elements.LayoutGroup GetLayoutGroup(string itemName) {
			Elements.LayoutGroup targetItem = null;
			// Searches only the sorted top-level groups and returns null when no group matches.
			foreach (Elements.LayoutGroup group in this.Groups) {
				if (group.Name == itemName) {
					targetItem = group;
					break;
				}
			}
			return targetItem;
		}

		/// <summary>指定名称のグループを取得する(サブグループ含む)</summary>
		public Elements.LayoutGroup GetLayoutGroupIncludeSub(string itemName) {
			Elements.LayoutGroup targetItem = null;
			// Subgroups are searched right after their parent group, in the order
			// GroupsIncludeSubGroup builds.
			foreach (Elements.LayoutGroup group in this.GroupsIncludeSubGroup) {
				if (group.Name == itemName) {
					targetItem = group;
					break;
				}
			}
			return targetItem;
		}

		/// <summary>名称が重複するフィールドを取得する</summary>
		public IList<Elements.LayoutItemField> GetDuplicateNameFields() {
			List<Elements.LayoutItemField> fields = new List<Elements.LayoutItemField>();
			return fields;
		}

		/// <summary>対象フィールドの表示メソッド取得</summary>
		public IList<Elements.LayoutInputDisplay> GetLayoutInputDisplays(Elements.LayoutItemField field) {
			Elements.LayoutInput input = null;
			if (this.mLayout != null) {
				input = this.mLayout.InputReference;
			}
			// Falls back to an empty list when there is no layout or no input reference.
			return input == null ? new List<Elements.LayoutInputDisplay>() : input.GetInputDisplays(field);
		}

		/// <summary>対象フィールドの表示メソッド取得</summary>
		public IList<Elements.LayoutInputSmartDisplay> GetLayoutInputSmartDisplays(Elements.LayoutItemField field) {
			Elements.LayoutInput input = null;
			if (this.mLayout != null) {
				input = this.mLayout.InputReference;
			}
			return input == null ? new List<Elements.LayoutInputSmartDisplay>() : input.GetInputSmartDisplays(field);
		}

		public Rectangle DisplayToPrinter(Rectangle displayRectangle) {
			// Without a layout, the result is an all-zero rectangle instead of a conversion.
			return this.mLayout == null ? new Rectangle() : this.mLayout.DisplayToPrinter(displayRectangle);
		}

		public Rectangle PrinterToDisplay(Rectangle printerRectangle) {
			return this.mLayout == null ? new Rectangle() : this.mLayout.PrinterToDisplay(printerRectangle);
		}

		public bool IsEnabledVariableLabel {
			get {
				// Returns false when there is no layout or its settings are null.
				return this.Settings == null ? false : this.Settings.IsEnabledVariableLabel;
			}
		}

		/// <summary>
		/// The Comparison used to sort the item lists. Ties and null display names are ordered by
		/// String.Compare.
		/// </summary>
		private static int Compare(Elements.LayoutItem x, Elements.LayoutItem y) {
			return String.Compare(x.DisplayName, y.DisplayName);
		}

		/// <summary>
		/// Groups are sorted by Name rather than by a display name.
		/// </summary>
		private static int Compare(Elements.LayoutGroup x, Elements.LayoutGroup y) {
			return String.Compare(x.Name, y.Name);
		}
		#endregion
	}
}
