/*
 * Declares three exception types that only forward to their base constructors, and Graphic, which
 * holds one image and links it to an entry in the project archive reached through a
 * ProjectItemFinder. Images come in through the constructors, Load or the Bitmap setter, and each
 * passes through Bitmap2.TransformFormat with the Threshold method; the parameterless constructor
 * uses a 1x1 1-bit placeholder instead. Save, SaveAs, Remove and ChangeFileName then act on the
 * archive entry named by RelativePath. An empty RelativePath means the image has no entry yet. The
 * finder is not serialized and must be set again after deserialization.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using DalleTro.Finder;
using DalleTro.Files;

namespace DalleTro.Elements
{
	#region "TableLengthException"

	/// <summary>
	/// []の誤設定を通知する際に使用する例外
	/// </summary>
	public class TableLengthException : ApplicationException
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TableLengthException() { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TableLengthException(string message)
			: base(message) { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TableLengthException(string message, Exception innerException)
			: base(message, innerException) { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TableLengthException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }
	}

	#endregion

	#region "NoDataException"

	/// <summary>
	/// データが存在しないことを知らせる際に使用する例外
	/// </summary>
	public class NoDataException : WarningException
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NoDataException() { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NoDataException(string message)
			: base(message) { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NoDataException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NoDataException(string message, Exception innerException)
			: base(message, innerException) { }
	}

	#endregion

	#region "FontNotFoundException"

	/// <summary>
	/// フォントが見つからない事を知らせる際に使用する例外
	/// </summary>
	[Serializable]
	public class FontNotFoundException : Exception
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FontNotFoundException() { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FontNotFoundException(string message)
			: base(message) { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FontNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FontNotFoundException(string message, Exception innerException)
			: base(message, innerException) { }
	}

	#endregion

	#region "Graphic"

	/// <summary>
	/// 画像を扱う為の構造情報を保持するクラス
	/// </summary>
	[Serializable]
	public class Graphic : MarshalByRefObject, ICloneable
	{
		protected Bitmap mBitmap;
		/// <summary>
		/// Path of the image's entry in the project archive. When it is empty, Remove and
		/// ChangeFileName do nothing, and SaveAs is how the image gets a path.
		/// </summary>
		protected string mRelativePath;

		/// <summary>
		/// This field is not serialized, so a deserialized Graphic has no finder until the
		/// ProjectFinder property is set. Save, Remove and ChangeFileName all dereference it.
		/// </summary>
		[NonSerialized]
		private ProjectItemFinder mProjectFinder;

		/// <summary>
		/// 図の空コンストラクタ
		/// </summary>
		/// <param name="projectFinder">プロジェクトファイルの項目検索クラス</param>
		public Graphic(ProjectItemFinder projectFinder)
			: base()
		{
			mBitmap = new System.Drawing.Bitmap(1, 1, PixelFormat.Format1bppIndexed);
			mRelativePath = string.Empty;
			mProjectFinder = projectFinder;
		}

		/// <summary>
		/// 図を作成するコンストラクタ
		/// </summary>
		/// <param name="bitmap">Bitmap</param>
		/// <param name="projectFinder">プロジェクトファイルの項目検索クラス</param>
		public Graphic(Bitmap bitmap, ProjectItemFinder projectFinder)
			: base()
		{
			mBitmap = Bitmap2.TransformFormat(bitmap, Bitmap2.BinarizationMethodTypes.Threshold);
			mRelativePath = string.Empty;
			mProjectFinder = projectFinder;
		}

		/// <summary>
		/// 図を作成するコンストラクタ
		/// </summary>
		/// <param name="relativePath">LorveVelL.klの入っているフォルダから見た相対位置</param>
		/// <param name="projectFinder">プロジェクトファイルの項目検索クラス</param>
		public Graphic(string relativePath, ProjectItemFinder projectFinder)
			: base()
		{
			ProjectArchive archive = projectFinder.ProjectArchive;

			// The entry is opened, decoded and closed within this constructor. CloseFile runs in
			// finally, so the entry is released even when the data cannot be decoded as an image.
			Stream stream = archive.OpenFile(relativePath, true);
			try
			{
				using (Bitmap bitmap = new Bitmap(stream))
				{
					mBitmap = Bitmap2.TransformFormat(bitmap, Bitmap2.BinarizationMethodTypes.Threshold);
				}
			}
			finally
			{
				archive.CloseFile(relativePath);
			}
			mRelativePath = relativePath;
			mProjectFinder = projectFinder;
		}

		/// <summary>
		/// コピーを作成します。
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// MemberwiseClone(false) makes a shallow copy without the remoting identity. The
			// finder reference stays shared, while the bitmap is cloned below so the copy can be
			// edited on its own.
			Graphic graphic = (Graphic)MemberwiseClone(false);

			if (mBitmap != null) { graphic.mBitmap = (System.Drawing.Bitmap)mBitmap.Clone(); }

			// The copy is detached from the original's archive entry, so saving or removing it
			// cannot touch that file until SaveAs gives it a path of its own.
			graphic.mRelativePath = string.Empty;

			return graphic;
		}

		/// <summary>
		/// LorveVelL.klの入っているフォルダから見た相対位置
		/// </summary>
		public string RelativePath
		{
			get { return mRelativePath; }
			set { mRelativePath = value; }
		}

		/// <summary>
		/// プロジェクトアイテムファインダー
		/// </summary>
		public ProjectItemFinder ProjectFinder
		{
			get { return mProjectFinder; }
			set { mProjectFinder = value; }
		}

		/// <summary>
		/// Bitmap
		/// </summary>
		public Bitmap Bitmap
		{
			get { return mBitmap; }
			set { mBitmap = Bitmap2.TransformFormat(value, Bitmap2.BinarizationMethodTypes.Threshold); }
		}

		/// <summary>
		/// 図ファイルを読み込みます
		/// </summary>
		/// <param name="bitmapPath">読み込むビットマップファイルの絶対パス</param>
		/// <param name="projectFinder">プロジェクトファイルの項目検索クラス</param>
		/// <returns></returns>
		public static Graphic Load(string bitmapPath, ProjectItemFinder projectFinder)
		{
			if (!File.Exists(bitmapPath))
			{
				throw new System.IO.FileNotFoundException(Language.ErrorMessage.FileNotFound);
			}

			Graphic graphic;
			try
			{
				using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(bitmapPath))
				{
					graphic = new Graphic(bitmap, projectFinder);
				}
			}
			catch (ArgumentException e)
			{
				// Bitmap(string) reports an unreadable or unsupported image as ArgumentException.
				// Here it is rewrapped as InvalidOperationException with a localized message,
				// keeping the original as the inner exception.
				throw new InvalidOperationException(Language.ErrorMessage.NotSupportedFile, e);
			}

			// The result has an empty RelativePath, so it needs SaveAs before Save can target an
			// archive entry.
			return graphic;
		}

		/// <summary>
		/// 画像を保存する
		/// </summary>
		public void Save()
		{
			ProjectArchive archive = mProjectFinder.ProjectArchive;
			// The entry is created at mRelativePath and closed in finally, so a failed save still
			// releases it. The image is always encoded as BMP, whatever the extension.
			Stream stream = archive.CreateFile(mRelativePath);
			try
			{
				try
				{
					mBitmap.Save(stream, ImageFormat.Bmp);
				}
				catch (Exception e)
				{
					throw new InvalidOperationException(Language.ErrorMessage.FileSaveError, e);
				}
			}
			finally
			{
				archive.CloseFile(mRelativePath);
			}
		}

		/// <summary>
		/// 画像を指定場所に保存する
		/// </summary>
		/// <param name="relativePath">紐付いているKeyBoL.klから見た相対位置</param>
		public void SaveAs(string relativePath)
		{
			// 現在のファイルを削除する
			try
			{
				// Removing the old entry is best effort: any exception is swallowed so the save to
				// the new path still happens. When the current path is empty, Remove does nothing.
				Remove();
			}
			catch
				{ }

			// 指定場所に画像を保存する
			mRelativePath = relativePath;
			Save();
		}

		public byte[] GetFileData()
		{
			byte[] data;
			using (MemoryStream stream = new MemoryStream())
			{
				// Encodes the image as BMP into memory only, without touching the archive. It
				// therefore also works for a Graphic that was never saved.
				mBitmap.Save(stream, ImageFormat.Bmp);
				stream.Seek(0, SeekOrigin.Begin);

				data = new byte[stream.Length];
				stream.Read(data, 0, data.Length);
			}

			return data;
		}

		/// <summary>
		/// 図ファイルを削除する
		/// </summary>
		public void Remove()
		{
			// A null or empty path is skipped. RelativePath is not cleared afterwards, so the
			// object still names the removed entry.
			if (!string.IsNullOrEmpty(mRelativePath))
			{
				mProjectFinder.ProjectArchive.RemoveFile(mRelativePath);
			}
		}

		/// <summary>
		/// ファイル名を変更します
		/// </summary>
		/// <param name="newFileName">新規ファイル名</param>
		/// <param name="newExtension">新規拡張子</param>
		/// <param name="delayed">遅延モードで実行するか。False:通常モード（すぐに実行する）</param>
		public void ChangeFileName(string newFileName, string newExtension, bool delayed)
		{
			string relativePath = RelativePath;
			if (string.IsNullOrEmpty(relativePath)) return;

			string newRelativePath = MakeRelativePath(relativePath, newFileName, newExtension);

			// The archive renames the entry, either at once or deferred according to the delayed
			// flag. RelativePath is updated only after that call returns, so if the archive
			// throws, the old path is kept.
			mProjectFinder.ProjectArchive.ChangeFileName(relativePath, newRelativePath, delayed);
			RelativePath = newRelativePath;
		}

		/// <summary>
		/// ファイル名から紐付いているKeyBoL.klから見た相対位置を生成する
		/// </summary>
		/// <param name="oldRelativePath">元の相対位置</param>
		/// <param name="newFileName">新規ファイル名</param>
		/// <param name="newExtension">新規拡張子</param>
		/// <returns>紐付いているKeyBoL.klから見た相対位置</returns>
		public static string MakeRelativePath(string oldRelativePath, string newFileName, string newExtension)
		{
			string fileName;
			string extension;

			// A null argument keeps the old part. The extension is appended exactly as given, so
			// it must include its dot. For example, old "img\a.bmp" with newFileName "b" and a
			// null extension gives "img\b.bmp"; with newExtension ".png" it gives "img\b.png".
			string graphicFolder = Path.GetDirectoryName(oldRelativePath);
			if (newFileName == null)
			{
				fileName = Path.GetFileNameWithoutExtension(oldRelativePath);
			}
			else
			{
				fileName = newFileName;
			}
			if (newExtension == null)
			{
				extension = Path.GetExtension(oldRelativePath);
			}
			else
			{
				extension = newExtension;
			}
			string newRelativePath = Path.Combine(graphicFolder, fileName + extension);

			return newRelativePath;
		}
	}

	#endregion
}
