/*
 * Base ListView for the project item lists. Subclasses add their columns in their constructors and
 * fill the rows in UpdateListViewItem, which runs each time Project is set. UpdateItems reconciles
 * the existing rows against a fresh sequence of objects, reusing rows by their Tag. The shared
 * mSelectionChanging flag keeps SelectionChanged quiet while rows or selection change in bulk,
 * then lets it be raised once at the end. Selection and focus are exposed as model objects taken
 * from item Tags, and helpers cover the header sort direction and right-click menus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SylaRio.ProjectViews
{
	#region ProjectListView クラス
	/// <summary>
	/// プロジェクトの項目を一覧表示するリスト ビューの基本クラス
	/// </summary>
	public abstract class ProjectListView : ListView, IProjectView
	{
		/// <summary>
		/// 表示するプロジェクト
		/// </summary>
		private DalleTro.Projects.Project mProject;

		/// <summary>
		/// 項目を更新している間は true にして、選択変更イベントを抑止します。
		/// </summary>
		protected bool mSelectionChanging;

		/// <summary>
		/// 選択オブジェクトが変更されたときに発生します。
		/// </summary>
		public event EventHandler SelectionChanged;

		#region ProjectListView - コンストラクタ
		/// <summary>
		/// プロジェクト リスト ビューのコンストラクタ
		/// </summary>
		public ProjectListView()
		{
			this.mProject = null;
			this.mSelectionChanging = false;
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 表示するプロジェクトを取得または設定します。設定すると表示を更新します。
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual DalleTro.Projects.Project Project
		{
			get { return this.mProject; }
			set
			{
				this.mProject = value;
				// Assigning the same project again still rebuilds the rows.
				this.UpdateListViewItem();
			}
		}

		/// <summary>
		/// 表示しているフォルダの種類
		/// </summary>
		public abstract ProjectViewFolderTypes SelectedFolder { get; }

		/// <summary>
		/// フォルダー参照決定時の参照元オブジェクト
		/// </summary>
		public virtual object RootObject
		{
			get { return null; }
		}

		/// <summary>
		/// 表示しているオブジェクト
		/// </summary>
		public IList<object> DisplayedObjects
		{
			get
			{
				List<object> objects = new List<object>();
				foreach (ListViewItem item in this.Items)
				{
					if (item.Tag != null)
					{
						objects.Add(item.Tag);
					}
				}
				return objects;
			}
		}

		/// <summary>
		/// 選択しているオブジェクトを取得または設定します。
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IList<object> SelectedObjects
		{
			get
			{
				List<object> objects = new List<object>();
				foreach (ListViewItem item in this.SelectedItems)
				{
					if (item.Tag != null)
					{
						objects.Add(item.Tag);
					}
				}
				return objects;
			}
			set
			{
				try
				{
					this.mSelectionChanging = true;
					ListViewItem focused = null;
					foreach (ListViewItem item in this.Items)
					{
						// A null value deselects every row. Rows are matched by Contains on their
						// Tag, so only rows whose object is in value stay selected.
						bool selected = (value != null) && (item.Tag != null) && value.Contains(item.Tag);
						item.Selected = selected;
						// The first matching row in display order, not in value's order, gets the
						// focus and is scrolled into view.
						if (selected && focused == null)
						{
							focused = item;
						}
					}
					if (focused != null)
					{
						focused.Focused = true;
						focused.EnsureVisible();
					}
				}
				finally
				{
					this.mSelectionChanging = false;
					// Each item.Selected change above goes through OnSelectedIndexChanged and is
					// silenced by the flag. This call raises a single SelectionChanged afterwards,
					// even if the loop threw.
					this.OnSelectionChanged();
				}
			}
		}

		/// <summary>
		/// フォーカスを持っている現在のオブジェクト
		/// </summary>
		public object CurrentObject
		{
			get
			{
				ListViewItem item = this.FocusedItem;
				// The focused row counts only while it is also selected; otherwise the first
				// selected row is used. Null is returned when nothing is selected.
				if (item == null || item.Selected == false)
				{
					item = (this.SelectedItems.Count > 0) ? this.SelectedItems[0] : null;
				}
				return (item == null) ? null : item.Tag;
			}
		}
		#endregion

		#region メソッド
		/// <summary>
		/// プロジェクトの項目の表示情報を更新します。
		/// </summary>
		protected abstract void UpdateListViewItem();

		/// <summary>
		/// 指定の位置にある項目を取得します。既存の項目はその位置へ移動し、なければ作成します。
		/// </summary>
		/// <param name="existing">既存の項目 (なければ null)</param>
		/// <param name="index">表示位置</param>
		/// <param name="key">項目のキー</param>
		/// <param name="imageIndex">イメージのインデックス</param>
		/// <returns>指定の位置の項目</returns>
		protected ListViewItem FindCreateItemByKey(ListViewItem existing, int index, string key, int imageIndex)
		{
			ListViewItem item = existing;
			if (item == null)
			{
				item = new ListViewItem();
				// The index is clamped to the count, so index 5 with 3 rows appends at position 3.
				this.Items.Insert(Math.Min(index, this.Items.Count), item);
			}
			else if (item.Index != index)
			{
				// Removing and reinserting a row clears its selection, so the selection is read
				// before the move and restored after it.
				bool selected = item.Selected;
				this.Items.Remove(item);
				this.Items.Insert(Math.Min(index, this.Items.Count), item);
				item.Selected = selected;
			}
			item.Name = key;
			item.ImageIndex = imageIndex;
			return item;
		}

		/// <summary>
		/// 指定の位置以降の項目を削除します。
		/// </summary>
		/// <param name="index">削除を始める位置</param>
		protected void RemoveNodeFrom(int index)
		{
			// Trims from the end until exactly index rows remain. Index 0 empties the list, and an
			// index at or beyond the count removes nothing.
			while (this.Items.Count > index)
			{
				this.Items.RemoveAt(this.Items.Count - 1);
			}
		}

		/// <summary>
		/// 項目を objects の順に更新します。同じオブジェクトの項目は再利用し、余った項目は削除します。
		/// </summary>
		/// <param name="objects">表示するオブジェクト (null のときは空にする)</param>
		/// <param name="getTexts">オブジェクトの各列の文字列 (先頭が項目のキー)</param>
		/// <param name="imageIndex">イメージのインデックス</param>
		/// <param name="defaultComparer">並び替えが未設定のときに用いる比較クラス</param>
		protected void UpdateItems(System.Collections.IEnumerable objects, Func<object, string[]> getTexts, int imageIndex, System.Collections.IComparer defaultComparer)
		{
			try
			{
				this.BeginUpdate();
				this.mSelectionChanging = true;

				// The active sorter is taken off during the rebuild so that rows land at the
				// positions index gives them, then put back at the end. defaultComparer applies
				// only when no sorter was set.
				System.Collections.IComparer comparer = this.ListViewItemSorter ?? defaultComparer;
				this.ListViewItemSorter = null;

				Dictionary<object, ListViewItem> table = new Dictionary<object, ListViewItem>();
				foreach (ListViewItem item in this.Items)
				{
					if (item.Tag != null)
					{
						table[item.Tag] = item;
					}
				}

				int index = 0;
				if (objects != null)
				{
					foreach (object obj in objects)
					{
						ListViewItem item;
						if (table.TryGetValue(obj, out item))
						{
							// Removing the match means an object listed twice in objects gets a
							// second, new row rather than sharing one.
							table.Remove(obj);
						}
						string[] texts = getTexts(obj);
						// texts[0] becomes both the row's key and its first column, so getTexts
						// must return at least one string.
						item = this.FindCreateItemByKey(item, index, texts[0], imageIndex);
						while (item.SubItems.Count < texts.Length)
						{
							item.SubItems.Add(new ListViewItem.ListViewSubItem());
						}
						for (int i = 0; i < texts.Length; i++)
						{
							item.SubItems[i].Text = texts[i];
						}
						item.Tag = obj;
						index++;
					}
				}
				// Example: with rows [A, B, C] and objects [C, A], C moves to 0, A stays at 1, B
				// is left at 2, and this call removes B.
				this.RemoveNodeFrom(index);

				this.ListViewItemSorter = comparer;
			}
			finally
			{
				this.EndUpdate();
				this.mSelectionChanging = false;
				this.OnSelectionChanged();
			}
		}

		/// <summary>
		/// 列見出しのクリックで次に用いる並び順を取得します。同じ列のときは昇順と降順を切り替えます。
		/// </summary>
		/// <param name="sameColumn">前回と同じ列か</param>
		/// <param name="current">現在の並び順</param>
		protected static SortOrder GetNextSortOrder(bool sameColumn, SortOrder current)
		{
			// Example: the first click on a column gives Ascending, the next click on the same
			// column gives Descending, then Ascending again. Clicking a different column restarts
			// at Ascending.
			return (sameColumn && current == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
		}

		/// <summary>
		/// 右クリックで、項目が選択されていれば itemMenu、いなければ noSelectionMenu を表示します。
		/// </summary>
		protected void ShowContextMenu(MouseEventArgs e, ContextMenuStrip itemMenu, ContextMenuStrip noSelectionMenu)
		{
			if (e.Button == MouseButtons.Right)
			{
				// Only the right button opens a menu, and a null menu for the current case shows
				// nothing.
				ContextMenuStrip contextMenuStrip = (this.SelectedItems.Count > 0) ? itemMenu : noSelectionMenu;
				if (contextMenuStrip != null)
				{
					contextMenuStrip.Show(this, e.Location);
				}
			}
		}

		/// <summary>
		/// 項目の種類のアイコンを付けた詳細表示 (行全体を選択) にします。
		/// </summary>
		protected void InitializeDetailsView(System.Drawing.Image icon)
		{
			ImageList imageList = new ImageList();
			imageList.ColorDepth = ColorDepth.Depth24Bit;
			imageList.TransparentColor = System.Drawing.Color.Magenta;
			// The single icon sits at image index 0, which is the imageIndex the subclasses pass
			// to UpdateItems.
			imageList.Images.Add(icon);
			this.SmallImageList = imageList;
			this.View = System.Windows.Forms.View.Details;
			this.FullRowSelect = true;
			this.HideSelection = false;
			this.DoubleBuffered = true;
		}

		/// <summary>
		/// 列見出しを追加します。
		/// </summary>
		protected ColumnHeader AddColumn(string text, int width)
		{
			ColumnHeader column = new ColumnHeader();
			column.Text = text;
			column.Width = width;
			this.Columns.Add(column);
			return column;
		}

		/// <summary>
		/// 選択が変わったときに、更新中でなければ SelectionChanged イベントを発生させます。
		/// </summary>
		protected virtual void OnSelectionChanged()
		{
			if (this.mSelectionChanging == false)
			{
				EventHandler handler = this.SelectionChanged;
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// 選択項目が変わったときに SelectionChanged イベントを発生させます。
		/// </summary>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			this.OnSelectionChanged();
		}
		#endregion
	}
	#endregion
}
