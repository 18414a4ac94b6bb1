/*
 * Packs a selection of layout items and groups into a byte array so that it can travel through the
 * clipboard as a serializable object, then rebuilds them on the way back. SetItems writes the
 * layout settings and each item or group into one fresh LayoutFile and keeps only its bytes.
 * GetItems reads those bytes back into a LayoutFile and turns its entries into new element
 * objects. The two calls share only mData, so GetItems returns null until SetItems has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DalleTro.Elements;
using DalleTro.Files;
using LayoutItem = DalleTro.Elements.LayoutItem;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace DalleTro.ClipboardData
{
	/// <summary>
	/// クリップボードに入れることが可能なシリアライズ可能なバイナリ型のクラスです。
	/// シリアライズ可能な型なので、クリップボードオブジェクト中に格納することが可能です。
	/// </summary>
	[Serializable]
	public class LayoutLocatedItemData
	{
		/// <summary>
		/// binder作成した配列データ格納します
		/// </summary>
		private byte[] mData;

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		public LayoutLocatedItemData()
		{
			// null means nothing has been stored yet, and GetItems checks for it.
			mData = null;
		}

		public void SetItems(ILayoutLocatedItem[] layoutLocatedItems, LayoutSettings layoutSettings)
		{
			LayoutFile f = new LayoutFile();
			layoutSettings.SetLayoutFile(f);
			// Entries that are neither LayoutItem nor LayoutGroup are left out of the stored data
			// without any error.
			foreach (ILayoutLocatedItem lli in layoutLocatedItems)
			{
				if (lli is LayoutItem)
				{
					LayoutItem li = (LayoutItem)lli;
					li.SetLayoutFile(f);
				}
				else if (lli is LayoutGroup)
				{
					LayoutGroup lg = (LayoutGroup)lli;
					lg.SetLayoutFile(f);
				}
			}
			mData = f.GetData();
		}

		public ILayoutLocatedItem[] GetItems()
		{
			if (mData == null)
			{
				return null;
			}

			LayoutFile lf;
			using (MemoryStream ms = new MemoryStream(mData))
			{
				ms.Seek(0, SeekOrigin.Begin);
				lf = LayoutFile.Create(ms);
			}

			// The rebuilt array is ordered by kind, not by the original selection: Items, then
			// AnotherItems, then Groups, then AnotherGroups. A selection of a group followed by an
			// item therefore comes back as the item followed by the group.
			List<ILayoutLocatedItem> result = new List<ILayoutLocatedItem>();
			foreach (LayoutFileItem lfi in lf.Items)
			{
				LayoutItem li = DalleTro.Elements.Layout.CreateLayoutItem(lfi, null);
				// Entries that CreateLayoutItem cannot turn into an item are dropped, so the
				// result can be shorter than the stored list. Each kept item takes its printer
				// number and input device type from the stored settings.
				if (li != null)
				{
					li.PrinterNo = lf.Settings.PrinterNo;
					li.InputDeviceType = lf.Settings.InputDeviceType;
					result.Add(li);
				}
			}
			foreach (LayoutFileItem lfi in lf.AnotherItems)
			{
				LayoutItem li = DalleTro.Elements.Layout.CreateLayoutItem(lfi, null);
				if (li != null)
				{
					li.PrinterNo = lf.Settings.PrinterNo;
					li.InputDeviceType = lf.Settings.InputDeviceType;
					result.Add(li);
				}
			}

			foreach (LayoutFileGroup lfg in lf.Groups)
			{
				LayoutGroup lg = new LayoutGroup(lfg, null);
				result.Add(lg);
			}
			foreach (LayoutFileGroup lfg in lf.AnotherGroups)
			{
				LayoutGroup lg = new LayoutGroup(lfg, null);
				result.Add(lg);
			}

			return result.ToArray();
		}
	}
}
