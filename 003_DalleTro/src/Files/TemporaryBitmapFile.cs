/*
 * Writes a bitmap as a BMP file in the temp folder under a name not already taken, and can mark
 * the file read-only. It reports whether the file's last-write time has moved since the save, and
 * deletes the file when disposed or finalized.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;

namespace DalleTro.Files
{
	#region "TemporaryBitmapFile"

	/// <summary>
	/// Bitmapをテンポラリファイルとして保存します。
	/// 破棄時に自動的に削除されます。
	/// </summary>
	public class TemporaryBitmapFile : IDisposable
	{
		private string mFileName;
		private DateTime mCreationTime;
		private bool mDisposed;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="bitmap">Image</param>
		/// <param name="name">bmpのファイル名（拡張子なし）</param>
		/// <param name="readOnly">読み取り専用属性を付与するか。True:付与する False:付与しない</param>
		public TemporaryBitmapFile(System.Drawing.Bitmap bitmap, string name, bool readOnly)
		{
			string tempPath = System.IO.Path.GetTempPath();
			string fileName = Path.Combine(tempPath, name + ".bmp");
			int number = 0;

			mFileName = fileName;
			// For name "img", the loop tries img.bmp, then img(1).bmp, img(2).bmp and so on. Each
			// candidate is built from the first fileName, so suffixes never pile up as
			// img(1)(2).bmp.
			while (File.Exists(mFileName))
			{
				number++;

				string directory = Path.GetDirectoryName(fileName);
				string name2 = Path.GetFileNameWithoutExtension(fileName);
				string serialNo = number.ToString("D", CultureInfo.InvariantCulture);
				string extension = "(" + serialNo + ")";
				string extension2 = Path.GetExtension(fileName);
				mFileName = Path.Combine(directory, name2 + extension + extension2);
			}

			bitmap.Save(mFileName, ImageFormat.Bmp);

			FileInfo fileInfo = new FileInfo(mFileName);
			// The write time is captured right after saving and before the read-only flag is set.
			// IsChanged compares against this value.
			mCreationTime = fileInfo.LastWriteTimeUtc;
			if (readOnly)
			{
				fileInfo.Attributes |= FileAttributes.ReadOnly;
			}
		}

		/// <summary>
		/// テンポラリファイルのファイル名
		/// </summary>
		public string FileName
		{
			get { return mFileName; }
		}

		/// <summary>
		/// Bitmapファイルが書き換えられたかどうか
		/// </summary>
		public bool IsChanged
		{
			get
			{
				FileInfo fileInfo = new FileInfo(mFileName);
				bool isChanged = (fileInfo.LastWriteTimeUtc != mCreationTime);
				return isChanged;
			}
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~TemporaryBitmapFile()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// 保存したBitmapファイルを削除します
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// 使用リソースの開放動作を実装します
		/// </summary>
		/// <param name="disposing">Disposeメソッドの呼び出しか確認します。FalseならGCからの呼び出し</param>
		protected virtual void Dispose(bool disposing)
		{
			if (!this.mDisposed)
			{
				// 読み取り専用属性を解除し、一時的に作成したファイルを削除する
				try
				{
					// File.Delete refuses read-only files, so the flag is cleared first. Any
					// failure, such as the file already being gone, is swallowed so that a call
					// from the finalizer cannot throw.
					FileAttributes fileAttributes = File.GetAttributes(this.mFileName);
					if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						File.SetAttributes(this.mFileName, fileAttributes & ~FileAttributes.ReadOnly);
					}

					File.Delete(this.mFileName);
				}
				catch
					{ }
			}

			// The object is marked disposed even when deletion failed, so later calls do not try
			// again.
			this.mDisposed = true;
		}
	}

	#endregion
}
