using System;
using System.Drawing;
using System.Collections.Generic;

namespace DalleTro.Elements
{
	/// <summary>
	/// セット印字と先頭・末尾ラベルのあるレイアウトをプレビューするクラスです。
	/// プレビューでは、先頭ラベルのみ、末尾ラベルのみ、またはセット印字の1枚目からSetPrintCount枚目までを
	/// 上から順に並べたものが1ページになります。ダンププレビューでは、先頭ラベル、セット印字の各シート、
	/// 末尾ラベルを1ページに並べます。各シートは Layout.DrawItem が項目をずらす位置に置かれます。
	/// </summary>
	public class SetPrintLayout : ILayoutPreview
	{
		#region フィールド

		/// <summary>
		/// 並べるシート1枚分の情報（描画する項目と、上端からの位置（ドット））
		/// </summary>
		private struct Sheet
		{
			/// <summary>先頭ラベルか</summary>
			public bool IsHeadLabel;
			/// <summary>末尾ラベルか</summary>
			public bool IsTailLabel;
			/// <summary>セット印字数</summary>
			public int SetPrintCount;
			/// <summary>上端からの位置（ドット）</summary>
			public int OffsetDot;
		}

		/// <summary>
		/// 表示するレイアウト
		/// </summary>
		private Layout mLayout;

		/// <summary>
		/// 描画対象項目モード
		/// </summary>
		private LayoutItem.EditMode mEditMode;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="layout">表示するレイアウト</param>
		/// <param name="editMode">描画対象項目モード</param>
		public SetPrintLayout(Layout layout, LayoutItem.EditMode editMode)
		{
			mLayout = layout;
			mEditMode = editMode;
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// シートの色
		/// </summary>
		public Color SheetColor
		{
			get
			{
				return mLayout.SheetColor;
			}
		}

		/// <summary>
		/// レイアウト設定（レイアウト自身の設定。並べたシートの高さはサイズと矩形の取得にのみ反映されます。）
		/// </summary>
		public LayoutSettings Settings
		{
			get
			{
				return mLayout.Settings;
			}
		}

		/// <summary>
		/// レイアウト印字に関するパラメーター
		/// </summary>
		public LayoutItemPrintQuantity ItemPrintQuantity
		{
			get
			{
				return mLayout.ItemPrintQuantity;
			}
		}

		/// <summary>
		/// 表示倍率
		/// </summary>
		public float Zoom
		{
			get
			{
				return mLayout.Zoom;
			}
			set
			{
				mLayout.Zoom = value;
			}
		}

		/// <summary>
		/// 原点座標
		/// </summary>
		public PointF Origin
		{
			get
			{
				return mLayout.Origin;
			}
			set
			{
				mLayout.Origin = value;
			}
		}

		/// <summary>
		/// ユーザ項目の一覧
		/// </summary>
		public IList<LayoutItem> UserItems
		{
			get
			{
				return mLayout.UserItems;
			}
		}

		/// <summary>
		/// ユーザ相対項目の一覧
		/// </summary>
		public IList<LayoutItem> UserRelativeItems
		{
			get
			{
				return mLayout.UserRelativeItems;
			}
		}

		/// <summary>
		/// 背景色
		/// </summary>
		public Color BaseColor
		{
			get
			{
				return mLayout.BaseColor;
			}
		}

		#endregion

		#region メソッド

		/// <summary>
		/// 先頭ラベル、末尾ラベル、または通常のページに並べるシートを上から順に取得します。
		/// 通常のページはセット全体を表示するので、プレビューが渡すセット印字数は使用しません。
		/// </summary>
		/// <param name="isHeadLabel">先頭ラベルのページか</param>
		/// <param name="isTailLabel">末尾ラベルのページか</param>
		/// <returns>並べるシートの一覧</returns>
		private List<Sheet> GetSheets(bool isHeadLabel, bool isTailLabel)
		{
			var settings = mLayout.Settings;
			var sheets = new List<Sheet>();
			var dump = mEditMode == LayoutItem.EditMode.DumpPreview;
			if(dump ? settings.IsHeadLabel : isHeadLabel)
			{
				sheets.Add(new Sheet { IsHeadLabel = true, SetPrintCount = 1, OffsetDot = 0 });
			}
			if(dump || (!isHeadLabel && !isTailLabel))
			{
				var count = settings.IsSetPrint ? Math.Max(settings.SetPrintCount, 1) : 1;
				for(int setPrintCount = 1; setPrintCount <= count; setPrintCount++)
				{
					sheets.Add(new Sheet
					{
						SetPrintCount = setPrintCount,
						OffsetDot = settings.TotalHeightDotForSelectSheet(false, false, setPrintCount, mEditMode)
					});
				}
			}
			if(dump ? settings.IsTailLabel : (isTailLabel && !isHeadLabel))
			{
				sheets.Add(new Sheet
				{
					IsTailLabel = true,
					SetPrintCount = 1,
					OffsetDot = settings.TotalHeightDotForSelectSheet(false, true, 1, mEditMode)
				});
			}
			return sheets;
		}

		/// <summary>
		/// 並べたシート全体のピクセルサイズを取得します。
		/// </summary>
		/// <param name="g">グラフィックオブジェクト</param>
		/// <param name="zoom">表示倍率</param>
		/// <param name="isHeadLabel">先頭ラベルのページか</param>
		/// <param name="isTailLabel">末尾ラベルのページか</param>
		/// <param name="setPrintCount">セット印字数（使用しません）</param>
		/// <returns>シートのピクセルサイズ</returns>
		public SizeF GetSheetSizePixel(Graphics g, float zoom, bool isHeadLabel, bool isTailLabel, int setPrintCount)
		{
			// The last sheet of the stack, moved down by its offset, gives the height.
			var sheets = GetSheets(isHeadLabel, isTailLabel);
			var last = sheets[sheets.Count - 1];
			var size = mLayout.GetSheetSizePixel(g, zoom, last.IsHeadLabel, last.IsTailLabel, last.SetPrintCount);
			if(!size.IsEmpty)
			{
				size.Height += Settings.PrinterInfo.BasicInfo.DotToPixel(last.OffsetDot, g.DpiY, zoom / 100.0f);
			}
			return size;
		}

		/// <summary>
		/// 並べたシート全体の台紙を含むピクセルサイズを取得します。
		/// </summary>
		/// <param name="g">グラフィックオブジェクト</param>
		/// <param name="zoom">表示倍率</param>
		/// <param name="isHeadLabel">先頭ラベルのページか</param>
		/// <param name="isTailLabel">末尾ラベルのページか</param>
		/// <param name="setPrintCount">セット印字数（使用しません）</param>
		/// <returns>台紙を含むピクセルサイズ</returns>
		public SizeF GetSheetAndMountSizePixel(Graphics g, float zoom, bool isHeadLabel, bool isTailLabel, int setPrintCount)
		{
			var sheets = GetSheets(isHeadLabel, isTailLabel);
			var last = sheets[sheets.Count - 1];
			var size = mLayout.GetSheetAndMountSizePixel(g, zoom, last.IsHeadLabel, last.IsTailLabel, last.SetPrintCount);
			if(!size.IsEmpty)
			{
				size.Height += Settings.PrinterInfo.BasicInfo.DotToPixel(last.OffsetDot, g.DpiY, zoom / 100.0f);
			}
			return size;
		}

		/// <summary>
		/// 並べたシート全体でオブジェクトの最大の範囲をドットで取得します。
		/// </summary>
		/// <param name="headLabel">先頭ラベルのページか</param>
		/// <param name="tailLabel">末尾ラベルのページか</param>
		/// <param name="setPrintCount">セット印字数（使用しません）</param>
		/// <param name="editMode">範囲に含める項目のモード</param>
		/// <returns>最大の範囲（ドット）</returns>
		public Rectangle GetMaxRectangle(bool headLabel, bool tailLabel, int setPrintCount, LayoutItem.EditMode editMode)
		{
			var rect = Rectangle.Empty;
			foreach(var sheet in GetSheets(headLabel, tailLabel))
			{
				var sheetRect = mLayout.GetMaxRectangle(sheet.IsHeadLabel, sheet.IsTailLabel, sheet.SetPrintCount, editMode);
				sheetRect.Offset(0, sheet.OffsetDot);
				rect = rect.IsEmpty ? sheetRect : Rectangle.Union(rect, sheetRect);
			}
			return rect;
		}

		/// <summary>
		/// レイアウトの背景色で台紙を描画します。
		/// </summary>
		/// <param name="g">グラフィックオブジェクト</param>
		/// <param name="preview">プレビュー描画時はtrue</param>
		/// <param name="setPrintCount">セット印字数（使用しません）</param>
		/// <param name="isHeadLabel">先頭ラベルを描画するか</param>
		/// <param name="isTailLabel">末尾ラベルを描画するか</param>
		public void DrawMount(Graphics g, bool preview, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			DrawMount(g, BaseColor, preview, setPrintCount, isHeadLabel, isTailLabel);
		}

		/// <summary>
		/// 並べたシートごとに台紙とシートを描画します。
		/// </summary>
		/// <param name="g">グラフィックオブジェクト</param>
		/// <param name="baseColor">台紙の色</param>
		/// <param name="preview">プレビュー描画時はtrue</param>
		/// <param name="setPrintCount">セット印字数（使用しません）</param>
		/// <param name="isHeadLabel">先頭ラベルを描画するか</param>
		/// <param name="isTailLabel">末尾ラベルを描画するか</param>
		public void DrawMount(Graphics g, Color baseColor, bool preview, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			g.Clear(baseColor);

			// The finder is not serialized, so it is attached again before the settings are used.
			mLayout.Settings.ProjectItemFinder = mLayout.ProjectFinder;
			var printer = mLayout.Settings.PrinterInfo;
			mLayout.ItemPrintQuantity.DrawError(preview ? LayoutItem.EditMode.Preview : LayoutItem.EditMode.Design, 1);
			var quantityError = mLayout.ItemPrintQuantity.LastDrawingMessage != null;

			// Each sheet draws its mount and then itself; a mount starts below the sheet above it.
			foreach(var sheet in GetSheets(isHeadLabel, isTailLabel))
			{
				var settings = (LayoutSettings)mLayout.Settings.Clone();
				if(settings.IsEnabledVariableLabel)
				{
					settings.SheetHeight = settings.SelectSheetHeight(sheet.IsHeadLabel, sheet.IsTailLabel, sheet.SetPrintCount);
				}
				var origin = Origin;
				origin.Y += printer.BasicInfo.DotToPixel(sheet.OffsetDot, g.DpiY, Zoom / 100.0f);

				if(settings.IsLabel)
				{
					var mount = new LayoutMount();
					mount.SetRectangle(origin, settings, Zoom, g);
					mount.DrawMount(g);
				}

				var layoutSheet = new LayoutSheet(g, settings, origin, Zoom / 100.0f);
				// A print quantity error draws the sheet border red and 5 pixels wide, as a single
				// layout does.
				layoutSheet.LineColor = quantityError ? Color.Red : Color.Black;
				layoutSheet.LineWidth = quantityError ? 5.0f : 1.0f;
				layoutSheet.BackColor = SheetColor;
				layoutSheet.DrawSheet(baseColor);
				layoutSheet.DrawSectionBorder();
				if(!preview)
				{
					layoutSheet.DrawInvalidAreaForNonSeparaterLabel();
					layoutSheet.DrawInvalidLine();
				}
			}
		}

		/// <summary>
		/// 1ページ目としてラベルを描画します。
		/// </summary>
		/// <param name="bitmap">出力先ビットマップ</param>
		/// <param name="mode">描画対象項目モード</param>
		/// <param name="setPrintCount">セット印字数（使用しません）</param>
		/// <param name="isHeadLabel">先頭ラベルを描画するか</param>
		/// <param name="isTailLabel">末尾ラベルを描画するか</param>
		public void DrawItem(Bitmap bitmap, LayoutItem.EditMode mode, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			DrawItem(bitmap, mode, 1, setPrintCount, isHeadLabel, isTailLabel);
		}

		/// <summary>
		/// 並べたシートごとにラベルの項目を描画します。
		/// </summary>
		/// <param name="bitmap">出力先ビットマップ</param>
		/// <param name="mode">描画対象項目モード</param>
		/// <param name="page">図形を描画する絶対ページ番号</param>
		/// <param name="setPrintCount">セット印字数（使用しません）</param>
		/// <param name="isHeadLabel">先頭ラベルを描画するか</param>
		/// <param name="isTailLabel">末尾ラベルを描画するか</param>
		public void DrawItem(Bitmap bitmap, LayoutItem.EditMode mode, int page, int setPrintCount, bool isHeadLabel, bool isTailLabel)
		{
			// The layout moves the items of each sheet down by that sheet's offset itself; only the
			// first sheet fills the background.
			var first = true;
			foreach(var sheet in GetSheets(isHeadLabel, isTailLabel))
			{
				mLayout.DrawItem(bitmap, mode, page, first, sheet.SetPrintCount, sheet.IsHeadLabel, sheet.IsTailLabel);
				first = false;
			}
		}

		/// <summary>
		/// 可変印刷時の長さを、先頭・末尾ラベルとセット印字の各シートに反映します。
		/// </summary>
		/// <param name="mode">対象項目</param>
		public void VarilableSheetHeightChange(LayoutItem.EditMode mode)
		{
			// The layout recomputes the heights of the head and tail labels and of every set
			// print sheet.
			mLayout.VarilableSheetHeightChange(mode);
		}

		#endregion
	}
}
