/*
 * Builds one printer command that covers several layout groups at once. The command format comes
 * from the base class's table, and its only accepted parameter, LayoutGroups, receives the
 * concatenated output of the input device's per-group field builder, one piece per group in list
 * order. Settings and the input device are taken from the first group, so the list must hold at
 * least one group, and every group is formatted with that one device's builder.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.PrinterInfos;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// 複数レイアウトのパラレル印字コマンドを作るクラス。
    /// </summary>
    public class InputDeviceCommandLayoutGroups : PrinterCommand
    {
        protected const string LayoutGroups = "LayoutGroups";

        public InputDeviceCommandLayoutGroups(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// コマンドを生成します。
        /// </summary>
        public string FormatCommand(IList<LayoutGroup> layoutGroups)
        {
            LayoutSettings mSettings = layoutGroups[0].LayoutFinder.Settings;

            InputDeviceInfo inputDeviceInfo = mSettings.InputDeviceInfo;

            PrinterCommandFormat cmd = GetCommandFormat();
            // A missing format row stops the build, and the first group's name goes into the error
            // status.
            if (cmd == null)
            {
                int errorKey = 41502;
                BuildStatus status = new BuildStatus(errorKey, layoutGroups[0].Name, Language.ErrorMessage.CommandBuildErrorExCommand);
                throw new CommandFormatException(status);
            }

            foreach (PrinterCommandParameter param in cmd.Parameters)
            {
                switch (param.Name)
                {
                    case LayoutGroups:
                        InputDeviceCommandLayoutGroupFields builder = inputDeviceInfo.CommandLayoutGroupFields;
                        StringBuilder groupsBuilder = new StringBuilder();

                        foreach (LayoutGroup group in layoutGroups)
                        {
                            string s = builder.FormatCommand(group);
                            // Groups for which the builder returns null add nothing, so the value
                            // is an empty string when no group produces text.
                            if (s != null)
                            {
                                groupsBuilder.Append(s);
                            }
                        }
                        param.Value = groupsBuilder.ToString();
                        break;
                    default:
                        int errorKey = 41598;
                        BuildStatus status = new BuildStatus(errorKey, layoutGroups[0].Name, Language.ErrorMessage.CommandBuildErrorExCommand);                        throw new CommandFormatException(status);
                }
            }

            string command = cmd.FormatCommand();
            return command;
        }
    }
}
