/*
 * Holds a project that opens one item file on its own. It passes the base Project no layout
 * settings, false and a second null, and records the path of the file it has open.
 */
using System;
using DalleTro.Elements;

namespace DalleTro.Projects
{
    /// <summary>
    /// プロジェクトに属さないアイテムファイル(レイアウト、テーブルなど)を単独で開くための、保存されないプロジェクト
    /// </summary>
    public class ProjectNoSave : Project
    {
        /// <summary>開いているアイテムファイルのパス</summary>
        private string mItemFilePath;

        /// <summary>
        /// 新しいインスタンスを生成する。プリンタの設定はアイテムファイルを開くときに決まる。
        /// </summary>
        /// <param name="userConfiguration">ユーザー設定</param>
        /// <param name="progress">進捗表示</param>
        public ProjectNoSave(UserConfigurations userConfiguration, IProgress progress)
            : base((LayoutSettings)null, false, null, userConfiguration, progress)
        {
            // The path starts as an empty string, not null, so ItemFilePath returns a string
            // before any file has been opened.
            mItemFilePath = string.Empty;
        }

        /// <summary>開いているアイテムファイルのパス</summary>
        public string ItemFilePath
        {
            get { return mItemFilePath; }
            set { mItemFilePath = value; }
        }
    }
}
