/*
 * Holds a printer command format string together with an ordered list of named parameters, and
 * builds the command text by putting the parameter values into the format by position. Callers set
 * Value on the objects returned by Parameters and then call FormatCommand.
 */
using System.Collections.Generic;
using System.Globalization;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// プリンター制御コマンドの書式クラス
    /// </summary>
    public class PrinterCommandFormat
    {
        private string mCommandFormat;
        /// <summary>
        /// The order of the names given to the constructor decides which placeholder each value
        /// fills: the first name feeds {0}, the second {1}, and so on.
        /// </summary>
        private List<PrinterCommandParameter> mParameters;

        public PrinterCommandFormat(string commandFormat, string[] parameterNames)
        {
            this.mCommandFormat = commandFormat;

            this.mParameters = new List<PrinterCommandParameter>();

            foreach (var name in parameterNames)
            {
                var param = new PrinterCommandParameter(name);
                this.mParameters.Add(param);
            }
        }

        public PrinterCommandParameter[] Parameters
        {
            get {
              // A new array is built on each call, so callers cannot add or remove parameters. Its
              // elements are the same parameter objects whose Value FormatCommand reads.
              return this.mParameters.ToArray();
            }
        }

        /// <summary>
        /// このコマンドの広義フォーマットコマンド文字列を作成して返します。
        /// </summary>
        /// <returns>プリンター制御コマンド</returns>
        public string FormatCommand()
        {
            string result;
            if (this.mParameters.Count <= 0)
            {
                // With no parameters the format is returned unchanged, so brace sequences in it
                // are not processed by string.Format.
                result = this.mCommandFormat;
            }
            else
            {
                var values = new List<object>();
                foreach (var param in this.mParameters)
                {
                    values.Add(param.Value);
                }

                {
                    var varArgs = values.ToArray();
                    // Invariant culture keeps values free of locale-specific formatting. For
                    // example, format "P{0}" with a value of 1200 gives "P1200" on every system
                    // locale.
                    result = string.Format(CultureInfo.InvariantCulture, this.mCommandFormat, varArgs);
                }
            }

            return result;
        }
    }
}
