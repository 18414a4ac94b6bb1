/*
 * Lists the project's external characters by number and name, reusing existing rows on each
 * refresh and matching them by character number. A right-click shows one of two menus, depending
 * on whether any row is selected. Clicking a column sorts by that column through
 * ListViewExCharComparer and toggles the direction on repeated clicks. UpdateSortGryph keeps the
 * header sort marks in line with whatever sorter is currently set.
 */
using System;
using LorveVelEmu;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SylaRio.ProjectViews
{
	#region ExCharListView クラス
	/// <summary>
	/// 外字リスト ビュー
	/// </summary>
	public class ExCharListView : ProjectListView
	{
		private System.ComponentModel.IContainer components;
		private ImageList imageListExChar;
		private ColumnHeader columnHeaderNo;
		private ColumnHeader columnHeaderName;

// ********************************************************
//	コンストラクタ
// ********************************************************
		#region ExCharListView - コンストラクタ
		/// <summary>
		/// 外字リスト ビューのコンストラクタ
		/// </summary>
		public ExCharListView() : base()
		{
			InitializeComponent();
			// The icon is added after InitializeComponent, once the image list exists.
			this.imageListExChar.Images.Add(SylaRio.Properties.Resources.ExChar16);
			this.DoubleBuffered = true;
		}
		#endregion

		/// <summary>
		/// 使用するリソースをすべて破棄します。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region InitializeComponent - コンポーネントを初期化します。
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExCharListView));
			this.imageListExChar = new ImageList(this.components);
			this.columnHeaderNo = new ColumnHeader();
			this.columnHeaderName = new ColumnHeader();
			this.SuspendLayout();
			// 
			// imageListExChar
			// 
			this.imageListExChar.ColorDepth = ColorDepth.Depth24Bit;
			resources.ApplyResources(this.imageListExChar, "imageListExChar");
			this.imageListExChar.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// columnHeaderNo
			// 
			resources.ApplyResources(this.columnHeaderNo, "columnHeaderNo");
			// 
			// columnHeaderName
			// 
			resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
			// 
			// ExCharListView
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Columns.AddRange(new ColumnHeader[] { this.columnHeaderNo, this.columnHeaderName });
			this.Font = null;
			this.FullRowSelect = true;
			this.HideSelection = false;
			this.SmallImageList = this.imageListExChar;
			this.View = System.Windows.Forms.View.Details;
			this.ResumeLayout(false);
		}
		#endregion

// ********************************************************
//	プロパティ
// ********************************************************
		#region SelectedFolder - プロジェクト 内で選択されているフォルダ
		/// <summary>
		/// プロジェクト 内で選択されているフォルダ
		/// </summary>
		public override ProjectViewFolderTypes SelectedFolder
		{
			get { return ProjectViewFolderTypes.ExChar;	}
		}
		#endregion

		#region プロパティ - ContextMenuStrip
		private ContextMenuStrip mContextMenuStripExChar;
		/// <summary>
		/// 項目が選択されているときのコンテキスト メニュー
		/// </summary>
		public ContextMenuStrip ContextMenuStripExChar
		{
			get { return this.mContextMenuStripExChar; }
			set { this.mContextMenuStripExChar = value; }
		}

		private ContextMenuStrip mContextMenuStripNoSelection;
		/// <summary>
		/// 項目が選択されていないときのコンテキスト メニュー
		/// </summary>
		public ContextMenuStrip ContextMenuStripNoSelection
		{
			get { return this.mContextMenuStripNoSelection; }
			set { this.mContextMenuStripNoSelection = value; }
		}
		#endregion

// ********************************************************
//	イベント
// ********************************************************
		#region OnMouseUp - マウス ボタンが押し上げられたときに発生します。
		/// <summary>
		/// このメソッドが呼び出されたときにマウス ボタンが解放された場合、<see cref="ListView.MouseUp"/> イベントが発生します。
		/// </summary>
		/// <param name="e">イベント データを格納している <see cref="MouseEventArgs"/>です。</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			// If no menu was assigned for the current selection state, nothing is shown.
			if (e.Button == MouseButtons.Right)
			{
				ContextMenuStrip contextMenuStrip;

				ListView.SelectedListViewItemCollection selectedItems = this.SelectedItems;
				if (selectedItems.Count > 0)
				{
					contextMenuStrip = this.mContextMenuStripExChar;
				}
				else
				{
					contextMenuStrip = this.mContextMenuStripNoSelection;
				}

				if (contextMenuStrip != null)
				{
					contextMenuStrip.Show(this, e.Location);
				}
			}
		}
		#endregion

		#region OnColumnClick - ColumnClick イベントを発生させます。
		/// <summary>
		/// ユーザーが ListView コントロール内の列ヘッダーをクリックすると発生します。
		/// </summary>
		/// <param name="e">このメソッドが発生したときに <see cref="ColumnClickEventArgs"/> に渡されるイベント データ。</param>
		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			ExCharCompareTypes compareType;
			// A column that is neither No nor Name gives compare type None.
			if (e.Column == this.columnHeaderNo.Index)
			{
				compareType =ExCharCompareTypes.No;
			}
			else if (e.Column == this.columnHeaderName.Index)
			{
				compareType = ExCharCompareTypes.Name;
			}
			else
			{
				compareType = ExCharCompareTypes.None;
			}

			SortOrder sortOrder;
			ListViewExCharComparer comparer = this.ListViewItemSorter as ListViewExCharComparer;
			if (comparer != null)
			{
				// ソート列が変わっていたらトグルには含めない
				if (comparer.CompareType != compareType)
				{
					comparer = null;
				}
			}

			if (comparer == null)
			{
				sortOrder = SortOrder.Ascending;
			}
			else
			{
				switch (comparer.SortOrder)
				{
				case SortOrder.Ascending:
					sortOrder = SortOrder.Descending;
					break;
				default:
					sortOrder = SortOrder.Ascending;
					break;
				}

			}
			// A new comparer is assigned on each click, which makes the list sort again.
			this.ListViewItemSorter = new ListViewExCharComparer(compareType, sortOrder);
			UpdateSortGryph();

			base.OnColumnClick(e);
		}

		/// <summary>
		/// Shows the current comparer's direction on its matching column and clears the mark on
		/// every other column, or on every column when no comparer is set.
		/// </summary>
		private void UpdateSortGryph()
		{
			ListViewHelper helper = new ListViewHelper(this);
			ListViewExCharComparer comparer = this.ListViewItemSorter as ListViewExCharComparer;

			int columnCount = this.Columns.Count;
			for (int i = 0; i < columnCount; i++)
			{
				SortOrder sortOrder;
				if (comparer == null)
				{
					sortOrder = SortOrder.None;
				}
				else
				{
					bool equals;
					ColumnHeader columnHeader = this.Columns[i];
					if (columnHeader == this.columnHeaderNo)
					{
						equals = comparer.CompareType == ExCharCompareTypes.No;
					}
					else if (columnHeader == this.columnHeaderName)
					{
						equals = comparer.CompareType == ExCharCompareTypes.Name;
					}
					else
					{
						equals = false;
					}

					if (equals)
					{
						sortOrder = comparer.SortOrder;
					}
					else
					{
						sortOrder = SortOrder.None;
					}
				}

				helper.SetSortGryph(i, sortOrder);
			}
		}
		#endregion

		#region UpdateListViewItem - 表示情報を更新します。
		/// <summary>
		/// プロジェクト 項目の表示情報を更新します。
		/// </summary>
		protected override void UpdateListViewItem()
		{
			// プロジェクト
			DalleTro.Projects.Project prj = this.Project;
			// Without a project the rows are simply cleared, and no selection-change notification
			// is raised.
			if (prj == null)
			{
				this.Items.Clear();
			}
			else
			{
				try
				{
					this.BeginUpdate();
					this.mSelectionChanging = true;

					System.Collections.IComparer comparer = this.ListViewItemSorter;
					// The sorter is removed while rows are updated, so items are not re-sorted
					// after each change, and it is set again at the end.
					this.ListViewItemSorter = null;

					Dictionary<string, ListViewItem> table = new Dictionary<string, ListViewItem>();
					foreach (ListViewItem item in this.Items)
					{
						DalleTro.Projects.ProjectExChar exChar = item.Tag as DalleTro.Projects.ProjectExChar;
						if (exChar != null)
						{
							string key = exChar.No.ToString(System.Globalization.CultureInfo.InvariantCulture);
							// Existing rows are indexed by character number. If two rows share a
							// number, the later one wins.
							table[key] = item;
						}
					}

					int index = 0;
					foreach (DalleTro.Projects.ProjectExChar exChar in prj.ExChars)
					{
						string key = exChar.No.ToString(System.Globalization.CultureInfo.InvariantCulture);

						ListViewItem item;
						// Each reused row is taken out of the table, so a duplicate number in the
						// project gets a null row and is created anew.
						if (table.ContainsKey(key))
						{
							item = table[key];
							table.Remove(key);
						}
						else
						{
							item = null;
						}

						// 表示情報を更新する
						item = this.FindCreateItemByKey(item, index, key, 0);

						ListViewItem.ListViewSubItemCollection subItems = item.SubItems;
						// At least three sub-items are ensured before indexes 0 and 1 are written.
						while (subItems.Count < 3)
						{
							subItems.Add(new ListViewItem.ListViewSubItem());
						}

						subItems[0].Text = exChar.No.ToString(System.Globalization.CultureInfo.InvariantCulture);
						subItems[1].Text = exChar.Name;

						item.Tag = exChar;
						index++;
					}

					// At this point index equals the number of characters in the project.
					RemoveNodeFrom(index);

					bool modified;
					if (comparer == null)
					{
						// When no sorter was set before the refresh, the list defaults to
						// ascending by number and the header marks are updated; a sorter that
						// already existed keeps its marks.
						comparer = new ListViewExCharComparer(ExCharCompareTypes.No, SortOrder.Ascending);
						modified = true;
					}
					else
					{
						modified = false;
					}
					this.ListViewItemSorter = comparer;
					if (modified)
					{
						UpdateSortGryph();
					}
				}
				finally
				{
					this.EndUpdate();

					// The flag is cleared first, so the single OnSelectionChanged call after the
					// rebuild is not suppressed.
					this.mSelectionChanging = false;
					OnSelectionChanged();
				}
			}
		}
		#endregion
	}
	#endregion
}
