/*
 * Builds the output path for the expanded-parameter command data, which is outputDirectory, then
 * the device's command data directory, then EXPANDEDPARAMETER. It also decides whether that output
 * is enabled and removes the directory through the project archive. The constructor stores every
 * field before it calls RemoveOutputDirectory, because that method reads them.
 */
using System.IO;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.CommandBuilder
{
	/// <summary>
	/// エキスパンションパラメータコマンド出力。
	/// </summary>
	public class CommandOutputExpandedParameter
	{
		/// <summary>
		/// This is the last directory level before the file name.
		/// </summary>
		public const string ExpandedParameterCommandDirectoryName = "EXPANDEDPARAMETER";

		ProjectArchive mProjectArchive;
		DeviceInfo mDeviceInfo;

		ProjectExpandedParameter mProjectExpandedParameter;

		string mOutputDirectory;
		string mCommandDataDirectory;

		bool mExpandedParameterUse;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="projectArchive">プロジェクトアーカイブ。</param>
		/// <param name="projectExpandedParameter">プロジェクトエキスパンションパラメータ。</param>
		/// <param name="outputDirectory">出力ディレクトリ。</param>
		/// <param name="deviceInfo">デバイス情報。</param>
		/// <param name="expandedParameterUse">エキスパンションパラメータを使用するかどうか。</param>
		public CommandOutputExpandedParameter(ProjectArchive projectArchive, ProjectExpandedParameter projectExpandedParameter, string outputDirectory, DeviceInfo deviceInfo, bool expandedParameterUse)
		{
			mProjectArchive = projectArchive;
			mProjectExpandedParameter = projectExpandedParameter;
			mOutputDirectory = outputDirectory;
			// deviceInfo must be non-null here. The directory stays null when it carries no input
			// device info, a case IsEnabled treats as enabled.
			mCommandDataDirectory = deviceInfo.InputDeviceInfo != null ? deviceInfo.InputDeviceInfo.CommandDataDirectory : null;
			mDeviceInfo = deviceInfo;
			mExpandedParameterUse = expandedParameterUse;

			// Removing the directory at construction clears earlier output before anything new is
			// written for this device.
			RemoveOutputDirectory();
		}


		public ProjectExpandedParameter ProjectExpandedParameter
		{
			get { return mProjectExpandedParameter; }
		}

		public string OutputFile
		{
			get
			{
				// For outputDirectory "out", command data directory "cmd" and FileName "p.dat",
				// the result is "out\cmd\EXPANDEDPARAMETER\p.dat". Path.Combine rejects a null
				// argument, so this needs input device info.
				string result = GetOutputFile(mOutputDirectory, mCommandDataDirectory, mProjectExpandedParameter.FileName);

				return result;
			}
		}

		public static string GetOutputFile(string outputDirectory, string commandDataDirectory, string fileName)
		{
			string path = GetTableGraphicOutputDirectory(outputDirectory, commandDataDirectory);
			string result = Path.Combine(path, fileName);
			return result;
		}

		public static string GetTableGraphicOutputDirectory(string outputDirectory, string commandDataDirectory)
		{
			// Returns outputDirectory\commandDataDirectory\EXPANDEDPARAMETER, the same path
			// RemoveOutputDirectory builds.
			string path = Path.Combine(outputDirectory, commandDataDirectory);
			string result = Path.Combine(path, ExpandedParameterCommandDirectoryName);
			return result;
		}

		public bool IsEnabled
		{
			get
			{
				bool result;
				InputDeviceInfo inputDeviceInfo = mDeviceInfo.InputDeviceInfo;
				// Without input device info, only the constructor flag decides.
				if (inputDeviceInfo == null)
				{
					result = true;
				}
				else
				{
					result = inputDeviceInfo.FormatInfo.ExpandedParameterUse;
				}
				// Both flags must be true. For example, if the format allows it but the
				// constructor flag is false, the result is false.
				result &= mExpandedParameterUse;

				return result;
			}
		}

		/// <summary>
		/// 出力ディレクトリを削除する。
		/// </summary>
		public void RemoveOutputDirectory()
		{
			string tableNo = ExpandedParameterCommandDirectoryName;

			// With no input device info there is no command directory, so nothing is removed.
			if (mDeviceInfo == null || mDeviceInfo.InputDeviceInfo == null)
			{
				return;
			}

			InputDeviceInfo inputDeviceInfo = mDeviceInfo.InputDeviceInfo;
			string commandDirectoryName = Path.Combine(mOutputDirectory, mDeviceInfo.InputDeviceInfo.CommandDataDirectory);
			string path = Path.Combine(commandDirectoryName, tableNo);
			mProjectArchive.RemoveDirectory(path);
		}

	}
}
