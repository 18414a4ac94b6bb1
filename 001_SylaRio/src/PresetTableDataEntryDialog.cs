using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Projects;

namespace SylaRio
{
    /// <summary>
    /// 出力データ一括登録ダイアログクラス
    /// </summary>
    public partial class PresetTableDataEntryDialog : Form, ISearchReplace
    {
        #region フィールド
        /// <summary>
        /// プロジェクト出力データテーブル
        /// </summary>
        ProjectPresetTable mProjectPresetTable;

        /// <summary>
        /// プリセットテーブル
        /// </summary>
        PresetTable mPresetTable;

        /// <summary>
        /// プリセットテーブルデータセット
        /// </summary>
        DataSet mDataSetPresetTableData;

        /// <summary>
        /// プリセットテーブルデータ変更フラグ
        /// </summary>
        bool mPresetTableDataChanged;

        /// <summary>
        /// テキストインポートファイルパス
        /// </summary>
        string mImportFilePass = null;

        /// <summary>
        /// プログレスインターフェース
        /// </summary>
        IProgress mProgress = null;

        /// <summary>
        /// 編集前入力モード
        /// </summary>
        ImeMode mImeMode;

        /// <summary>
        /// 選択中のレイアウト
        /// </summary>
        ProjectPresetLayout mSelectedLayout;

        /// <summary>
        /// 選択中の収容先マスタテーブルのレコード
        /// </summary>
        StringTableRecord mSelectedStringTableRecord;

        /// <summary>
        /// バインディングナビゲータに関連付けるデータビュー
        /// </summary>
        DataView mCurrentView;

        /// <summary>
        /// 最後にバインディングナビゲータに登録された件数
        /// </summary>
        int mPreviousRecordCount;

        /// <summary>
        /// 検索ダイアログが開かれたときに、あらかじめ表示する氏名
        /// </summary>
        string mInitialSearchName;

        /// <summary>
        /// レイアウト名称（カナ）
        /// </summary>
        string mLayoutNameKana;

        /// <summary>
        /// 検索バーコードの後方一致検索用フラグ
        /// </summary>
        bool mSearchNameChanging;

        /// <summary>
        /// 直前に検索したバーコード
        /// </summary>
        string mLastSearchBarcode = null;

        /// <summary>
        /// 表示データソート順序
        /// </summary>
        SortOrder mGridSortOrder;

        /// <summary>
        /// 表示データソート列
        /// </summary>
        int mGridSortColumnIndex;

        /// <summary>
        /// 行の高さを内容に合わせて自動でサイズ変更しているかどうか
        /// </summary>
        bool mAutoResizingRowHeight = false;

        /// <summary>
        /// ユーザー指定の行の高さを保存するテーブル
        /// </summary>
        Dictionary<DataRow, Int32> mUserRowHeights = null;

        /// <summary>
        /// プリセットレイアウト文字列
        /// </summary>
        Dictionary<int, string> mPresetLayoutStrings;

        /// <summary>
        /// 収容先文字列
        /// </summary>
        Dictionary<int, StringTableRecord> mStoreTableStrings;

        /// <summary>
        /// コンテナタイプマスタ文字列
        /// </summary>
        Dictionary<int, string> mContainerMasterStrings;

        /// <summary>
        /// プロジェクト出力データレイアウトとレイアウトデータとの参照
        /// </summary>
        Dictionary<ProjectPresetLayout, Layout> mLayoutReferences;

        /// <summary>
        /// 最大件数
        /// </summary>
        int mRecordCountMax;

        /// <summary>
        /// 編集データ字数制限ツールチップの参照
        /// </summary>
        IList<AlternativeToolTipOnToolStrip> mAlternativeToolTips;

        /// <summary>
        /// 検索ウィンドウ
        /// </summary>
        SearchWindow mSearchWindow;

        /// <summary>
        /// プロジェクトデータの参照
        /// </summary>
        Project mProject; 
        #endregion

        /// <summary>
        /// Has no initializer, so it reads false until some code assigns it, including on every new
        /// dialog instance.
        /// </summary>
        bool mIsInitializeImportError;

    }
}
