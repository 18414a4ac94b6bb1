/*
 * Builds a zip file at the destination path. It holds every file under the command data directory
 * in the project archive, then the meta info, XML index and file list files when they are
 * configured, and finally an optional project backup. Entry names come from
 * FileTransfer.GetCopyDestinationFileName, relative to the source directory. Progress moves
 * forward during the directory copy and is then set to its maximum. The backup is saved to a
 * temporary file next to the destination, added to the zip, and then deleted.
 */
using System;
using System.Collections.Generic;
using DalleTro.Files;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Security.Cryptography;
using System.Xml.Serialization;
using DalleTro.PrinterInfos;
using DalleTro.CommandBuilder;
using Util.Zip;
using DalleTro.Projects;
using DalleTro.FontInfo;

namespace DalleTro.Transfer
{
	/// <summary>アーカイブ作成クラス</summary>
	public class ArchiveTransfer
	{
		private string mSourceDirectoryRelativePath;
		private string mDestinationFileName;
		private Project mProject;
		private bool mSaveBackup;


		/// <summary>コンストラクタ</summary>
		/// <param name="sourceDirectoryRelativePath">転送元のディレクトリの相対パス</param>
		/// <param name="destinationFileName">転送先のファイル名</param>
		/// <param name="project">プロジェクト情報</param>
		/// <param name="saveBackup">バックアップを保存する場合はtrue</param>
		public ArchiveTransfer(string sourceDirectoryRelativePath, string destinationFileName, Project project, bool saveBackup)
		{
			// The source directory is a path relative to the project archive, not to the file
			// system.
			mSourceDirectoryRelativePath = sourceDirectoryRelativePath;
			mDestinationFileName = destinationFileName;
			mProject = project;
			mSaveBackup = saveBackup;
		}


		/// <summary>アーカイブを作成する。</summary>
		/// <param name="progress">進捗状態表示バーの操作クラス</param>
		/// <param name="progressMax">進捗状態表示バーの最大値</param>
		public void Run(IProgress progress, int progressMax)
		{
			InputDeviceInfo inputDeviceInfo = mProject.InputDeviceInfo;
			Stopwatch sw = new Stopwatch();

			sw.Reset();
			sw.Start();
			// FileMode.Create replaces any existing file of that name.
			using (System.IO.FileStream destinationFile = new System.IO.FileStream(mDestinationFileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
			{
				using (ZipStream zipOutputStream = new ZipStream(destinationFile, true))
				{
					// 転送対象ディレクトリ下のファイルをすべて転送
					string commandDataDir = inputDeviceInfo.CommandDataDirectory;
					// Every file below sourceDirectory/commandDataDirectory, including subfolders,
					// is added.
					string sourceDirectoryRelativePath = Path.Combine(mSourceDirectoryRelativePath, commandDataDir);
					CopyDirectory(sourceDirectoryRelativePath, zipOutputStream, progress, progressMax);

					// CMETA.BINを転送
					string commandMetaInfoRelativePath = inputDeviceInfo.CommandMetaInfoPath;
					// The meta info and XML index files are skipped only when their configured
					// path is null or empty. Otherwise they are copied without first checking that
					// they exist.
					if (!string.IsNullOrEmpty(commandMetaInfoRelativePath))
					{
						string sourceRelativePath = Path.Combine(mSourceDirectoryRelativePath, commandMetaInfoRelativePath);
						string destinationRelativePath = FileTransfer.GetCopyDestinationFileName(sourceRelativePath, mSourceDirectoryRelativePath, string.Empty);
						CopyFile(sourceRelativePath, mProject.ProjectArchive, destinationRelativePath, zipOutputStream);
					}

					// CINDEX.XMLを転送
					string commandXmlIndexRelativePath = inputDeviceInfo.CommandXmlIndexPath;
					if (!string.IsNullOrEmpty(commandXmlIndexRelativePath))
					{
						string sourceRelativePath = Path.Combine(mSourceDirectoryRelativePath, commandXmlIndexRelativePath);
						string destinationRelativePath = FileTransfer.GetCopyDestinationFileName(sourceRelativePath, mSourceDirectoryRelativePath, string.Empty);
						CopyFile(sourceRelativePath, mProject.ProjectArchive, destinationRelativePath, zipOutputStream);
					}

					// 一覧情報を転送（存在する場合）
					string commandFileListInfoRelativePath = inputDeviceInfo.CommandFileListInfoPath;
					if (!string.IsNullOrEmpty(commandFileListInfoRelativePath))
					{
						string sourceRelativePath = Path.Combine(mSourceDirectoryRelativePath, commandFileListInfoRelativePath);

						// Only the file list info is checked for existence. Its directory is
						// listed at top level, and the exact combined path is looked for. The
						// match therefore depends on GetFiles returning paths in the same form as
						// Path.Combine.
						IList<string> fileList = mProject.ProjectArchive.GetFiles(Path.GetDirectoryName(sourceRelativePath), System.IO.SearchOption.TopDirectoryOnly);
						
						if (fileList.Contains(sourceRelativePath))
						{
							string destinationRelativePath = FileTransfer.GetCopyDestinationFileName(sourceRelativePath, mSourceDirectoryRelativePath, string.Empty);
							CopyFile(sourceRelativePath, mProject.ProjectArchive, destinationRelativePath, zipOutputStream);
						}
					}

					sw.Stop();

					// 進捗状態表示ダイアログを更新
					if (progress != null)
					{
						// The directory copy may already have reached progressMax, but this
						// guarantees the maximum even when that copy found no files.
						progress.Value = progressMax;
					}


					// プロジェクトバックアップ保存先のファイル名を取得
					sw.Reset();
					sw.Start();
					// The backup is built beside the destination zip, not inside the project
					// archive.
					string temporaryDirectory = System.IO.Path.GetDirectoryName(mDestinationFileName);

					// プロジェクトバックアップを保存する
					SaveProjectBackup(temporaryDirectory, zipOutputStream);
				}
			}
			sw.Stop();
		}

		/// <summary>ディレクトリ下のファイルをすべて転送を行う。</summary>
		/// <param name="sourceDirectoryRelativePath">転送元のディレクトリの相対パス</param>
		/// <param name="zipOutputStream">転送先のZIPストリーム</param>
		/// <param name="progress">進捗状態表示バーの操作クラス</param>
		/// <param name="progressMax">進捗状態表示バーの最大値</param>
		/// <returns>処理したファイルの数</returns>
		protected int CopyDirectory(string sourceDirectoryRelativePath, ZipStream zipOutputStream, IProgress progress, int progressMax)
		{
			// Progress continues from the bar's current value, so the directory copy fills only
			// the range that remains.
			int progressStart;
			int fileCount = 0;

			if (progress == null)
				progressStart = 0;
			else
				progressStart = progress.Value;

			// 転送対象のファイルを取得
			ProjectArchive projectArchive = mProject.ProjectArchive;
			FileFinder finder = new FileFinder();
			string[] files = projectArchive.GetFiles(sourceDirectoryRelativePath, System.IO.SearchOption.AllDirectories);
			int allFileCount = files.Length;

			// すべてのファイルを転送する。
			foreach (string sourceRelativePath in files)
			{
				string destinationRelativePath = FileTransfer.GetCopyDestinationFileName(sourceRelativePath, mSourceDirectoryRelativePath, string.Empty);

				CopyFile(sourceRelativePath, projectArchive, destinationRelativePath, zipOutputStream);
				fileCount++;

				// 進捗状態表示ダイアログを更新
				if (progress != null)
				{
					// For example, with start 10, max 100 and 3 files, the values after each file
					// are 10 + round(30) = 40, then 70, then 100. Adding 0.5 before truncating
					// rounds to the nearest value. With no files the loop never runs, so the
					// division by allFileCount is never reached.
					int progressValue = progressStart + (int)(((double)(fileCount) * (progressMax - progressStart) / allFileCount) + 0.5);
					progress.Value = progressValue;
				}
			}

			return fileCount;
		}

		/// <summary>プロジェクトバックアップを保存する</summary>
		/// <param name="temporaryDirectory">転送元の一時ディレクトリ</param>
		/// <param name="zipOutputStream">転送先のZIPストリーム</param>
		protected void SaveProjectBackup(string temporaryDirectory, ZipStream zipOutputStream)
		{
			PathUtils pathUtils = PathUtils.GetInstanceForProject(mProject);
			// The name is "Project", then the project archive extension for this project type,
			// then ".bak".
			string backupFileNameExtension = pathUtils.ProjectArchiveExtension(mProject.IsPresetTableProject) + ".bak";
			string backupFileName = "Project" + backupFileNameExtension;
			string backupPathName = System.IO.Path.Combine(temporaryDirectory, backupFileName);

			// プロジェクトバックアップ保存先のファイルが存在する場合は削除する
			try
			{
				// File.Delete fails on read-only files, so the read-only attribute is cleared
				// first. Any error while removing the old file is ignored.
				if (System.IO.File.Exists(backupPathName))
				{
					System.IO.FileAttributes attributes = System.IO.File.GetAttributes(backupPathName);
					if ((attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
						System.IO.File.SetAttributes(backupPathName, attributes & ~System.IO.FileAttributes.ReadOnly);
					System.IO.File.Delete(backupPathName);
				}
			}
			catch { }

			try
			{
				// When backups are off, nothing more happens after the old temporary backup has
				// been removed.
				if (mSaveBackup)
				{
					// プロジェクトバックアップ保存を行う
					mProject.SaveProjectBackup(backupPathName);
					try
					{
						string sourceRelativePath = System.IO.Path.Combine(temporaryDirectory, backupFileName);
						string destinationRelativePath = backupFileName;
						CopyFile(sourceRelativePath, destinationRelativePath, zipOutputStream);
					}
					finally
					{
						try
						{
							// The temporary backup is deleted whether or not adding it to the zip
							// succeeded. A failed delete is ignored.
							System.IO.File.Delete(backupPathName);
						}
						catch { }
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure while saving or adding the backup, including one raised by the
				// cleanup's outer block, becomes an IOException that carries the original
				// exception.
				string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.BackupFailed, ex.Message);
				throw new System.IO.IOException(message, ex);
			}
		}

		/// <summary>ファイルを転送を行う。</summary>
		/// <param name="sourceRelativePath">転送元のファイル名</param>
		/// <param name="projectArchive">転送元のプロジェクトアーカイブ情報</param>
		/// <param name="destinationRelativePath">転送先のファイル名</param>
		/// <param name="zipOutputStream">転送先のZIPストリーム</param>
		protected void CopyFile(string sourceRelativePath, ProjectArchive projectArchive, string destinationRelativePath, ZipStream zipOutputStream)
		{
			// The entry's timestamp comes from the archive file info. The stream is opened through
			// the archive and released with CloseFile on the same path in the finally block, even
			// when adding the entry fails.
			ProjectArchiveFileInfo fileInfo = projectArchive.GetFileInfo(sourceRelativePath);
			System.IO.Stream sourceStream = projectArchive.OpenFile(sourceRelativePath, true);
			try
			{
				ProjectArchive.AddZipFileEntry(sourceStream, destinationRelativePath, fileInfo.LastModified, false, zipOutputStream);
			}
			finally
			{
				projectArchive.CloseFile(sourceRelativePath);
			}
		}

		/// <summary>ファイルを転送を行う。</summary>
		/// <param name="sourceRelativePath">転送元のファイル名</param>
		/// <param name="destinationRelativePath">転送先のファイル名</param>
		/// <param name="zipOutputStream">転送先のZIPストリーム</param>
		protected void CopyFile(string sourceRelativePath, string destinationRelativePath, ZipStream zipOutputStream)
		{
			// This overload reads straight from the file system. The entry timestamp is taken from
			// a ProjectArchiveFileInfo built from the path with null as its second argument.
			ProjectArchiveFileInfo fileInfo = new ProjectArchiveFileInfo(sourceRelativePath, null);
			using (System.IO.Stream sourceStream = File.OpenRead(sourceRelativePath))
			{
				ProjectArchive.AddZipFileEntry(sourceStream, destinationRelativePath, fileInfo.LastModified, false, zipOutputStream);
			}
		}
	}
}
