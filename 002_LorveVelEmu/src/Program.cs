/*
 * Starts the emulator: copies the application settings into the shared library configuration,
 * loads the printer device list and printer fonts from folders beside the executable, then opens
 * the input dialog for the layout file, layout number and printer named on the command line. Any
 * exception from these steps is shown in an error message box, and the program then ends.
 */
using System.IO;

namespace LorveVelEmu
{
    using System;
    using System.Windows.Forms;

    internal static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Must run before the device list is loaded, because the device list load reads
                // the edition that this call sets.
                InitializeLibraryConfiguration(Properties.Settings.Default);


                //次に、プリンタデバイスリスト読み込み

                string printerFilesPath = Path.Combine(Application.StartupPath, "PrinterFiles");
                string deviceConfigPath = Path.Combine(printerFilesPath, "PrinterList.xml");
                // Reads PrinterFiles\PrinterList.xml under the startup folder, not under the
                // current folder.
                DalleTro.PrinterInfos.DeviceInfo.Load(deviceConfigPath, DalleTro.LibraryConfiguration.Default.Edition, false);

                string realFontsPath = Path.Combine(Application.StartupPath, "Fonts");
                DalleTro.PrinterInfos.PrinterFontCollection.Load(realFontsPath);


                // Arguments are positional: layout file, layout number, then output printer name; each
                // missing one becomes empty or zero.
                string curFileName;
                if (args.Length >= 1)
                    curFileName = Path.GetFullPath(args[0]);   // a bare or relative name from the current folder
                else
                    curFileName = string.Empty;

                // Example: arguments "file 3" give layoutNo 3 and an empty printer name; "file x"
                // gives layoutNo 0.
                int layoutNo;
                if (args.Length >= 2)
                {
                    try
                    {
                        // A layout number that is not a valid integer falls back to 0 instead of
                        // stopping startup.
                        layoutNo = int.Parse(args[1]);
                    }
                    catch
                    {
                        layoutNo = 0;
                    }
                }
                else
                    layoutNo = 0;

                string outputPrinterName;
                if (args.Length >= 3)
                    outputPrinterName = args[2];
                else
                    outputPrinterName = string.Empty;


                // The dialog is modal, so Main, and with it the program, ends when the dialog
                // closes; the using block disposes the dialog afterwards.
                using (InputValueDialog dialog = new InputValueDialog(curFileName, layoutNo))
                {
                    //開視用のプリンタ名を設定する
                    dialog.LastOutputPrinterName = outputPrinterName;
                    dialog.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                // Shows only the exception message, with the application title, and Main then
                // returns.
                MessageBox.Show(ex.Message, LorveVelEmu.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies the tool type, edition, title and help file name from the settings into the
        /// shared LibraryConfiguration.Default object, and sets the remaining options to fixed
        /// values.
        /// </summary>
        public static void InitializeLibraryConfiguration(Properties.Settings settings)
        {
            DalleTro.LibraryConfiguration cfg = DalleTro.LibraryConfiguration.Default;
            switch (settings.ToolType)
            {
                case Properties.ToolTypes.FITool:
                    cfg.ToolType = DalleTro.ToolTypes.FITool;
                    break;
                case Properties.ToolTypes.BarlabeTempoTool:
                    cfg.ToolType = DalleTro.ToolTypes.BarlabeTempoTool;
                    break;
                case Properties.ToolTypes.SmaPriDesigner:
                    cfg.ToolType = DalleTro.ToolTypes.SmaPriDesigner;
                    break;
                case Properties.ToolTypes.ELabeDesigner:
                    cfg.ToolType = DalleTro.ToolTypes.ELabeDesigner;
                    break;
                case Properties.ToolTypes.SylaRio:
                // Unknown tool types fall back to SylaRio.
                default:
                    cfg.ToolType = DalleTro.ToolTypes.SylaRio;
                    break;
            }

            // Any edition other than Professional is treated as Standard.
            switch (settings.Edition)
            {
                case Properties.Editions.Professional:
                    cfg.Edition = DalleTro.Editions.Professional;
                    break;
                case Properties.Editions.Standard:
                default:
                    cfg.Edition = DalleTro.Editions.Standard;
                    break;
            }

            cfg.ApplicationTitle = settings.ApplicationTitle;
            cfg.HelpInfoFileName = settings.HelpInfoFileName;
            // No sample info file is used, whatever the settings hold.
            cfg.SampleInfoFileName = string.Empty;
            cfg.EmbeddingFontLicenseCheck = Properties.Settings.Default.EmbeddingFontLicenseCheck;
            // Lengths are always in millimetres and printer font sizes are always magnifications of
            // the predefined fonts.
            cfg.UnitOfLength = DalleTro.MeasureTypes.Mm;
            cfg.PrinterFontUnit = DalleTro.PrinterFontUnit.Magnification;
        }

    }
}
