/*
 * Holds a default layout number, a list of selected layout numbers and an all-layouts flag, and
 * turns them into a "default|list" string. The constructors and setters guard the inputs: negative
 * defaults throw and null lists become empty. GetLayoutFormat, which ToString also calls, maps a
 * default of 0 to "-". It writes "*" when all layouts are selected, and otherwise writes the list
 * sorted numerically and joined with commas. The stored list is sorted in place both when it is
 * read and when it is formatted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalleTro.Elements;


namespace SylaRio
{
    /// <summary>
    /// 差込二色プリセットテーブルデータ登録画面レイアウト文字列フォーマッタ
    /// </summary>
    public class PresetTableDataEntryLayoutFormatter
    {
        /// <summary>
        /// デフォルト使用レイアウトと使用レイアウトのリストをマージして、レイアウト名帳票を作成する際のフォーマット
        /// </summary>
        private const String LAYOUT_FORMAT = "{0}|{1}";
        /// <summary>
        /// 使用レイアウトのリストがすべてのレイアウトであることを表す文字列
        /// </summary>
        private const String SELECTED_LAYOUTS_ALL = "*";
        /// <summary>
        /// デフォルト使用レイアウトが未指定であることを表す文字列
        /// </summary>
        private const String DEFAULT_LAYOUT_NOTSELECTED = "-";

        /// <summary>
        /// デフォルト使用レイアウト
        /// </summary>
        private int mDefaultLayout;
        /// <summary>
        /// 使用レイアウト
        /// </summary>
        private List<int> mSelectedLayouts;
        /// <summary>
        /// 使用レイアウトリストがすべてのレイアウトを含んでいるかどうかの値を保持する
        /// </summary>
        private Boolean mIsAllSelected;

        /// <summary>
        /// デフォルト使用レイアウトを取得または設定します。
        /// </summary>
        public int DefaultLayout
        {
            get { return mDefaultLayout; }
            set 
            {
                // 0以上の値をセット
                if (value < 0)
                {
                    // Rejects only negatives; 0 is accepted and means "no default", which
                    // GetLayoutFormat writes as "-".
                    throw new ArgumentOutOfRangeException();
                }
                mDefaultLayout = value; 
            }
        }

        /// <summary>
        /// 使用レイアウトを取得または設定します。参照時はリストにソートを実行します。
        /// </summary>
        public List<int> SelectedLayouts
        {
            // Reading the property sorts the stored list in place. Because the setter keeps the
            // caller's list reference, that caller's list is reordered too.
            get 
            { 
                // 参照時はリストにソートを行う
                SortSelectedLayouts();
                return mSelectedLayouts; 
            }
            set 
            {
                // 参照がNULLの場合は空のインスタンスを生成し、メンバに格納
                if (value == null)
                {
                    // Null is replaced by an empty list, so later Sort and Select calls never see
                    // null.
                    value = new List<int>();
                }
                mSelectedLayouts = value;
            }
        }

        /// <summary>
        /// 使用レイアウトリストがすべてのレイアウトを含んでいるかどうかの値を取得または設定します。
        /// </summary>
        public Boolean IsAllSelected
        {
            get { return mIsAllSelected; }
            set { mIsAllSelected = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// 各メンバ値を初期化し、インスタンスを生成します。
        /// </summary>
        public PresetTableDataEntryLayoutFormatter()
        {
            mDefaultLayout = 0;
            mSelectedLayouts = new List<int>();
            mIsAllSelected = false;
        }

        /// <summary>
        /// コンストラクタ
        /// 指定値でメンバ値オブジェクトを展開して、インスタンスを生成します。
        /// </summary>
        /// <param name="defaultLayout">デフォルトレイアウト</param>
        /// <param name="selectedLayouts">使用レイアウトリスト</param>
        /// <param name="isAllSelected">全使用フラグ</param>
        public PresetTableDataEntryLayoutFormatter(int defaultLayout, List<int> selectedLayouts, Boolean isAllSelected)
        {
            // 負の値の場合は例外をスローする
            if (defaultLayout < 0)
            {
                // The check runs before any field is assigned, so a failed construction leaves no
                // partly set object.
                throw new ArgumentOutOfRangeException();
            }
            // 使用レイアウトリストがNullの場合は空のリストを生成して保持する
            if (selectedLayouts == null)
            {
                // As in the setter, null becomes an empty list; otherwise the caller's list object
                // itself is stored, not a copy.
                selectedLayouts = new List<int>();
            }

            mDefaultLayout = defaultLayout;
            mSelectedLayouts = selectedLayouts;
            mIsAllSelected = isAllSelected;
        }


        /// <summary>
        /// 使用レイアウトをソートする
        /// </summary>
        private void SortSelectedLayouts()
        {
            // List<int>.Sort orders numerically, so 10 comes after 9 instead of between 1 and 2 as
            // a string sort would place it.
            mSelectedLayouts.Sort();
        }

        #region メソッド

        /// <summary>
        /// デフォルトレイアウトと使用レイアウトリストを文字列に対し、「|」で結合する
        /// </summary>
        /// <returns>デフォルトレイアウトと使用レイアウトリストを、「|」で結合した文字列</returns>
        public string GetLayoutFormat()
        {
            // デフォルトレイアウト格納用
            String layout = String.Empty;
            // 結果文字列格納用
            String result = String.Empty;

            // 指定されたデフォルトレイアウトが0の場合は、"-"をレイアウトにセットする
            if (mDefaultLayout == 0)
            {
                // Example: a default of 0 with the flag set yields "-|*".
                layout = DEFAULT_LAYOUT_NOTSELECTED;
            }
            // 指定されたデフォルトレイアウトが0以外の場合は、intをStringにキャストして、レイアウトにセットする
            else
            {
                layout = mDefaultLayout.ToString();
            }

            // 「使用レイアウトリストにすべてのレイアウトが含まれているかどうか」によって、分岐
            // 含む場合は、「*」でレイアウトと「|」を結合する
            if (mIsAllSelected)
            {
                // When the flag is true, the contents of the list are ignored entirely.
                result = String.Format(LAYOUT_FORMAT, layout, SELECTED_LAYOUTS_ALL);
            }
            // すべてのレイアウトが含まれていない場合は、","と使用レイアウトを結合したものをレイアウトと結合し、結果文字列が完成させる
            else
            {
                // 文字列比較ではなく、整数比較でソートする
                SortSelectedLayouts();
                // 使用レイアウトのIntをStringにして、Linqで新規リストに格納し、配列に変換する
                String[] layoutsArray = mSelectedLayouts.Select(l => l.ToString()).ToArray();
                // 上記配列を、「,」で結合して、文字列にする
                string layoutString = String.Join(",", layoutsArray);
                // 上記文字列、デフォルトレイアウト文字列、「|」セパレータを結合し、結果文字列を生成する
                result = String.Format(LAYOUT_FORMAT, layout, layoutString);
            }
            
            return result;
        }
        #endregion

        #region オーバーライド
        /// <summary>
        /// Returns the same string as GetLayoutFormat, so formatting an instance also sorts its
        /// list.
        /// </summary>
        public override string ToString()
        {
            return GetLayoutFormat();
        }
        #endregion
    }

}
