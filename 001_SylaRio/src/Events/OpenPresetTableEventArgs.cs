/*
 * Event data naming the preset table to open. The table is fixed at construction and exposed
 * read-only. A null table is stored and returned as is.
 */
using System;
using DalleTro.Projects;

namespace SylaRio.Events
{
    /// <summary>
    /// プリセットテーブルを開くリクエストを処理するイベントの定義クラス
    /// </summary>
    public class OpenPresetTableEventArgs : EventArgs
    {
        private ProjectPresetTable mPresetTable;

        public OpenPresetTableEventArgs(ProjectPresetTable presetTable)
        {
            mPresetTable = presetTable;
        }

        /// <summary>
        /// 開く対象のプリセットテーブル
        /// </summary>
        public ProjectPresetTable PresetTable
        {
            get { return mPresetTable; }
        }
    }
}
