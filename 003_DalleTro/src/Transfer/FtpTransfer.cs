/*
 * Drives the upload of a project's output to a destination, leaving listing, deleting, directory
 * creation and the upload itself to a subclass through abstract members. Prepare can ask the user
 * to confirm that existing remote files may be deleted. Run makes two passes over the same items:
 * a CheckPath pass that hands each file name to CheckFilePath, and a CopyFiles pass that deletes
 * old remote files when asked and uploads each item, so a check that throws stops the run before
 * anything is deleted or sent. Each server exchange a subclass records lands in Responses, which
 * IsResponse and IsError scan.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.CommandBuilder;
using DalleTro.Files;
using DalleTro.Projects;

namespace DalleTro.Transfer
{
	public abstract class FtpTransfer : IDisposable
	{
		/// <summary>
		/// Remote subfolder that receives the single file uploaded in Archive mode.
		/// </summary>
		private const string FORMAT_FILES_DIRECTORY_NAME = "FormatFiles";
		private string mSourceDirectoryRelativePath;
		private Project mProject;
		private bool mDeleteFiles;
		/// <summary>
		/// Filled by subclasses through Responses, one entry per server request, and never cleared.
		/// </summary>
		private List<TransferResponse> mResponses;
		/// <summary>
		/// Set by Dispose(bool) under a lock; subclasses check it so their cleanup runs only once.
		/// </summary>
		protected bool mDisposed;

		private enum Behaviors { CheckPath, CopyFiles }

		public abstract bool IsServerCertificateTrusted { get; }
		protected abstract void CheckFilePath(string fileName);
		protected abstract string[] GetFiles(bool isRemoveDirectory);
		protected abstract void MakeDirectory(string directoryName);
		protected abstract void DeleteFile(string fileName);
		protected abstract void PutFile(string addDirectory, string fileName, Stream sourceStream);

		/// <summary>
		/// With no source path or project, Run throws InvalidOperationException, while the listing
		/// and deleting members remain usable.
		/// </summary>
		public FtpTransfer(bool deleteFiles)
		{
			mSourceDirectoryRelativePath = null;
			mProject = null;

			mDeleteFiles = deleteFiles;
			mResponses = new List<TransferResponse>();

			mDisposed = false;
		}

		public FtpTransfer(string sourceDirectoryRelativePath, Project project, bool deleteFiles)
		{
			mSourceDirectoryRelativePath = sourceDirectoryRelativePath;
			mProject = project;

			mDeleteFiles = deleteFiles;
			mResponses = new List<TransferResponse>();

			mDisposed = false;
		}

		/// <summary>
		/// Runs Dispose(false) only if Dispose() was never called, because that call suppresses
		/// finalization.
		/// </summary>
		~FtpTransfer()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			lock (this)
			{
				mDisposed = true;
			}
		}

		public IList<TransferResponse> Responses
		{
			get { return mResponses; }
		}

		/// <summary>
		/// True once any recorded request carries a server status text, whether that request
		/// succeeded or failed.
		/// </summary>
		public bool IsResponse
		{
			get
			{
				bool flag = false;
				foreach (TransferResponse response in this.Responses)
				{
					if (!string.IsNullOrEmpty(response.ResponseMessage))
					{
						flag = true;
						break;
					}
				}
				return flag;
			}
		}

		/// <summary>
		/// True when any recorded request stored an exception message.
		/// </summary>
		public bool IsError
		{
			get
			{
				bool flag = false;
				foreach (TransferResponse response in this.Responses)
				{
					if (!string.IsNullOrEmpty(response.ErrorMessage))
					{
						flag = true;
						break;
					}
				}
				return flag;
			}
		}

		/// <summary>
		/// When deletion is on, lists the destination, directories included in the count, and asks
		/// with OK/Cancel, Cancel being the default; returns false only when the user declines, and
		/// true with no prompt when the list is empty.
		/// </summary>
		public virtual bool Prepare()
		{
			if (mDeleteFiles)
			{
				// Authentication failures, such as a rejected server certificate, still reach the
				// caller; any other listing error is ignored and Prepare returns true.
				try
				{
					string[] files = GetFiles(false);
					if (files.Length > 0)
					{
						string str = string.Format(CultureInfo.InvariantCulture, Language.MessageString.DeleteFilesInFtpUploadFolder, files.Length);
						DialogResult result = MessageBox.Show(str, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
						if (result != DialogResult.OK)
						{
							return false;
						}
					}
				}
				catch (System.Security.Authentication.AuthenticationException)
				{
					throw;
				}
				catch { }
			}
			return true;
		}

		/// <summary>
		/// Both passes run in order; the check pass does not move progress, and the copy pass ends
		/// with progress at progressMax.
		/// </summary>
		public void Run(IProgress progress, int progressMax, CommandOutputTypes commandOutputType)
		{
			if (mSourceDirectoryRelativePath == null || mProject == null)
			{
				throw new InvalidOperationException();
			}
			Run(progress, progressMax, Behaviors.CheckPath, commandOutputType);
			Run(progress, progressMax, Behaviors.CopyFiles, commandOutputType);
		}

		/// <summary>
		/// Handles one pass. In Archive mode only the file at the source path is checked and
		/// uploaded into FORMAT_FILES_DIRECTORY_NAME; otherwise it walks the command data
		/// directory, the optional firmware directory, the command meta info file and the two
		/// optional file list files, all under the source path.
		/// </summary>
		private void Run(IProgress progress, int progressMax, Behaviors behavior, CommandOutputTypes commandOutputType)
		{
			PrinterInfos.InputDeviceInfo inputDeviceInfo = mProject.InputDeviceInfo;

			// Old remote files are removed only in the copy pass, before any upload; a failed
			// delete is skipped so the rest of the list is still tried.
			if (mDeleteFiles && behavior == Behaviors.CopyFiles)
			{
				// Directory entries are included, so DeleteFile is tried on them too.
				var fileNames = GetFiles(false);
				foreach (var fileName in fileNames)
				{
					try
					{
						DeleteFile(fileName);
					}
					catch { }
					finally
					{
						if (progress != null)
						{
							progress.Value = progress.Value;
						}
					}
				}
			}

			if (commandOutputType == CommandOutputTypes.Archive)
			{
				switch (behavior)
				{
					case Behaviors.CheckPath:
						CheckFilePath(mSourceDirectoryRelativePath);
						break;
					case Behaviors.CopyFiles:
						MakeDirectory(FORMAT_FILES_DIRECTORY_NAME);
						// In Archive mode CopyFile opens the source path as a local file, not from
						// the project archive.
						CopyFile(FORMAT_FILES_DIRECTORY_NAME, mSourceDirectoryRelativePath, mProject.ProjectArchive, commandOutputType);
						break;
				}
				if (progress != null && behavior == Behaviors.CopyFiles)
				{
					progress.Value = progressMax;
				}
				return;
			}

			// Used without a null check, unlike the firmware and file list paths.
			string commandDataDirectory = inputDeviceInfo.CommandDataDirectory;
			string commandDataDirectoryRelativePath = Path.Combine(
				mSourceDirectoryRelativePath, commandDataDirectory);
			switch (behavior)
			{
				case Behaviors.CheckPath:
					CheckDirectoryPath(commandDataDirectoryRelativePath, commandOutputType);
					break;
				case Behaviors.CopyFiles:
					// When this directory has files, progress already reaches progressMax here, so
					// the firmware directory's files leave it unchanged.
					CopyDirectory(commandDataDirectoryRelativePath, commandOutputType, progress, progressMax);
					break;
			}

			string firmwareDirectory = inputDeviceInfo.FirmwareDirectory;
			if (!string.IsNullOrEmpty(firmwareDirectory))
			{
				string firmwareDirectoryRelativePath = Path.Combine(
					mSourceDirectoryRelativePath, firmwareDirectory);
				switch (behavior)
				{
					case Behaviors.CheckPath:
						CheckDirectoryPath(firmwareDirectoryRelativePath, commandOutputType);
						break;
					case Behaviors.CopyFiles:
						CopyDirectory(firmwareDirectoryRelativePath, commandOutputType, progress, progressMax);
						break;
				}
			}

			string commandMetaInfoPath = inputDeviceInfo.CommandMetaInfoPath;
			string commandMetaInfoPathRelativePath = Path.Combine(
				mSourceDirectoryRelativePath, commandMetaInfoPath);
			// The check gets only the file name, while the upload uses the full archive path and
			// lands in the destination root.
			string commandMetaInfoFileName = Path.GetFileName(commandMetaInfoPath);
			switch (behavior)
			{
				case Behaviors.CheckPath:
					CheckFilePath(commandMetaInfoFileName);
					break;
				case Behaviors.CopyFiles:
					CopyFile(string.Empty, commandMetaInfoPathRelativePath, mProject.ProjectArchive, commandOutputType);
					break;
			}

			string commandFileListInfoPath = inputDeviceInfo.CommandFileListInfoPath;
			if (!string.IsNullOrEmpty(commandFileListInfoPath))
			{
				string commandFileListInfoPathRelativePath = Path.Combine(
					mSourceDirectoryRelativePath, commandFileListInfoPath);
				string commandFileListInfoFileName = Path.GetFileName(commandFileListInfoPath);
				// The file list is uploaded only if it is among the top-level files of its own
				// archive folder; a missing one is skipped without error.
				var commandFileListRelativeFilePaths = mProject.ProjectArchive.GetFiles(
					Path.GetDirectoryName(commandFileListInfoPathRelativePath), SearchOption.TopDirectoryOnly);
				if (commandFileListRelativeFilePaths.Contains(commandFileListInfoPathRelativePath))
				{
					switch (behavior)
					{
						case Behaviors.CheckPath:
							CheckFilePath(commandFileListInfoFileName);
							break;
						case Behaviors.CopyFiles:
							CopyFile(string.Empty, commandFileListInfoPathRelativePath, mProject.ProjectArchive, commandOutputType);
							break;
					}
				}
			}

			string firmwareFileListInfoPath = inputDeviceInfo.FirmwareFileListInfoPath;
			if (!string.IsNullOrEmpty(firmwareFileListInfoPath))
			{
				string firmwareFileListInfoPathRelativePath = Path.Combine(
					mSourceDirectoryRelativePath, firmwareFileListInfoPath);
				string firmwareFileListInfoFileName = Path.GetFileName(firmwareFileListInfoPath);
				var firmwareFileListRelativeFilePaths = mProject.ProjectArchive.GetFiles(
					Path.GetDirectoryName(firmwareFileListInfoPathRelativePath), SearchOption.TopDirectoryOnly);
				if (firmwareFileListRelativeFilePaths.Contains(firmwareFileListInfoPathRelativePath))
				{
					switch (behavior)
					{
						case Behaviors.CheckPath:
							CheckFilePath(firmwareFileListInfoFileName);
							break;
						case Behaviors.CopyFiles:
							CopyFile(string.Empty, firmwareFileListInfoPathRelativePath, mProject.ProjectArchive, commandOutputType);
							break;
					}
				}
			}

			if (progress != null && behavior == Behaviors.CopyFiles)
			{
				progress.Value = progressMax;
			}
		}

		/// <summary>
		/// Checks file names only, so files from nested folders are judged as if they were in one
		/// folder; in Archive mode the single given path is checked.
		/// </summary>
		protected void CheckDirectoryPath(string sourceDirectoryRelativePath,
			CommandOutputTypes commandOutputType)
		{
			ProjectArchive projectArchive = mProject.ProjectArchive;
			string[] sourceFilePaths;
			if (commandOutputType == CommandOutputTypes.Archive)
			{
				sourceFilePaths = new List<string>() { sourceDirectoryRelativePath }.ToArray();
			}
			else
			{
				sourceFilePaths = projectArchive.GetFiles(
					sourceDirectoryRelativePath, SearchOption.AllDirectories);
			}

			foreach (var sourceFilePath in sourceFilePaths)
			{
				string fileName = Path.GetFileName(sourceFilePath);
				CheckFilePath(fileName);
			}
		}

		/// <summary>
		/// Uploads every file under the folder, recursively, into the destination root by file name
		/// alone, so files from different subfolders land side by side. Progress moves from its
		/// starting value toward progressMax in proportion to files done, rounded: from 20 with a
		/// maximum of 100 and three files it goes 47, 73, 100.
		/// </summary>
		protected int CopyDirectory(string sourceDirectoryRelativePath,
			CommandOutputTypes commandOutputType, IProgress progress, int progressMax)
		{
			int progressOffset = (progress == null) ? 0 : progress.Value;
			int filesCopied = 0;
			ProjectArchive projectArchive = mProject.ProjectArchive;
			string[] sourceFilePaths;
			if (commandOutputType == CommandOutputTypes.Archive)
			{
				sourceFilePaths = new List<string>() { sourceDirectoryRelativePath }.ToArray();
			}
			else
			{
				sourceFilePaths = projectArchive.GetFiles(
					sourceDirectoryRelativePath, SearchOption.AllDirectories);
			}
			// An empty folder skips the loop, so totalFileCount is never used as a zero divisor.
			int totalFileCount = sourceFilePaths.Length;
			foreach (var sourceFilePath in sourceFilePaths)
			{
				CopyFile(string.Empty, sourceFilePath, projectArchive, commandOutputType);
				filesCopied += 1;
				if (progress != null)
				{
					int progressValue = progressOffset +
						(int)(filesCopied * (progressMax - progressOffset) /
						(double)totalFileCount + 0.5);
					progress.Value = progressValue;
				}
			}
			return filesCopied;
		}

		/// <summary>
		/// Opens the source either as a local file in Archive mode or from the project archive,
		/// hands it to PutFile, and in finally disposes the local stream and calls CloseFile on the
		/// archive in both modes, even when the upload throws.
		/// </summary>
		protected void CopyFile(string addDirectory, string relativePath, ProjectArchive projectArchive, CommandOutputTypes commandOutputType)
		{
			string fileName = Path.GetFileName(relativePath);
			Stream sourceStream;
			if (commandOutputType == CommandOutputTypes.Archive)
			{
				sourceStream = new FileStream(relativePath,
					System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			}
			else
			{
				sourceStream = projectArchive.OpenFile(relativePath, true);
			}
			try
			{
				PutFile(addDirectory, fileName, sourceStream);
			}
			finally
			{
				if (commandOutputType == CommandOutputTypes.Archive)
				{
					sourceStream.Dispose();
				}
				projectArchive.CloseFile(relativePath);
			}
		}
	}
}
