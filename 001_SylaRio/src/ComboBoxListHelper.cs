/*
 * Fills combo boxes with the standard values a property's TypeConverter reports. Either it lists
 * those values, formatted by the same converter, or it maps numeric standard values to project
 * tables or graphics through the component's ProjectItemFinder. Each path resolves the property
 * from the first of possibly several components and wraps instance and site in a PropertyContext
 * for the converter. FillComboBox then replaces the items and installs a Format handler, and the
 * selection is applied last. A static dictionary holds the current Format handler per combo box,
 * so a refill detaches the previous one first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Finder;
using DalleTro.Projects;

namespace SylaRio
{
	/// <summary>
	/// プロパティの型コンバータが返す標準値で、コンボボックスの項目を作成します。
	/// </summary>
	public static class ComboBoxListHelper
	{
		/// <summary>
		/// 項目の表示文字列を返すハンドラ (コンボボックスごと)
		/// </summary>
		private static readonly Dictionary<ComboBox, ListControlConvertEventHandler> mFormatHandlers = new Dictionary<ComboBox, ListControlConvertEventHandler>();

		#region CreateItemComboBoxProperty - プロパティの標準値で項目を作成します。
		/// <summary>
		/// プロパティの標準値で項目を作成し、指定の値を選択します。
		/// </summary>
		public static void CreateItemComboBoxProperty(ComboBox comboBox, object component, string propertyName, ISite site, object selectedValue)
		{
			CreateItemComboBoxProperty(comboBox, component, propertyName, site, selectedValue, false);
		}

		/// <summary>
		/// プロパティの標準値で項目を作成し、指定の値を選択します。
		/// </summary>
		/// <param name="comboBox">コンボボックス</param>
		/// <param name="component">プロパティを持つオブジェクト (複数のときはそのリスト)</param>
		/// <param name="propertyName">プロパティ名</param>
		/// <param name="site">サイト</param>
		/// <param name="selectedValue">選択する値 (null のときは選択しない)</param>
		/// <param name="showValueNotInList">値が標準値にないとき、その文字列を表示するか</param>
		public static void CreateItemComboBoxProperty(ComboBox comboBox, object component, string propertyName, ISite site, object selectedValue, bool showValueNotInList)
		{
			object instance;
			// Null is returned for a null component, an empty list or an unknown property name;
			// values then stays empty and the combo box ends up with no items.
			PropertyDescriptor property = GetProperty(component, propertyName, out instance);
			List<object> values = new List<object>();
			TypeConverter converter = null;
			PropertyContext context = null;
			if (property != null)
			{
				converter = property.Converter;
				context = new PropertyContext(instance, property, site);
				// A converter without standard values leaves the list empty, but converter and
				// context are still used below to format the selected value's text.
				if (converter.GetStandardValuesSupported(context))
				{
					foreach (object value in converter.GetStandardValues(context))
					{
						values.Add(value);
					}
				}
			}

			TypeConverter formatConverter = converter;
			PropertyContext formatContext = context;
			// The delegate captures the converter and context, so the Format handler keeps
			// formatting with them for as long as it stays attached to this combo box.
			FillComboBox(comboBox, values, delegate (object value)
			{
				// Null values, or a missing converter, fall back to Convert.ToString, which turns
				// null into an empty string.
				return (formatConverter == null || value == null) ? Convert.ToString(value, CultureInfo.CurrentCulture) : formatConverter.ConvertToString(formatContext, CultureInfo.CurrentCulture, value);
			});

			// With showValueNotInList false the text is null, so an unmatched value leaves the box
			// empty; with true, a value such as 7 that is not a standard value is shown as the
			// converter's string for 7.
			SelectValue(comboBox, selectedValue, showValueNotInList ? (formatConverter == null || selectedValue == null ? Convert.ToString(selectedValue, CultureInfo.CurrentCulture) : formatConverter.ConvertToString(formatContext, CultureInfo.CurrentCulture, selectedValue)) : null);
		}

		/// <summary>
		/// ツールバーのコンボボックスに、プロパティの標準値で項目を作成します。
		/// </summary>
		public static void CreateItemComboBoxProperty(ToolStripComboBox comboBox, object component, string propertyName, ISite site, object selectedValue)
		{
			CreateItemComboBoxProperty(comboBox.ComboBox, component, propertyName, site, selectedValue, false);
		}

		/// <summary>
		/// ツールバーのコンボボックスに、プロパティの標準値で項目を作成します。
		/// </summary>
		public static void CreateItemComboBoxProperty(ToolStripComboBox comboBox, object component, string propertyName, ISite site, object selectedValue, bool showValueNotInList)
		{
			CreateItemComboBoxProperty(comboBox.ComboBox, component, propertyName, site, selectedValue, showValueNotInList);
		}
		#endregion

		#region CreateComboBoxProjectTable / CreateComboBoxProjectGraphic - プロジェクトのテーブル・イラストで項目を作成します。
		/// <summary>
		/// テーブル番号のプロパティの標準値に対応するプロジェクトのテーブルで項目を作成し、指定の番号のテーブルを選択します。
		/// </summary>
		public static void CreateComboBoxProjectTable(ComboBox comboBox, DalleTro.Elements.LayoutItem component, string propertyName, ISite site, int selectedNo)
		{
			ProjectItemFinder finder = component.ProjectFinder;
			// Without a finder every lookup yields null, so the combo box is emptied and nothing
			// is selected.
			CreateComboBoxProjectItems(comboBox, component, propertyName, site, selectedNo, delegate (int no)
			{
				return (finder == null) ? null : finder.GetProjectTable(no);
			});
		}

		/// <summary>
		/// イラスト番号のプロパティの標準値に対応するプロジェクトのイラストで項目を作成し、指定の番号のイラストを選択します。
		/// </summary>
		public static void CreateComboBoxProjectGraphic(ComboBox comboBox, DalleTro.Elements.LayoutItem component, string propertyName, ISite site, int selectedNo)
		{
			ProjectItemFinder finder = component.ProjectFinder;
			CreateComboBoxProjectItems(comboBox, component, propertyName, site, selectedNo, delegate (int no)
			{
				return (finder == null) ? null : finder.GetProjectGraphic(no);
			});
		}

		/// <summary>
		/// 番号の標準値に対応するプロジェクトの項目で項目を作成します。
		/// </summary>
		private static void CreateComboBoxProjectItems(ComboBox comboBox, object component, string propertyName, ISite site, int selectedNo, Func<int, object> getItem)
		{
			object instance;
			PropertyDescriptor property = GetProperty(component, propertyName, out instance);
			List<object> items = new List<object>();
			object selectedItem = null;
			if (property != null)
			{
				PropertyContext context = new PropertyContext(instance, property, site);
				if (property.Converter.GetStandardValuesSupported(context))
				{
					foreach (object value in property.Converter.GetStandardValues(context))
					{
						// Standard values must convert to int; the invariant culture makes string
						// values parse the same under any UI culture, and an unconvertible value
						// throws.
						int no = Convert.ToInt32(value, CultureInfo.InvariantCulture);
						object item = getItem(no);
						// Numbers with no matching project item are dropped, and if selectedNo is
						// one of them nothing is selected.
						if (item != null)
						{
							items.Add(item);
							if (no == selectedNo)
							{
								selectedItem = item;
							}
						}
					}
				}
			}
			FillComboBox(comboBox, items, delegate (object value) { return Convert.ToString(value, CultureInfo.CurrentCulture); });
			// Unlike SelectValue, a null selection here does not reset the combo box text.
			comboBox.SelectedItem = selectedItem;
		}
		#endregion

		#region 内部処理
		/// <summary>
		/// プロパティ記述子と、型コンバータに渡すインスタンス (複数のときは配列) を取得します。
		/// </summary>
		private static PropertyDescriptor GetProperty(object component, string propertyName, out object instance)
		{
			object first = component;
			instance = component;
			// For a list, the converter's instance is the single element when there is exactly
			// one, otherwise the whole array (two selected items give an object[2]); the
			// descriptor always comes from the first element.
			IList list = component as IList;
			if (list != null)
			{
				object[] array = new object[list.Count];
				list.CopyTo(array, 0);
				instance = (array.Length == 1) ? array[0] : array;
				first = (array.Length > 0) ? array[0] : null;
			}
			return (first == null) ? null : TypeDescriptor.GetProperties(first)[propertyName];
		}

		/// <summary>
		/// 項目を入れ替え、表示文字列を決めるハンドラを設定します。
		/// </summary>
		private static void FillComboBox(ComboBox comboBox, IList<object> values, Func<object, string> format)
		{
			ListControlConvertEventHandler handler;
			// Detaching the earlier handler means each Format event runs only the latest format
			// delegate, not every one installed by earlier fills.
			if (mFormatHandlers.TryGetValue(comboBox, out handler))
			{
				comboBox.Format -= handler;
			}
			handler = delegate (object sender, ListControlConvertEventArgs e)
			{
				// Only conversions to string are changed; requests for other types pass through
				// untouched.
				if (e.DesiredType == typeof(string))
				{
					e.Value = format(e.Value);
				}
			};
			mFormatHandlers[comboBox] = handler;
			comboBox.Format += handler;
			// The Format event is raised only when FormattingEnabled is true.
			comboBox.FormattingEnabled = true;

			// BeginUpdate suppresses repainting while items are replaced, and the finally block
			// ensures EndUpdate runs even if adding an item throws.
			comboBox.BeginUpdate();
			try
			{
				comboBox.Items.Clear();
				foreach (object value in values)
				{
					comboBox.Items.Add(value);
				}
			}
			finally
			{
				comboBox.EndUpdate();
			}
		}

		/// <summary>
		/// 指定の値と等しい項目を選択します。ないときは、表示する文字列があればそれを表示します。
		/// </summary>
		private static void SelectValue(ComboBox comboBox, object selectedValue, string textNotInList)
		{
			object selectedItem = null;
			if (selectedValue != null)
			{
				foreach (object item in comboBox.Items)
				{
					// object.Equals handles nulls and uses the item's own Equals; the first match
					// wins, so with duplicates the earliest item is selected.
					if (object.Equals(item, selectedValue))
					{
						selectedItem = item;
						break;
					}
				}
			}
			comboBox.SelectedItem = selectedItem;
			if (selectedItem == null)
			{
				// When nothing matches, the text not in the list is shown, or the box is cleared
				// when there is none.
				comboBox.Text = (textNotInList == null) ? string.Empty : textNotInList;
			}
		}

		/// <summary>
		/// 型コンバータに渡すコンテキスト
		/// </summary>
		private class PropertyContext : ITypeDescriptorContext
		{
			private readonly object mInstance;
			private readonly PropertyDescriptor mProperty;
			private readonly ISite mSite;

			public PropertyContext(object instance, PropertyDescriptor property, ISite site)
			{
				this.mInstance = instance;
				this.mProperty = property;
				this.mSite = site;
			}

			/// <summary>
			/// Container and GetService forward to the site when one was given and return null
			/// otherwise, so converters that look up services find none without a site.
			/// </summary>
			public IContainer Container { get { return (this.mSite == null) ? null : this.mSite.Container; } }
			public object Instance { get { return this.mInstance; } }
			public PropertyDescriptor PropertyDescriptor { get { return this.mProperty; } }
			public void OnComponentChanged() { }
			/// <summary>
			/// Change notifications are ignored and every change request is allowed.
			/// </summary>
			public bool OnComponentChanging() { return true; }
			public object GetService(Type serviceType) { return (this.mSite == null) ? null : this.mSite.GetService(serviceType); }
		}
		#endregion
	}
}
