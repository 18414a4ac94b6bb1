/*
 * Copies a project's device data out of its archive into a destination folder in two passes: Run
 * first walks every source with Behaviors.CheckPath to check destination path lengths, then
 * repeats the same walk with Behaviors.CopyFiles. In the copy pass the command data directory, and
 * the firmware directory when its destination is among the chosen output directories, go through
 * CopyDirectory. CopyDirectory skips files whose time and size already match, copies the rest,
 * then deletes destination files and emptied folders the source lacks. Meta info, index XML and
 * file list are copied as single files, and finally old backups are removed and an optional new
 * project backup is written.
 */
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Files;

using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using DalleTro.Language;

using System.Diagnostics;
using System.Windows.Forms;





namespace DalleTro.Transfer
{
	public class FileTransfer
	{
		/// <summary>
		/// Folder prefix inside the project archive; every source path is built by combining it
		/// with a name from InputDeviceInfo.
		/// </summary>
		private string mSourceDirectoryRelativePath;
		private string mDestinationDirectoryPath;
		/// <summary>
		/// Output folders chosen for the transfer; the firmware folder is handled only when its
		/// combined destination path is in this list, and CopyDirectory uses it to pick which
		/// destination subfolders are cleaned of stale files.
		/// </summary>
		private IList<string> mDestinationOutputDirectories;
		private Project mProject;
		/// <summary>
		/// When false, SaveProjectBackup still deletes existing backup files but writes no new one.
		/// </summary>
		private bool mSaveBackup;


		/// <summary>
		/// 転送の動作
		/// </summary>
		private enum Behaviors
		{
			/// <summary>パス名の長さを確認する</summary>
			CheckPath,
			/// <summary>ファイルをコピーする</summary>
			CopyFiles,
		}

		public FileTransfer(string sourceDirectoryRelativePath, string destinationDirectoryPath, IList<string> destinationOutputDirectories, Project project, bool saveBackup)
		{
			mSourceDirectoryRelativePath = sourceDirectoryRelativePath;
			mDestinationDirectoryPath = destinationDirectoryPath;
			mDestinationOutputDirectories = destinationOutputDirectories;
			mProject = project;
			mSaveBackup = saveBackup;
		}

		/// <summary>
		/// The check pass finishes over all sources before the copy pass starts, so an exception
		/// from a path-length check stops the transfer before any file is copied or deleted.
		/// </summary>
		public void Run(IProgress progress, int progressMax)
		{
			Run(progress, progressMax, Behaviors.CheckPath);

			Run(progress, progressMax, Behaviors.CopyFiles);
		}

		/// <summary>
		/// Both behaviors visit the same sources in the same order; only the copy pass moves
		/// progress and writes the backup.
		/// </summary>
		private void Run(IProgress progress, int progressMax, Behaviors behavior)
		{
			InputDeviceInfo inputDeviceInfo = mProject.InputDeviceInfo;
			
			Stopwatch sw = new Stopwatch();
			sw.Reset();
			sw.Start();
			// commandデータのコピー
			string commandDataDirectoryName = inputDeviceInfo.CommandDataDirectory;
			string sourceCommandDataDirectory = Path.Combine(mSourceDirectoryRelativePath, commandDataDirectoryName);
			string destinationCommandDataDirectory = Path.Combine(mDestinationDirectoryPath, commandDataDirectoryName);
			switch (behavior)
			{
				case Behaviors.CheckPath:
					CheckDirectoryPath(sourceCommandDataDirectory, destinationCommandDataDirectory);
					break;
				case Behaviors.CopyFiles:
					CopyDirectory(sourceCommandDataDirectory, destinationCommandDataDirectory, progress, progressMax);
					break;
			}

			// ファームウエアのコピー
			string firmwareDirectoryName = inputDeviceInfo.FirmwareDirectory;
			if (!string.IsNullOrEmpty(firmwareDirectoryName))
			{
				string sourceFirmwareDirectory = Path.Combine(mSourceDirectoryRelativePath, firmwareDirectoryName);
				string destinationFirmwareDirectory = Path.Combine(mDestinationDirectoryPath, firmwareDirectoryName);

				// The firmware folder is skipped entirely unless its destination path was selected
				// as an output directory.
				if (mDestinationOutputDirectories.Contains(destinationFirmwareDirectory))
				{
					switch (behavior)
					{
						case Behaviors.CheckPath:
							CheckDirectoryPath(sourceFirmwareDirectory, destinationFirmwareDirectory);
							break;
						case Behaviors.CopyFiles:
							CopyDirectory(sourceFirmwareDirectory, destinationFirmwareDirectory, progress, progressMax);
							break;
					}
				}
			}

			// メタ情報のコピー
			string projectArchiveRelativePath = inputDeviceInfo.CommandMetaInfoPath;
			// Meta info and index files are single archive entries copied as-is; an empty path in
			// InputDeviceInfo skips them.
			if (!string.IsNullOrEmpty(projectArchiveRelativePath))
			{
				string sourceCommandMetaInfo = Path.Combine(mSourceDirectoryRelativePath, projectArchiveRelativePath);
				string destinationCommandMetaInfo = Path.Combine(mDestinationDirectoryPath, projectArchiveRelativePath);

				switch (behavior)
				{
					case Behaviors.CheckPath:
						PathUtils.CheckPathLength(destinationCommandMetaInfo);
						break;
					case Behaviors.CopyFiles:
						mProject.ProjectArchive.CopyFileTo(sourceCommandMetaInfo, destinationCommandMetaInfo);
						break;
				}
			}

			// データ格納フォルダのインデックスファイルのコピー
			string indexXmlFileName = inputDeviceInfo.CommandXmlIndexPath;
			if (!string.IsNullOrEmpty(indexXmlFileName))
			{
				string sourceIndexXmlFile = Path.Combine(mSourceDirectoryRelativePath, indexXmlFileName);
				string destinationIndexXmlFile = Path.Combine(mDestinationDirectoryPath, indexXmlFileName);

				switch (behavior)
				{
					case Behaviors.CheckPath:
						PathUtils.CheckPathLength(destinationIndexXmlFile);
						break;
					case Behaviors.CopyFiles:
						mProject.ProjectArchive.CopyFileTo(sourceIndexXmlFile, destinationIndexXmlFile);
						break;
				}
			}

			// ファイルリストの転送
			string fileListInfoPath = this.mProject.InputDeviceInfo.CommandFileListInfoPath;
			if (!string.IsNullOrEmpty(fileListInfoPath))
			{
				string sourceFileListInfoPath = Path.Combine(mSourceDirectoryRelativePath, fileListInfoPath);
				string destinationFileListInfoPath = Path.Combine(mDestinationDirectoryPath, fileListInfoPath);

				// ファイルリスト情報ファイルが存在すれば処理
				IList<string> existFileInfoFiles = mProject.ProjectArchive.GetFiles(Path.GetDirectoryName(sourceFileListInfoPath), SearchOption.TopDirectoryOnly);
				// The file list entry is optional: it is handled only when the archive's top-level
				// listing of its folder contains that exact path.
				if (existFileInfoFiles.Contains(sourceFileListInfoPath))
				{
					switch (behavior)
					{
						case Behaviors.CheckPath:
							PathUtils.CheckPathLength(destinationFileListInfoPath);
							break;
						case Behaviors.CopyFiles:
							mProject.ProjectArchive.CopyFileTo(sourceFileListInfoPath, destinationFileListInfoPath);
							break;
					}
				}
			}

			sw.Stop();

			// Single-file copies do not advance progress, so the bar is set to progressMax once
			// the copy pass ends.
			if (progress != null && behavior == Behaviors.CopyFiles)
			{
				progress.Value = progressMax;
			}

			sw.Reset();
			sw.Start();

			// The backup is written only after all copies, into the destination root itself.
			if (behavior == Behaviors.CopyFiles)
			{
				SaveProjectBackup(mDestinationDirectoryPath);
			}
			sw.Stop();
		}

		/// <summary>
		/// Maps each archive file under the source folder to its destination path and checks that
		/// path's length; nothing is created or copied.
		/// </summary>
		protected void CheckDirectoryPath(string sourceDirectoryRelativePath, string destinationDirectoryPath)
		{
			ProjectArchive projectArchive = mProject.ProjectArchive;
			// ファイル一覧は、FileListInfoの内容ではなくファイルシステムから直接得たファイル一覧を取得
			string[] filesList = projectArchive.GetFiles(sourceDirectoryRelativePath, SearchOption.AllDirectories);

			List<string> copySourceFilesList = new List<string>();
			
			foreach (string sourceFileName in filesList)
			{
				string destinationFileName = GetCopyDestinationFileName(sourceFileName, sourceDirectoryRelativePath, destinationDirectoryPath);
				PathUtils.CheckPathLength(destinationFileName);
			}
		}

		/// <summary>
		/// Works in three phases: sort each source file into up-to-date or needing a copy, copy the
		/// needed ones, then delete destination files and folders absent from the source. Returns
		/// the number of files processed, counting skipped and copied files alike.
		/// </summary>
		protected int CopyDirectory(string sourceDirectoryRelativePath, string destinationDirectoryPath, IProgress progress, int progressMax)
		{
			
			// 開始時の進捗度
			int basicProgressValue;
			if (progress == null)
			{
				basicProgressValue = 0;
			}
			else
			{
				basicProgressValue = progress.Value;
			}
			int progressStepCount = 0; // ステップ

			ProjectArchive projectArchive = mProject.ProjectArchive;

			// FileList.txtファイルを読まずに、ファイルシステムから取得したファイル一覧をコピー
			FileFinder fileFinder = new FileFinder();

			// ファイル一覧は、FileListInfoの内容ではなくファイルシステムから直接得たファイル一覧を取得
			string[] fileNames = projectArchive.GetFiles(sourceDirectoryRelativePath, SearchOption.AllDirectories);
			int progressTotal = fileNames.Length;

			List<string> copyDataFileNames = new List<string>();
			foreach (string sourceFileName in fileNames)
			{
				string destinationFileName = GetCopyDestinationFileName(sourceFileName, sourceDirectoryRelativePath, destinationDirectoryPath);

				bool isCopy;

				FileFinder.FileInfo destinationFileInfo = fileFinder.GetFileInfo(destinationFileName);
				// A missing destination file always needs copying; an existing one is skipped only
				// when the archive entry matches its time within 2 seconds and its length.
				if (destinationFileInfo == null)
				{
					isCopy = true;
				}
				else
				{
					ProjectArchiveFileInfo sourceFileInfo = projectArchive.GetFileInfo(sourceFileName);

					// FAT32の時刻精度を考慮して2秒の誤差を認める
					isCopy = !sourceFileInfo.IsTheSame(destinationFileInfo.LastWriteTimeUtc, 2.0, destinationFileInfo.Length);
				}
				if (isCopy)
				{
					copyDataFileNames.Add(sourceFileName);
				}
				else
				{
					progressStepCount++;
					if (progress != null)
					{
						// Rounds to the nearest whole step: with a start value of 20, progressMax
						// 100, 8 files and 3 done, 3*80/8 = 30.0, plus 0.5 truncates to 30, so the
						// bar shows 50.
						int newProgressValue = basicProgressValue + (int)(((double)(progressStepCount * (progressMax - basicProgressValue)) / progressTotal) + 0.5);
						progress.Value = newProgressValue;
					}
				}
			}

			//
			// ファイルコピー
			//
			foreach (string fileName in copyDataFileNames)
			{
				string destinationFileName = GetCopyDestinationFileName(fileName, sourceDirectoryRelativePath, destinationDirectoryPath);
				string destinationDirectory = Path.GetDirectoryName(destinationFileName);
				// Nested archive folders may not exist on the destination yet.
				if (!Directory.Exists(destinationDirectory))
				{
					Directory.CreateDirectory(destinationDirectory);
				}

				// 書き込み属性がついているとコピー不能のため、いったん削除する
				if (File.Exists(destinationFileName))
				{
					FileAttributes attributes = File.GetAttributes(destinationFileName);
					if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						File.SetAttributes(destinationFileName, attributes & ~FileAttributes.ReadOnly);
					}
					// The old file is deleted rather than overwritten, so CopyFileTo writes to a
					// path that no longer exists.
					File.Delete(destinationFileName);
				}

				// Step count and rounding match the skip branch, so the last file of either kind
				// lands the bar on progressMax.
				projectArchive.CopyFileTo(fileName, destinationFileName);
				progressStepCount++;
				if (progress != null)
				{
					int newProgressValue = basicProgressValue + (int)(((double)(progressStepCount * (progressMax - basicProgressValue)) / progressTotal) + 0.5);
					progress.Value = newProgressValue;
				}
			}


			//
			// データファイルの削除
			//
			string directoryRelativePathSeparator = sourceDirectoryRelativePath + Path.DirectorySeparatorChar;
			// Used as a set of destination-relative folder names whose contents are to be cleaned;
			// each value repeats its key.
			Dictionary<string, string> fileRelativePaths = new Dictionary<string, string>();
			// offset skips the source prefix plus one separator: with source cmd and file
			// cmd\data\b.dat the remainder is data\b.dat and the collected folder is data; no
			// separator is added when the source already ends with one.
			int offset = sourceDirectoryRelativePath.Length;
			if (!sourceDirectoryRelativePath.EndsWith(Convert.ToString(Path.DirectorySeparatorChar, CultureInfo.InvariantCulture), StringComparison.Ordinal))
			{
				offset += 1;
			}
			foreach (string fileName in fileNames)
			{
				string relativeFilePath = fileName.Remove(0, offset);
				int index = relativeFilePath.IndexOf(Path.DirectorySeparatorChar);
				// Files directly under the source root have no separator (index -1) and add no key
				// here.
				if (index > 1)
				{
					string relativeDirectoryPath = relativeFilePath.Substring(0, index);
					fileRelativePaths[relativeDirectoryPath] = relativeDirectoryPath;
				}
			}

			// 実機上にのみ存在するフォルダを削除する
			string destinationDirectoryPathSeparator = destinationDirectoryPath;
			if (!destinationDirectoryPathSeparator.EndsWith(Convert.ToString(Path.DirectorySeparatorChar, CultureInfo.InvariantCulture), StringComparison.Ordinal))
			{
				destinationDirectoryPathSeparator += Path.DirectorySeparatorChar;
			}
			// An output directory equal to the destination adds the empty key so the destination
			// root is cleaned as a whole; a deeper one adds its path relative to the destination,
			// compared without regard to case.
			foreach (string destination in mDestinationOutputDirectories)
			{
				// 転送先自身
				if (string.Compare(destination, destinationDirectoryPath, true, CultureInfo.InvariantCulture) == 0)
				{
					fileRelativePaths[string.Empty] = string.Empty;
				}

				// 転送先の配下にあるもの
				else if (destination.StartsWith(destinationDirectoryPathSeparator, StringComparison.OrdinalIgnoreCase))
				{
					string directoryPart = destination.Remove(0, destinationDirectoryPathSeparator.Length);
					// 転送先の直下にあるものは除く
					if (!string.IsNullOrEmpty(directoryPart))
					{
						fileRelativePaths[directoryPart] = directoryPart;
					}
				}
			}

			// 転送元の存在しないフォルダは削除
			foreach (string relativeDirectoryPath in fileRelativePaths.Keys)
			{
				string sourceDirectory = Path.Combine(sourceDirectoryRelativePath, relativeDirectoryPath);
				string destinationDirectory = Path.Combine(destinationDirectoryPath, relativeDirectoryPath);
				directoryRelativePathSeparator = sourceDirectory + Path.DirectorySeparatorChar;

				List<string> copySourceDataFileNames = new List<string>();
				foreach (string fileName in fileNames)
				{
					if (fileName.StartsWith(directoryRelativePathSeparator, StringComparison.OrdinalIgnoreCase))
					{
						copySourceDataFileNames.Add(fileName);
					}
				}

				string[] copySourceFiles = copySourceDataFileNames.ToArray();
				DeleteNotExistFiles(sourceDirectory, copySourceFiles, destinationDirectory, progress);

				if (progress != null)
				{
					progress.Value = progress.Value;
				}
			}

			return progressStepCount;
		}

		/// <summary>
		/// Compares relative paths without regard to case by upper-casing them as dictionary keys,
		/// deletes destination files with no source counterpart after clearing any read-only flag,
		/// then removes empty subfolders and finally the destination folder itself if no files
		/// remain. A null file list makes it read the whole source folder from the archive instead.
		/// </summary>
		protected void DeleteNotExistFiles(string sourceDirectoryRelativePath, string[] sourceDirectoryFiles, string destinationDirectoryPath, IProgress progress)
		{
			string[] destinationFileNames;
			string directorySeparator = Convert.ToString(Path.DirectorySeparatorChar, CultureInfo.InvariantCulture);
			string[] sourceFiles = sourceDirectoryFiles;
			if (sourceFiles == null)
			{
				sourceFiles = mProject.ProjectArchive.GetFiles(sourceDirectoryRelativePath, SearchOption.AllDirectories);
			}

			Dictionary<string, string> sourceFileRelativePaths = new Dictionary<string, string>();
			foreach (string fileName in sourceFiles)
			{
				string relativeFilePath = fileName.Substring(sourceDirectoryRelativePath.Length);
				if (relativeFilePath.StartsWith(directorySeparator, StringComparison.Ordinal))
				{
					relativeFilePath = relativeFilePath.Remove(0, directorySeparator.Length);	// Upperの前じゃないとだめ
				}
				// Dictionary.Add throws ArgumentException if two source paths differ only in case.
				sourceFileRelativePaths.Add(relativeFilePath.ToUpperInvariant(), relativeFilePath);
			}

			
			if (Directory.Exists(destinationDirectoryPath))
			{
				destinationFileNames = Directory.GetFiles(destinationDirectoryPath, "*", SearchOption.AllDirectories);
			}
			else
			{
				// A missing destination folder means nothing to delete.
				destinationFileNames = new string[0];
			}
			foreach (string destinationFileName in destinationFileNames)
			{
				string destinationRelativeFilePath = destinationFileName.Substring(destinationDirectoryPath.Length);
				if (destinationRelativeFilePath.StartsWith(directorySeparator, StringComparison.Ordinal))
				{
					destinationRelativeFilePath = destinationRelativeFilePath.Remove(0, directorySeparator.Length);
				}

				if (!sourceFileRelativePaths.ContainsKey(destinationRelativeFilePath.ToUpperInvariant()))
				{
					FileAttributes attributes = File.GetAttributes(destinationFileName);
					if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						File.SetAttributes(destinationFileName, attributes & ~FileAttributes.ReadOnly);
					}
					File.Delete(destinationFileName);

					if (progress != null)
					{
						progress.Value = progress.Value;
					}
				}
			}

			
			if (Directory.Exists(destinationDirectoryPath))
			{
				string[] directoryNames = Directory.GetDirectories(destinationDirectoryPath, "*", SearchOption.AllDirectories);
				// 子フォルダから先に削除する
				Array.Sort(directoryNames, (x, y) => y.Length.CompareTo(x.Length));
				foreach (string directoryName in directoryNames)
				{
					// A folder counts as empty only when no file exists anywhere below it.
					string[] files = Directory.GetFiles(directoryName, "*", SearchOption.AllDirectories);
					if (files.Length == 0)
					{
						Directory.Delete(directoryName);
					}
				}
				string[] files2 = Directory.GetFiles(destinationDirectoryPath, "*", SearchOption.AllDirectories);
				if (files2.Length == 0 && Directory.Exists(destinationDirectoryPath))
				{
					Directory.Delete(destinationDirectoryPath);
				}
			}
		}

		/// <summary>
		/// Removing old backups is best effort and any failure there is swallowed, whereas a
		/// failure writing the new backup is rethrown as an IOException with the formatted
		/// BackupFailed message and the original exception as inner exception.
		/// </summary>
		protected void SaveProjectBackup(string backupDirectory)
		{
			// The filter built from this matches every backup with this extension in the folder,
			// not just the current project's.
			string extension = PathUtils.Default.ProjectArchiveExtension(this.mProject.IsPresetTableProject) + ".bak";
			try
			{
				string fileNameFilter = "*" + extension;
				string[] backupFiles = Directory.GetFiles(backupDirectory, fileNameFilter);
				foreach (string backupFile in backupFiles)
				{
					FileAttributes attributes = File.GetAttributes(backupFile);
					if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						File.SetAttributes(backupFile, attributes & ~FileAttributes.ReadOnly);
					}

					File.Delete(backupFile);
				}
			}
			catch
			{
			}

			try
			{
				if (mSaveBackup)
				{
					// The backup file is named after the project's display name.
					string backupFileName = Path.Combine(backupDirectory, mProject.DisplayName + extension);
					mProject.SaveProjectBackup(backupFileName);
				}
			}
			catch (Exception exc)
			{
				string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.BackupFailed, exc.Message);
				throw new IOException(message, exc);
			}

		}

		/// <summary>
		/// Throws FileNotFoundException when the file is not under the source prefix, compared
		/// without regard to case. Example: file cmd\data\x.bin, source cmd, destination D:\dest
		/// gives remainder \data\x.bin, its leading separator is dropped, and the result is
		/// D:\dest\data\x.bin.
		/// </summary>
		public static string GetCopyDestinationFileName(string fileName, string sourceDirectoryPath, string destinationDirectoryPath)
		{
			if (!fileName.StartsWith(sourceDirectoryPath, StringComparison.OrdinalIgnoreCase))
			{
				throw new FileNotFoundException();
			}

			string fileNamePart = fileName.Substring(sourceDirectoryPath.Length);
			string directorySeparator = Convert.ToString(Path.DirectorySeparatorChar, CultureInfo.InvariantCulture);
			if (fileNamePart.StartsWith(directorySeparator, StringComparison.Ordinal))
			{
				fileNamePart = fileNamePart.Remove(0, directorySeparator.Length);
			}

			string destinatnionFileName = Path.Combine(destinationDirectoryPath, fileNamePart);
			return destinatnionFileName;
		}
	}
}
