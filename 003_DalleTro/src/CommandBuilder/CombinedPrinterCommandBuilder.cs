/*
 * Turns several project layouts into PrinterCommandBuilder objects for one combined test print.
 * The public BuildTestPrintCommand decides how many pages to build. For each page, the private
 * overload packs the layouts, in list order, into groups whose summed height (sheet height plus
 * vertical label margin) fits the printer's printable height. Each layout in a group is cloned,
 * given the group's total height, shifted down past the layouts before it, and handed to its own
 * PrinterCommandBuilder. That builder is appended to the shared mCommandBuilders list, which
 * callers read through CommandBuilders; printer limits come from the first layout's PrinterInfo.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.CommandBuilder
{
    public class CombinedPrinterCommandBuilder
    {
        #region メンバ変数

        /// <summary>
        /// Copied in the constructor, so later changes to the caller's list do not affect grouping;
        /// its order decides the group packing and which layout counts as last.
        /// </summary>
        private List<ProjectLayout> mProjectLayouts;
        private EmbeddedFontCollection mEmbeddedFonts;
        /// <summary>
        /// Holds one builder per layout per page and is cleared only at the start of the public
        /// BuildTestPrintCommand, so every page built in one call is kept.
        /// </summary>
        private List<PrinterCommandBuilder> mCommandBuilders;

        #endregion

        #region コンストラクタ

        public CombinedPrinterCommandBuilder(IList<ProjectLayout> projectLayouts,
            EmbeddedFontCollection embeddedFonts)
        {
            this.mProjectLayouts = new List<ProjectLayout>(projectLayouts);
            this.mEmbeddedFonts = embeddedFonts;
            this.mCommandBuilders = new List<PrinterCommandBuilder>();
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 合併試し印字電文を取得する
        /// </summary>
        /// <returns></returns>
        public bool BuildTestPrintCommand()
        {
            mCommandBuilders.Clear();

            bool result;

            int itemCount = 0;
            decimal layoutHeightAmount = 0;
            for (int i = 0; i < mProjectLayouts.Count; i++)
            {
                var project = mProjectLayouts[i];
                var layout = project.LayoutObjectForPreview;

                itemCount += layout.SequenceItems.Count;

                layoutHeightAmount += layout.Settings.SheetHeight + layout.Settings.LabelMarginV;
            }

            // A single pass with page 0 and page count 0 runs only when no layout has sequence
            // items and all layouts together fit the maximum height. An empty layout list also
            // takes this branch, because MaxHeightMm is decimal.MaxValue without a PrinterInfo; it
            // then yields no builders and true.
            if (itemCount <= 0 && layoutHeightAmount <= MaxHeightMm)
            {
                result = BuildTestPrintCommand(0, 0);
            }
            else
            {
                var finalLayout = mProjectLayouts[mProjectLayouts.Count - 1].LayoutObjectForPreview;
                // The page count is the print quantity of the last layout. int.Parse throws if
                // that text is not an integer, and a quantity of 0 or less builds nothing and
                // returns true.
                int quantity = int.Parse(finalLayout.ItemPrintQuantity.Text, CultureInfo.InvariantCulture);
                result = true;
                // Pages are numbered from 1 and building stops after the first page that reports
                // false; for example, quantity 3 calls the overload with (1,3), (2,3) and (3,3).
                for (int i = 0; i < quantity && result != false; i++)
                {
                    result = BuildTestPrintCommand(i + 1, quantity);
                }
            }

            return result;
        }

        #region Private

        /// <summary>
        /// Builds the builders for one page. It returns false if any builder failed, but still runs
        /// all of them.
        /// </summary>
        private bool BuildTestPrintCommand(int page, int pageCount)
        {
            bool result;

            #region レイアウトリストを用紙の高さで分ける

            // 1枚の試し印字にできるレイアウトリスト
            var layoutGroupList = new List<List<ProjectLayout>>();

            // 1枚の試し印字にできるレイアウトのグループ
            var layoutGroup = new List<ProjectLayout>();

            // 1枚の試し印字にできるレイアウトのグループの高さ
            decimal layoutGroupHeight = 0;

            foreach (var project in mProjectLayouts)
            {
                var layout = project.LayoutObjectForPreview;
                var setting = layout.Settings;
                decimal layoutHeight = setting.SheetHeight + setting.LabelMarginV;

                bool addableLayoutGroup;
                // The first layout of a group is always accepted, so a layout taller than
                // MaxHeightMm still gets a group of its own rather than being dropped.
                if (layoutGroup.Count <= 0)
                {
                    addableLayoutGroup = true;
                }
                else
                {
                    // Greedy packing in list order. With MaxHeightMm 100 and heights 40, 50 and
                    // 30: 40+50=90 fits, but 90+30=120 does not, giving the groups [40,50] and
                    // [30].
                    addableLayoutGroup = (layoutGroupHeight + layoutHeight <= MaxHeightMm);
                }

                if (!addableLayoutGroup)
                {
                    layoutGroupList.Add(layoutGroup);
                    layoutGroup = new List<ProjectLayout>();
                    layoutGroupHeight = 0;
                }

                layoutGroup.Add(project);
                layoutGroupHeight += layoutHeight;
            }

            if (layoutGroup.Count > 0)
            {
                layoutGroupList.Add(layoutGroup);
            }

            #endregion

            #region コマンドビルダーへの登録を終える

            // Here result only records whether the printer supports feed-by-size journal output;
            // the value the method returns is resultAll.
            result = IsAvailableJournalFeedBySize;

            bool resultAll = true;
            int listCount = layoutGroupList.Count;
            for (int groupListIndex = 0; groupListIndex < listCount; groupListIndex++)
            {
                var group = layoutGroupList[groupListIndex];

                int cPageCount;
                // Only the last group on the page receives the real page count; earlier groups get
                // 0.
                if (groupListIndex < listCount - 1)
                {
                    cPageCount = 0;
                }
                else
                {
                    cPageCount = pageCount;
                }

                decimal groupHeight = 0;
                foreach (var layout in group)
                {
                    decimal layoutHeight;
                    {
                        var pl = layout.LayoutObjectForPreview;
                        var setting = pl.Settings;
                        layoutHeight = setting.SheetHeight + setting.LabelMarginV;
                    }

                    groupHeight += layoutHeight;
                }

                decimal sheetHeight = 0;

                int cGroupCount = group.Count;
                for (int cGroupIndex = 0; cGroupIndex < cGroupCount; cGroupIndex++)
                {
                    var item = group[cGroupIndex];
                    // The layout is cloned so that the height, sheet type, cutter and position
                    // changes below leave the caller's layouts untouched.
                    var itemClone = (ProjectLayout) item.Clone();

                    var liLayout = itemClone.LayoutObjectForPreview;
                    var liSetting = liLayout.Settings;
                    // The layout's own height is read before SheetHeight is overwritten with the
                    // group total, because it is needed to advance sheetHeight at the end of this
                    // iteration.
                    decimal itemHeight = liSetting.SheetHeight + liSetting.LabelMarginV;
                    liSetting.SheetHeight = groupHeight;
                    if (liSetting.SheetType == SheetTypes.JournalVariableSize)
                    {
                        if (result == true)
                        {
                            liSetting.SheetType = SheetTypes.JournalFeedBySize;
                            liSetting.CutterAction = CutterActions.EachCut;
                            // The ejection cut is set only on the last layout of the last group on
                            // the last page. In the single-pass case page and pageCount are both
                            // 0, so 0 >= 0 holds.
                            liSetting.EjectionCut = ((cGroupIndex == cGroupCount - 1)
                                                     && (groupListIndex == listCount - 1)
                                                     && (page >= pageCount));
                        }
                    }

                    if (PrinterInfo != null)
                    {
                        // sheetHeight is the summed height of the earlier layouts in this group.
                        // For heights 40 and 50, the first layout's user items move by 0 and the
                        // second's by the dot value of 40 mm.
                        int itemFeedSpan = PrinterInfo.BasicInfo.MmToDot((float)sheetHeight);
                        foreach (var layoutItem in liLayout.UserItems)
                        {
                            layoutItem.YDot += itemFeedSpan;
                        }
                    }

                    {
                        PrinterCommandBuilder pcBuilder = new PrinterCommandBuilder(itemClone, this.mEmbeddedFonts);
                        mCommandBuilders.Add(pcBuilder);

                        bool beginGroup = (cGroupIndex == 0);
                        bool endGroup = (cGroupIndex == cGroupCount - 1);

                        bool resultCurrent = pcBuilder.BuildTestPrintCommand(page, cPageCount, beginGroup, endGroup);

                        // Once resultAll is false it stays false, but the loops keep building the
                        // remaining layouts.
                        resultAll = (!resultAll ? false : resultCurrent);
                    }

                    sheetHeight += itemHeight;
                }
            }

            return resultAll;

            #endregion
        }

        #endregion

        #endregion

        #region プロパティ

        /// <summary>
        /// 出力対象のコマンドビルダーリスト
        /// </summary>
        public IList<PrinterCommandBuilder> CommandBuilders
        {
            get { return this.mCommandBuilders.AsReadOnly(); }
        }

        /// <summary>
        /// プリンタ制御情報取得
        /// </summary>
        private DalleTro.PrinterInfos.PrinterInfo PrinterInfo
        {
            get
            {
                ProjectLayout project;
                if (mProjectLayouts.Count > 0)
                {
                    project = mProjectLayouts[0];
                }
                else
                {
                    project = null;
                }

                return (project == null ? null : project.PrinterInfo);
            }
        }

        /// <summary>
        /// 最大高さ mm単位
        /// </summary>
        private decimal MaxHeightMm
        {
            get
            {
                var printer = this.PrinterInfo;
                // Without printer information there is no height limit, so all layouts fall into
                // one group.
                return (printer == null ? decimal.MaxValue : printer.AreaInfo.Height);
            }
        }

        /// <summary>
        /// 紙送り電文でカットコマンドの指示があるかどうか
        /// </summary>
        private bool IsAvailableJournalFeedBySize
        {
            get
            {
                DalleTro.PrinterInfos.PrinterInfo printer = this.PrinterInfo;
                return printer == null ? false : printer.SheetInfo.IsAvailableJournalFeedBySize;
            }
        }

        #endregion
    }
}
