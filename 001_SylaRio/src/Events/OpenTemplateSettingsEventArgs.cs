/*
 * Carries the project template whose settings screen is to be opened. It is stored in the
 * constructor and read back through Template.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// テンプレート設定表示要求イベント引数
    /// </summary>
    public class OpenTemplateSettingsEventArgs : EventArgs
    {
        private DalleTro.Projects.ProjectTemplate mTemplate;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OpenTemplateSettingsEventArgs(DalleTro.Projects.ProjectTemplate template)
        {
            mTemplate = template;
        }

        /// <summary>
        /// 対象テンプレート
        /// </summary>
        public DalleTro.Projects.ProjectTemplate Template
        {
            get { return mTemplate; }
        }
    }
}
