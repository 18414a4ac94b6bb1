using DalleTro.PrinterInfos;
using DalleTro.Files;

namespace DalleTro.Projects
{
    /// <summary>
    /// テンプレートのコンバートを行うクラス
    /// </summary>
    public class ProjectTemplateConverter : ProjectLayoutConverter
    {

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProjectTemplateConverter()
        {
        }

        #endregion
    }
}
