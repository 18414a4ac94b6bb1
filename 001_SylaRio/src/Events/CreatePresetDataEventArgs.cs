/*
 * Carries the project template for which preset data is to be created. It is set once in the
 * constructor and exposed read-only.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// プリセットデータ作成要求イベント引数
    /// </summary>
    public class CreatePresetDataEventArgs : EventArgs
    {
        private DalleTro.Projects.ProjectTemplate mTemplate;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CreatePresetDataEventArgs(DalleTro.Projects.ProjectTemplate template)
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
