/*
 * Shows one object, or the items of a list together, in a property grid that fills a dockable
 * window. Setting CurrentObject is the single entry point: it stores the value and routes it to
 * either the grid's single selection or its multiple selection.
 */
using System.Collections;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace SylaRio
{
	/// <summary>
	/// プロパティ ウィンドウ (選択オブジェクトのプロパティをプロパティ グリッドで表示するドッキング ウィンドウ)
	/// </summary>
	public class PropertyWindow : DockContent
	{
		/// <summary>
		/// プロパティ グリッド
		/// </summary>
		public PropertyGrid propertyGrid;

		/// <summary>
		/// 表示しているオブジェクト
		/// </summary>
		private object mCurrentObject;

		/// <summary>
		/// プロパティ ウィンドウのコンストラクタ
		/// </summary>
		public PropertyWindow()
		{
			this.propertyGrid = new PropertyGrid();
			this.propertyGrid.Dock = DockStyle.Fill;
			this.propertyGrid.Name = "propertyGrid";
			this.Controls.Add(this.propertyGrid);

			this.Name = "PropertyWindow";
			// Closing only hides the window, so the same instance and its grid can be shown again.
			this.HideOnClose = true;
			this.DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Float;
			this.Icon = Properties.Settings.Default.ApplicationIcon;
		}

		/// <summary>
		/// 表示するオブジェクトを取得または設定します。リストのときは、その要素をまとめて表示します。
		/// </summary>
		public object CurrentObject
		{
			get { return this.mCurrentObject; }
			set
			{
				this.mCurrentObject = value;
				IList list = value as IList;
				if (list != null)
				{
					object[] objects = new object[list.Count];
					// A list is copied into an array because SelectedObjects takes an object
					// array; the grid then edits the elements, not the list itself.
					list.CopyTo(objects, 0);
					this.propertyGrid.SelectedObjects = objects;
				}
				else
				{
					this.propertyGrid.SelectedObject = value;
				}
			}
		}

		/// <summary>
		/// ドッキング状態の保存で用いる識別文字列
		/// </summary>
		protected override string GetPersistString()
		{
			// The full type name is the key for this window when the docking layout is saved, so
			// every instance gives the same string.
			return typeof(PropertyWindow).ToString();
		}
	}
}
