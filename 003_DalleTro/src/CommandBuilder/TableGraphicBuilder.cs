/*
 * Wraps the bitmap of one graphic table record, using a shared empty monochrome bitmap when the
 * record has none, and writes it to a caller-supplied stream as a BMP file.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DalleTro.Elements;

namespace DalleTro.CommandBuilder
{
	/// <summary>
	/// グラフィックテーブルのレコード1件のグラフィックファイル(モノクロのビットマップ)を作成するクラス
	/// </summary>
	public class TableGraphicBuilder
	{
		private Bitmap mGraphic;

		/// <summary>コンストラクタ</summary>
		/// <param name="record">グラフィックテーブルのレコード</param>
		public TableGraphicBuilder(GraphicTableRecord record)
		{
			// グラフィックのないレコードは1ドットの白いビットマップとする
			mGraphic = record.Graphic ?? GraphicTableRecord.EmptyGraphic1bpp;
		}

		/// <summary>ビットマップファイルの内容を書き込みます。ストリームは閉じません。</summary>
		/// <param name="stream">書き込み先</param>
		public void Save(Stream stream)
		{
			// ImageFormat.Bmp writes a complete BMP file, header included, whatever format the
			// bitmap came from.
			mGraphic.Save(stream, ImageFormat.Bmp);
		}
	}
}
