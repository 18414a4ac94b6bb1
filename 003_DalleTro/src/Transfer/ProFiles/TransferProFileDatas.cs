/*
 * Holds an ordered list of transfer procedure entries for XML serialization, together with a file
 * version number. The list is kept in the public DataFiles array, whose three element names map to
 * three concrete entry types. Every editing method guards against a null array, builds a new List
 * from the current array, and assigns a new array back. An array a caller fetched earlier is
 * therefore never changed by these methods. Entries are matched with ==, and the typed accessors
 * return only the entries of one concrete type, in list order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DalleTro.Transfer.ProFiles.BaseData;
using DalleTro.Transfer.ProFiles.DeviceAndDriveData;
using DalleTro.Transfer.ProFiles.FtpData;
using DalleTro.Transfer.ProFiles.SasData;

namespace DalleTro.Transfer.ProFiles
{
    /// <summary>
    /// 転送プロシージャファイル
    /// </summary>
    [Serializable]
    [XmlType("e-LabeTansferProFiles", IncludeInSchema = true)]
    public class TransferProFileDatas : MarshalByRefObject
    {
        /// <summary>
        /// 現行バージョン定義(通常は0固定)
        /// </summary>
        [XmlIgnore]
        public const int CurrentFileVersion = 0;
        /// <summary>
        /// ファイルバージョン(通常は0固定)
        /// </summary>
        [XmlElement("FileVersion")]
        public int FileVersion;
        /// <summary>
        /// 転送プロシージャデータ
        /// </summary>
        [XmlArrayItem(typeof(SasDataFile), ElementName = "SasDataFile")]
        [XmlArrayItem(typeof(FtpDataFile), ElementName = "FtpDataFile")]
        [XmlArrayItem(typeof(DeviceAndDriveDataFile), ElementName = "DeviceAndDriveDataFile")]
        public ProFileBaseDataFile[] DataFiles;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TransferProFileDatas()
        {
            // Starts empty; the other members still recheck for null because DataFiles is a public
            // field that any caller can set.
            this.DataFiles = new ProFileBaseDataFile[0];
        }

        /// <summary>
        /// 転送プロシージャデータファイルリスト
        /// </summary>
        [XmlIgnore]
        public List<ProFileBaseDataFile> Data
        {
            get
            {
                // Reading Data can itself replace a null array with an empty one.
                if (this.DataFiles == null)
                {
                    this.DataFiles = new ProFileBaseDataFile[0];
                }
                // A fresh list is built on each call, so adding to or removing from the returned
                // list does not change DataFiles; Add, Change, Delete and Move are the ways to
                // edit it.
                List<ProFileBaseDataFile> List = new List<ProFileBaseDataFile>();
                for (int I = 0; I < this.DataFiles.Length; I++)
                {
                    List.Add(this.DataFiles.GetValue(I) as ProFileBaseDataFile);
                }
                return (List);
            }
        }

        /// <summary>
        /// 指定したオブジェクトを追加
        /// </summary>
        /// <param name="proFileBaseDataFile">追加するオブジェクト</param>
        public void Add(ProFileBaseDataFile proFileBaseDataFile)
        {
            if (this.DataFiles == null)
            {
                this.DataFiles = new ProFileBaseDataFile[0];
            }
            List<ProFileBaseDataFile> List = new List<ProFileBaseDataFile>();
            for (int I = 0; I < this.DataFiles.Length; I++)
            {
                List.Add(this.DataFiles.GetValue(I) as ProFileBaseDataFile);
            }
            // The new entry always goes last; duplicates and null are accepted as given.
            List.Add(proFileBaseDataFile);
            // The array is replaced, not resized, so an array that was fetched earlier keeps its
            // old contents.
            this.DataFiles = List.ToArray();
            return;
        }

        /// <summary>
        /// 指定したオブジェクトを変更
        /// </summary>
        /// <param name="newProFileBaseDataFile">変更後のオブジェクト</param>
        /// <param name="oldSProFileBaseDataFile">変更前のオブジェクト</param>
        public void Change(ProFileBaseDataFile newProFileBaseDataFile, ProFileBaseDataFile oldSProFileBaseDataFile)
        {
            if (this.DataFiles == null)
            {
                this.DataFiles = new ProFileBaseDataFile[0];
            }
            List<ProFileBaseDataFile> List = new List<ProFileBaseDataFile>();
            for (int I = 0; I < this.DataFiles.Length; I++)
            {
                ProFileBaseDataFile ProFileBaseDataFile = this.DataFiles.GetValue(I) as ProFileBaseDataFile;
                // Every matching entry is replaced, not just the first; if none match, the
                // contents are unchanged but the array is still new.
                if (ProFileBaseDataFile == oldSProFileBaseDataFile)
                {
                    ProFileBaseDataFile = newProFileBaseDataFile;
                }
                List.Add(ProFileBaseDataFile);
            }
            this.DataFiles = List.ToArray();
            return;
        }

        /// <summary>
        /// 指定したオブジェクトを削除
        /// </summary>
        /// <param name="oldProFileBaseDataFile">削除するオブジェクト</param>
        public void Delete(ProFileBaseDataFile oldProFileBaseDataFile)
        {
            if (this.DataFiles == null)
            {
                this.DataFiles = new ProFileBaseDataFile[0];
            }
            List<ProFileBaseDataFile> List = new List<ProFileBaseDataFile>();
            for (int I = 0; I < this.DataFiles.Length; I++)
            {
                ProFileBaseDataFile ProFileBaseDataFile = this.DataFiles.GetValue(I) as ProFileBaseDataFile;
                // All occurrences are removed; an object not in the list leaves the contents
                // unchanged.
                if (ProFileBaseDataFile != oldProFileBaseDataFile)
                {
                    List.Add(ProFileBaseDataFile);
                }
            }
            this.DataFiles = List.ToArray();
            return;
        }

        /// <summary>
        /// 指定したオブジェクトを上下に移動
        /// </summary>
        /// <param name="oldProFileBaseDataFile">移動するオブジェクト</param>
        /// <param name="type">移動方向</param>
        public void Move(ProFileBaseDataFile oldProFileBaseDataFile, MoveType type)
        {
            if (this.DataFiles == null)
            {
                this.DataFiles = new ProFileBaseDataFile[0];
            }
            List<ProFileBaseDataFile> List = new List<ProFileBaseDataFile>();
            // 移動対象
            ProFileBaseDataFile Work = null;
            // UP walks the array backwards and holds the target until the next earlier entry has
            // been added, then adds the target after it. Reversing the list at the end puts the
            // target one place earlier.
            if (type == MoveType.UP)
            {
                for (int I = this.DataFiles.Length - 1; I >= 0; I--)
                {
                    ProFileBaseDataFile Data = this.DataFiles.GetValue(I) as ProFileBaseDataFile;
                    if (Data != oldProFileBaseDataFile)
                    {
                        List.Add(Data);
                    }
                    else
                    {
                        // continue skips the re-insert check below, so the held target goes in
                        // only after the following non-target entry.
                        Work = Data;
                        continue;
                    }
                    // 対象が定義されていた場合には、指定した場所に対象を転記
                    if (Work != null)
                    {
                        List.Add(Work);
                        Work = null;
                    }
                }
                // 先頭の対象は移動できないので、そのまま残す
                if (Work != null)
                {
                    List.Add(Work);
                }
                // Example: for [A,B,C] with C moved up, the backward pass gives [B,C,A], and
                // reversing it gives [A,C,B]. For A moved up, the pass gives [C,B,A], and
                // reversing it returns the unchanged [A,B,C].
                List.Reverse();
            }
            else
            {
                // DOWN uses the same hold-and-insert pass going forwards, with no reversal. For
                // [A,B,C] with A moved down, A is held, B is added, then A, then C, giving
                // [B,A,C].
                for (int I = 0; I < this.DataFiles.Length; I++)
                {
                    ProFileBaseDataFile Data = this.DataFiles.GetValue(I) as ProFileBaseDataFile;
                    if (Data != oldProFileBaseDataFile)
                    {
                        List.Add(Data);
                    }
                    else
                    {
                        Work = Data;
                        continue;
                    }
                    // 対象が定義されていた場合には、指定した場所に対象を転記
                    if (Work != null)
                    {
                        List.Add(Work);
                        Work = null;
                    }
                }
                // 末尾の対象は移動できないので、そのまま残す
                if (Work != null)
                {
                    List.Add(Work);
                }
            }
            // The reordered list replaces the array; when the target is not found, the order stays
            // the same.
            this.DataFiles = List.ToArray();
            return;
        }

        #region // SOAP対策
        /// <summary>
        /// 転送プロシージャデータファイルリスト対策用
        /// </summary>
        /// <param name="ProFileBaseData">転送プロシージャデータファイルリスト</param>
        public void ProFileBaseData(ProFileBaseDataFile[] ProFileBaseData)
        {
            // The given array itself is stored, not a copy, so later changes the caller makes to
            // its elements show up here; null becomes an empty array.
            this.DataFiles = ProFileBaseData;
            if (this.DataFiles == null)
            {
                this.DataFiles = new ProFileBaseDataFile[0];
            }
            return;
        }
        /// <summary>
        /// SasDataFileだけのデータを生成
        /// </summary>
        /// <returns>SasDataFileだけのデータ生成結果</returns>
        public SasDataFile[] SasDataFile()
        {
            if (this.DataFiles == null)
            {
                this.DataFiles = new ProFileBaseDataFile[0];
            }
            // The as-cast keeps only SasDataFile entries in list order; entries of other types and
            // null are skipped, and a new array is returned.
            List<SasDataFile> List = new List<SasDataFile>();
            for (int I = 0; I < this.DataFiles.Length; I++)
            {
                SasDataFile SasDataFile = this.DataFiles.GetValue(I) as SasDataFile;
                if (SasDataFile != null)
                {
                    List.Add(SasDataFile);
                }
            }
            return (List.ToArray());
        }
        /// <summary>
        /// FtpDataFileだけのデータを生成
        /// </summary>
        /// <returns>FtpDataFileだけのデータ生成結果</returns>
        public FtpDataFile[] FtpDataFile()
        {
            if (this.DataFiles == null)
            {
                this.DataFiles = new ProFileBaseDataFile[0];
            }
            // Same filtering as SasDataFile, keeping only FtpDataFile entries in list order.
            List<FtpDataFile> List = new List<FtpDataFile>();
            for (int I = 0; I < this.DataFiles.Length; I++)
            {
                FtpDataFile BodyDataFile = this.DataFiles.GetValue(I) as FtpDataFile;
                if (BodyDataFile != null)
                {
                    List.Add(BodyDataFile);
                }
            }
            return (List.ToArray());
        }
        /// <summary>
        /// DeviceAndDriveDataFileだけのデータを生成
        /// </summary>
        /// <returns>DeviceAndDriveDataFileだけのデータ生成結果</returns>
        public DeviceAndDriveDataFile[] DeviceAndDriveDataFile()
        {
            if (this.DataFiles == null)
            {
                this.DataFiles = new ProFileBaseDataFile[0];
            }
            // Same filtering again, keeping only DeviceAndDriveDataFile entries in list order.
            List<DeviceAndDriveDataFile> List = new List<DeviceAndDriveDataFile>();
            for (int I = 0; I < this.DataFiles.Length; I++)
            {
                DeviceAndDriveDataFile BodyDataFile = this.DataFiles.GetValue(I) as DeviceAndDriveDataFile;
                if (BodyDataFile != null)
                {
                    List.Add(BodyDataFile);
                }
            }
            return (List.ToArray());
        }
        #endregion

        #region // 移動方向
        /// <summary>
        /// 移動方向
        /// </summary>
        public enum MoveType
        {
            /// <summary>
            /// 上へ
            /// </summary>
            UP,
            /// <summary>
            /// 下へ
            /// </summary>
            DOWN
        };
        #endregion
    }
}
