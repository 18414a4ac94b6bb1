/*
 * Presents one column of a parent table as a table of its own, identified by a column number.
 * Printer and input-device info, paths, the referenced Table, saving and removal are all passed to
 * the parent, so acting on a column acts on the parent table. Only the number and the display name
 * are specific to the column. Name and No ignore assignments, and cloning, setting a file name and
 * changing the printer throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using DalleTro.Elements;
using DalleTro.PrinterInfos;

namespace DalleTro.Projects
{
    /// <summary>
    ///  テーブルが持つプロパティとメソッドを定義するクラスです。
    /// </summary>
    public class ProjectTableColumn : ProjectTable
    {
        //======================================================================
        //      Private メンバフィールド
        //======================================================================
        private ProjectTable mParent;
        /// <summary>
        /// This column number is returned as No and is the key used to look up the column's name in
        /// the input device's table info.
        /// </summary>
        private int mTableNo;

        //======================================================================
        //      public メソッド
        //======================================================================

        //----------------------------------------------------------------------
        //      ProjectTableColumn メソッド
        //----------------------------------------------------------------------
        /// <summary>
        ///  コンストラクタです。
        /// </summary>
        /// <param name="parent">親テーブル</param>
        /// <param name="tableNo">テーブル番号</param>
        public ProjectTableColumn(ProjectTable parent, int tableNo)
        {
            mParent = parent;
            mTableNo = tableNo;
        }

        //----------------------------------------------------------------------
        //      ProjectTable メソッド
        //----------------------------------------------------------------------
        /// <summary>
        ///  オブジェクトを複製します。
        /// </summary>
        /// <returns>新しいオブジェクト</returns>
        public override object Clone()
        {
            // Both clone methods throw, so a column is never copied on its own.
            throw new NotSupportedException();
        }

        public override object CloneProject()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        ///  プロジェクトで現在使われているプリンター情報を取得します
        /// </summary>
        public override PrinterInfo PrinterInfo
        {
            get
            {
                return mParent.PrinterInfo;
            }
        }

        /// <summary>
        ///  プロジェクトで現在使われている入力装置の情報を取得します
        /// </summary>
        public override InputDeviceInfo InputDeviceInfo
        {
            get
            {
                return mParent.InputDeviceInfo;
            }
        }

        /// <summary>
        ///  テーブルへの相対パスを返します
        /// </summary>
        public override string RelativePath
        {
            get
            {
                return mParent.RelativePath;
            }
        }

        /// <summary>
        ///  参照している登録辞書エレメント
        /// </summary>
        public override Table TableReference
        {
            get
            {
                return mParent.TableReference;
            }
            set
            {
                mParent.TableReference = value;
            }
        }

        /// <summary>
        ///  辞書名を取得または設定します。
        /// </summary>
        public override string Name
        {
            get
            {
                // When there is no input device, the null-conditional gives null and the name is
                // empty. Otherwise the column with this number is looked up and its name used, or
                // an empty name if no such column is found.
                var tableInfo = InputDeviceInfo?.TableInfo.GetTableColumn(mTableNo);
                var result = (tableInfo == null) ? (string.Empty) : (tableInfo.Name);

                return result;
            }
            // Assignments are accepted but ignored. The name always comes from the input device's
            // table info.
            set
            {
            }
        }

        /// <summary>
        ///  辞書番号を取得または設定します。
        /// </summary>
        public override int No
        {
            get
            {
                return mTableNo;
            }
            // Assignments are ignored, so No stays the number given to the constructor.
            set
            {
            }
        }

        /// <summary>
        ///  辞書番号が有効かどうかを取得します
        /// </summary>
        public override bool IsEnabledNo
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 取得可能な最大番号を返します
        /// </summary>
        public override int NoMax
        {
            get
            {
                // NoMax and NoMin both return No, so the allowed range is the single current
                // number, such as 3 to 3.
                return No;
            }
        }

        /// <summary>
        /// 取得可能な最小番号を返します
        /// </summary>
        public override int NoMin
        {
            get
            {
                return No;
            }
        }

        /// <summary>
        ///  辞書列
        /// </summary>
        public override IList<ProjectTable> Columns
        {
            get
            {
                // The column list of a column holds only the column itself, in a new read-only
                // list on each call.
                return new List<ProjectTable>() { this }.AsReadOnly();
            }
        }

        /// <summary>
        /// 辞書列リストのインデックス
        /// </summary>
        public override int ColumnIndex
        {
            get
            {
                // Gives this column's position in the parent's column list, or -1 when the list
                // does not contain it.
                var index = mParent.Columns.IndexOf(this);
                return index;
            }
        }

        /// <summary>
        ///  辞書ファイルへの相対パスを取得または設定します。
        /// </summary>
        public override string RelativeDirectoryPath
        {
            get
            {
                return mParent.RelativeDirectoryPath;
            }
            set
            {
                // Setting the path changes the parent's path, and with it the path seen through
                // every column that shares this parent.
                mParent.RelativeDirectoryPath = value;
            }
        }

        public override bool IsSaved
        {
            get
            {
                return mParent.IsSaved;
            }
        }

        /// <summary>
        /// 表現する辞書文字列を返却します。
        /// </summary>
        /// <returns>辞書文字列</returns>
        public override string ToString()
        {
            // Column 3 of a parent named "Table" whose column name is "Price" shows as "[3] Table
            // (Price)". With an empty name it shows as "[3] Table".
            var str = $"[{No}] {mParent.Name}";

            var name = Name;
            if (!string.IsNullOrEmpty(name))
            {
                str += " (" + name + ")";
            }

            return str;
        }

        /// <summary>
        /// テーブルを取得します
        /// </summary>
        /// <returns>テーブルのインスタンス</returns>
        public override Table GetTable()
        {
            return mParent.GetTable();
        }

        /// <summary>
        /// 辞書ファイルを保存します
        /// </summary>
        public override void Save()
        {
            // Saving a column saves the whole parent table.
            mParent.Save();
        }

        /// <summary>
        /// 別名で辞書ファイルを保存します
        /// </summary>
        /// <param name="relativePath">プロジェクトフォルダからの相対パス</param>
        public override void SaveAs(string relativePath)
        {
            mParent.SaveAs(relativePath);
        }

        public override void Remove()
        {
            // This calls the parent's Remove, so the effect is whatever removing the parent table
            // does, not a removal of this column alone.
            mParent.Remove();
        }

        public override void SetFileName(string name)
        {
            // A column has no file name of its own, so setting one is refused.
            throw new NotSupportedException();
        }

        public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
        {
            // Changing the printer is refused for a column with the ChangePrinterNotSupportedTable
            // message.
            throw new NotSupportedException(Language.ErrorMessage.ChangePrinterNotSupportedTable);
        }
    }
}
