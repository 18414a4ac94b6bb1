/*
 * Lets the user split store tables between an available list and a selected list, and reports the
 * chosen table numbers. The constructor parses a comma-separated string into
 * mSelectStoreTableNumber, then fills both list views from a lazily loaded map of registration
 * number to display text, read from table 90 of the project finder. The add, remove, double-click
 * and Ctrl+A handlers move items between the views and keep mSelectStoreTableNumber in step by
 * converting each item's text back to a number. After the dialog closes, result() returns the
 * sorted numbers, or null when none are selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Projects;
using DalleTro.Finder;
using DalleTro.Help;

namespace SylaRio
{
	/// <summary>
	/// プリセットテーブルデータ入力の表示結果の配信先を選択するダイアログです。
	/// </summary>
	public partial class PresetTableDataEntryDeliveryDestinationDialog : Form
	{
		/// <summary>
		/// プロジェクト項目の検索
		/// </summary>
		private DalleTro.Finder.ProjectItemFinder mProjectFinder = null;

		/// <summary>
		/// 選択されたストアテーブル番号
		/// </summary>
		List<int> mSelectStoreTableNumber = null;

		/// <summary>
		/// ストアテーブルに保存した文字列
		/// </summary>
		Dictionary<int, string> mStoreTableStrings = null;

		/// <summary>
		/// PresetTableDataEntryDeliveryDestinationDialog クラスのインスタンスを初期化します
		/// </summary>
		public PresetTableDataEntryDeliveryDestinationDialog(DalleTro.Finder.ProjectItemFinder projectItemFinder, string storeTableString)
		{
			InitializeComponent();
			// The finder must be stored before parsing, because converting text to a number reads
			// StoreTableStrings, which loads from the finder; InitializeComponent comes first so
			// the list views exist when they are filled.
			mProjectFinder = projectItemFinder;
			storeTableStringAnalysis(storeTableString);
			InitializeListView();
		}

		/// <summary>
		/// 選択されているストアテーブルの文字列分析を行います。
		/// </summary>
		private void storeTableStringAnalysis(string storeTableString)
		{
			// Null here means no entry parsed to a nonzero number, and later code treats null as
			// "nothing selected".
			mSelectStoreTableNumber = ParseSelectedStoreTables(storeTableString);

		}

		/// <summary>
		/// リストビューの初期化
		/// </summary>
		private void InitializeListView()
		{
			InitializelistViewSetValues();
			autoResizeListView();
		}

		/// <summary>
		/// ストアテーブルの列の幅を自動調整
		/// </summary>
		private void autoResizeListView()
		{
			listViewSelectStoreTables.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
			listViewSelectEnableStoreTables.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
		}

		/// <summary>
		/// リストビューの値の初期化
		/// </summary>
		private void InitializelistViewSetValues()
		{
			// With no map, both lists stay empty, but any numbers parsed from the input stay in
			// mSelectStoreTableNumber and are still returned by result().
			if (StoreTableStrings == null)
			{
				return;
			}

			List<int> listSelected = new List<int>();
			List<int> listEnable = new List<int>();

			if (mSelectStoreTableNumber != null)
			{
				// 選択
				foreach (int no in mSelectStoreTableNumber)
				{
					listSelected.Add(no);
				}
			}

			foreach (int no in StoreTableStrings.Keys)
			{
				// Example: selected {5, 2} and map keys {1, 2, 5, 7}; after sorting, the selected
				// list shows 2, 5 and the available list shows 1, 7.
				if (mSelectStoreTableNumber == null || (!mSelectStoreTableNumber.Contains(no)))
				{
					// 非選択
					listEnable.Add(no);
				}
			}

			listSelected.Sort();
			listEnable.Sort();

			foreach (int no in listSelected)
			{
				string value;
				// A selected number missing from the map is still shown, in square brackets (4
				// becomes "[4]"), so it can be seen and removed.
				if (StoreTableStrings.Keys.Contains(no))
				{
					value = StoreTableStrings[no];
				}
				else
				{
					value = "[" + no.ToString() + "]";
				}
				ListViewItem item = new ListViewItem(value);
				item.Tag = value;
				listViewSelectStoreTables.Items.Add(item);
			}

			foreach (int no in listEnable)
			{
				string value = StoreTableStrings[no];
				ListViewItem item = new ListViewItem(value);
				item.Tag = value;
				listViewSelectEnableStoreTables.Items.Add(item);
			}
		}

		/// <summary>
		/// 選択結果を取得
		/// </summary>
		public List<int> result()
		{
			if (mSelectStoreTableNumber != null && 0 < mSelectStoreTableNumber.Count)
			{
				// Sorts the stored list in place and returns that same instance.
				mSelectStoreTableNumber.Sort();
				return mSelectStoreTableNumber;
			}
			return null;
		}

		/// <summary>
		/// ストアテーブル一覧の[コントロール＋A]キー押下による全選択
		/// </summary>
		private void listViewSelectEnableStoreTables_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A)
			{
				foreach (ListViewItem item in listViewSelectEnableStoreTables.Items)
				{
					item.Selected = true;
				}
			}
		}

		/// <summary>
		/// 選択ストアテーブルの一覧の[コントロール＋A]キー押下による全選択
		/// </summary>
		private void listViewSelectStoreTables_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A)
			{
				foreach (ListViewItem item in listViewSelectStoreTables.Items)
				{
					item.Selected = true;
				}
			}
		}

		/// <summary>
		/// [追加>]押下による選択
		/// </summary>
		private void buttonAddSelectStoreTable_Click(object sender, EventArgs e)
		{
			if (0 < listViewSelectEnableStoreTables.SelectedItems.Count)
			{
				foreach (ListViewItem item in listViewSelectEnableStoreTables.SelectedItems)
				{
					AddToSelectedStoreTable(item);
				}

				ResetListView(listViewSelectStoreTables);
			}
		}

		/// <summary>
		/// [<解除]押下による選択解除
		/// </summary>
		private void buttonLeaveSelectStoreTable_Click(object sender, EventArgs e)
		{
			if (0 < listViewSelectStoreTables.SelectedItems.Count)
			{
				foreach (ListViewItem item in listViewSelectStoreTables.SelectedItems)
				{
					RemoveFromSelectedStoreTable(item);
				}

				ResetListView(listViewSelectEnableStoreTables);
			}
		}

		/// <summary>
		/// 選択ストアテーブルの追加
		/// </summary>
		private void AddToSelectedStoreTable(ListViewItem item)
		{
			// The item leaves its current list before joining the other, because a ListViewItem
			// can belong to only one ListView at a time.
			listViewSelectEnableStoreTables.Items.Remove(item);
			listViewSelectStoreTables.Items.Add(item);
			if (mSelectStoreTableNumber == null)
			{
				mSelectStoreTableNumber = new List<int>();
			}
			// The number comes from the item's text, not its Tag, so the text must match a map
			// value or a form the fallback parser accepts.
			mSelectStoreTableNumber.Add(ConvartStoreTableStringToStoreTableNumber(item.Text));
		}

		/// <summary>
		/// 選択ストアテーブルの削除
		/// </summary>
		private void RemoveFromSelectedStoreTable(ListViewItem item)
		{
			listViewSelectStoreTables.Items.Remove(item);
			listViewSelectEnableStoreTables.Items.Add(item);
			// List.Remove drops only the first matching number; an emptied list is reset to null,
			// so result() and the null checks see "nothing selected" in one form.
			mSelectStoreTableNumber.Remove(ConvartStoreTableStringToStoreTableNumber(item.Text));
			if (mSelectStoreTableNumber.Count == 0)
			{
				mSelectStoreTableNumber = null;
			}
		}

		/// <summary>
		/// 指定のリストビューを並べ替え、列幅を調整
		/// </summary>
		private void ResetListView(ListView listView)
		{
			// Column widths of both lists are refit after sorting, because moved items may change
			// the widest entry.
			listView.ListViewItemSorter = new ListViewItemComparer();

			listView.Sort();

			autoResizeListView();
		}

		/// <summary>
		/// ストアテーブルの名称からストアテーブル番号に変換
		/// </summary>
		private int ConvartStoreTableStringToStoreTableNumber(string storeTableString)
		{
			int storeTableNumber = 0;

			// Going through the property loads the map on first use; the loop can then read
			// mStoreTableStrings directly, since the property sets it whenever it returns
			// non-null. Text matching no value goes to the helper parser, and 0 means "not found",
			// which ParseSelectedStoreTables drops.
			if (StoreTableStrings != null && StoreTableStrings.ContainsValue(storeTableString))
			{
				foreach (KeyValuePair<int, string> keyValuePair in mStoreTableStrings)
				{
					if (storeTableString == keyValuePair.Value)
					{
						storeTableNumber = keyValuePair.Key;
						break;
					}
				}
			}
			else
			{
				storeTableNumber = PresetTableDataEntryHelper.ParseSquareBracketSplit(storeTableString);
			}
			return storeTableNumber;
		}

		/// <summary>
		/// ストアテーブル番号からストアテーブルの名称に変換
		/// </summary>
		private string ConvartStoreTableNumberToStoreTableString(int storeTableNumber)
		{
			string str = null;

			// Reads the field directly, so it never triggers loading; returns null when the map is
			// unloaded or lacks the number.
			if (mStoreTableStrings != null)
			{
				if (mStoreTableStrings.ContainsKey(storeTableNumber))
				{
					str = mStoreTableStrings[storeTableNumber];
				}
			}
			return str;
		}

		/// <summary>
		/// プロジェクトストアテーブルからストアテーブル文字を取得
		/// </summary>
		private string GetStoreTableValue(ProjectTable projectStoreTable)
		{
			if (projectStoreTable == null)
			{
				return string.Empty;
			}

			// Example: No 3 and Name "Tank" give "[3]Tank"; a null table gives an empty string.
			string value = "[" + projectStoreTable.No.ToString() + "]" + projectStoreTable.Name.ToString();

			return value;
		}

		/// <summary>
		/// ストアテーブル一覧でのダブルクリック
		/// </summary>
		private void listViewSelectEnableStoreTable_DoubleClick(object sender, EventArgs e)
		{
			ListView listView = sender as ListView;
			// Takes the first selected item of the double-clicked list, moves it, and re-sorts the
			// destination, as the buttons do.
			ListViewItem item = listView.SelectedItems[0];

			if (item != null)
			{
				AddToSelectedStoreTable(item);

				ResetListView(listViewSelectStoreTables);
			}
		}

		/// <summary>
		/// 選択ストアテーブル一覧でのダブルクリック
		/// </summary>
		private void listViewSelectStoreTable_DoubleClick(object sender, EventArgs e)
		{
			ListView listView = sender as ListView;
			ListViewItem item = listView.SelectedItems[0];

			if (item != null)
			{
				RemoveFromSelectedStoreTable(item);

				ResetListView(listViewSelectEnableStoreTables);
			}
		}

		#region ヘルプ
		/// <summary>
		/// ヘルプ呼び出し
		/// </summary>
		private void PresetTableDataEntryDeliveryDestinationDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Cancelling keeps the form out of its context-help mode, so the title-bar help
				// button goes straight to ShowHelp.
				e.Cancel = true;
				ShowHelp();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// ヘルプが要求された場合
		/// </summary>
		private void PresetTableDataEntryDeliveryDestinationDialog_HelpRequested(object sender, HelpEventArgs helpEvent)
		{
			try
			{
				// Marking the request handled stops it from passing to parent controls; any
				// failure while opening help is shown in an error box.
				helpEvent.Handled = true;
				ShowHelp();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// ヘルプ表示
		/// </summary>
		private static void ShowHelp()
		{
			HelpInfo.ShowHelp("PresetTableDataEntryDeliveryDestinationDialog");
		}

		#endregion

		/// <summary>
		/// 保存されているストア表の名称
		/// </summary>
		Dictionary<int, string> StoreTableStrings
		{
			get
			{
				// The map is cached after the first successful load; a missing finder or table
				// returns null without caching, so later reads retry.
				if (mStoreTableStrings != null)
				{
					return mStoreTableStrings;
				}
				if (mProjectFinder == null)
				{
					return null;
				}

				var deviceInfo = mProjectFinder.InputDeviceInfo;

				// ストアテーブルを取得
				int storeTableNo = 90;
				Table tableStore = mProjectFinder.GetTable(storeTableNo);
				if (tableStore == null) return null;
				StringTable tableStoreF = tableStore as StringTable;

				// テーブルデータの情報を読み込む
				Dictionary<int, StringTableRecord> records = tableStoreF.GetRecords();

				mStoreTableStrings = new Dictionary<int, string>();
				//文字配列列挙
				foreach (int no in records.Keys)
				{
					// Keeps only records with data and a nonzero registration number, keyed by
					// registration number rather than record key; when two records share a number,
					// the first enumerated wins.
					if (records[no] != null && records[no].Data != null && records[no].Data.Length > 0 && records[no].RegistrationNo != 0)
					{
						if (!mStoreTableStrings.ContainsKey(records[no].RegistrationNo))
						{
							mStoreTableStrings.Add(records[no].RegistrationNo, records[no].RegistrationNoAndDataString(0));
						}
					}
				}

				return mStoreTableStrings;
			}
		}

		/// <summary>
		/// 選択されたストアテーブルの番号
		/// </summary>
		public List<int> ParseSelectedStoreTables(string storeTableNoList)
		{
			// The argument is split directly, so it must not be null. Example: with map {3:"a",
			// 5:"b"}, "a,b" yields [3, 5]; pieces that convert to 0 are skipped, and if none
			// remain the result is null.
			string[] strtables = storeTableNoList.Split(new char[] { ',' });
			List<int> selectStoreTables = new List<int>();			//選択したストアテーブル置き場

			for (int i = 0; i < strtables.Length; i++)
			{
				int num = ConvartStoreTableStringToStoreTableNumber(strtables[i]);
				if (num != 0)
				{
					selectStoreTables.Add(num);
				}
			}

			if (selectStoreTables.Count == 0)
			{
				selectStoreTables = null;
			}
			return selectStoreTables;
		}

	}
}
