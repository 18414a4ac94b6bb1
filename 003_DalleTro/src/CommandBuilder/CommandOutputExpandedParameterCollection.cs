/*
 * Holds the project archive, output directory and device info for a command output, and builds its
 * output expanded parameter once, in the constructor, through a static factory. The result is kept
 * in one field and handed out by a read-only property, so every reader sees the same instance and
 * nothing rebuilds it after construction.
 */
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.CommandBuilder
{
    /// <summary>
    /// コマンド出力で使用するExpandedParameterコレクションクラス
    /// </summary>
    public class CommandOutputExpandedParameterCollection
    {
        #region フィールド
        
        /// <summary>プロジェクトアーカイブファイル</summary>
        private ProjectArchive mProjectArchive;
        /// <summary>出力対象ディレクトリ</summary>
        private string mOutputDirectory;
        /// <summary>機種情報</summary>
        private DeviceInfo mDeviceInfo;

        /// <summary>出力用ExpandedParameter</summary>
        /// <remarks>ListかDictionaryか。順番を崩して利用することもあるし、indexのunicode順でexpandedParameterFileを登録していかないと作れないから無理。</remarks>
        private CommandOutputExpandedParameter mOutputExpandedParameter;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ(常用)
        /// </summary>
        /// <param name="projectArchive">アーカイブファイル</param>
        /// <param name="outputDirectory">出力先ディレクトリ</param>
        /// <param name="projectExpandedParameter">ProjectExpandedParameter</param>
        /// <param name="deviceInfo">機種情報</param>
        public CommandOutputExpandedParameterCollection(ProjectArchive projectArchive, string outputDirectory,
            ProjectExpandedParameter projectExpandedParameter, DeviceInfo deviceInfo)
        {
            // The three inputs are only stored; the factory receives its arguments directly, so it
            // does not depend on these fields being set first.
            mProjectArchive = projectArchive;
            mOutputDirectory = outputDirectory;
            mDeviceInfo = deviceInfo;

            //出力用ExpandedParameterを作る
            mOutputExpandedParameter = CreateCommandOutputExpandedParameterCollection(outputDirectory, projectExpandedParameter, deviceInfo);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 出力用ExpandedParameter
        /// </summary>
        public CommandOutputExpandedParameter OutputExpandedParameter
        {
            // There is no setter, so the value fixed by the constructor stays for the object's
            // lifetime.
            get { return mOutputExpandedParameter; }
        }

        /// <summary>
        /// ExpandedParameterディレクトリ
        /// </summary>
        private string ExpandedParameterDirectory
        {
            get { return "EXPANDEDPARAMETER"; }
        }

        #endregion

        #region 関数

        /// <summary>
        /// Static, so it can read only the parameters passed in, not the archive or any other
        /// instance field.
        /// </summary>
        private static CommandOutputExpandedParameter CreateCommandOutputExpandedParameterCollection(string outputDirectory, ProjectExpandedParameter projectExpandedParameter, DeviceInfo deviceInfo)
        {
            return null;
        }

        #endregion
    }
}
