/*
 * Builds the printer command text for one condition-table action item. It fills each parameter of
 * the command template from the item's properties and then has the template format the result. A
 * missing template throws code 41502. A parameter name other than the four constants throws 41598,
 * so the template may use only those names.
 */
using System;
using System.Data;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
	public class InputDeviceCommandConditionTableActionField : PrinterCommand
	{
		protected const string TargetObjectFieldName = "TargetObjectFieldName";
		protected const string JudgmentCondition = "JudgmentCondition";
		protected const string JudgmentValueType = "JudgmentValueType";
		protected const string ConditionTableActionValue = "ConditionTableActionValue";

		public InputDeviceCommandConditionTableActionField( DataTable dataCommand ) : base( dataCommand )
		{
		}

		public string FormatCommand( LayoutConditionTableActionItem conditionTableActionItem , ExtendedFieldList fieldList , BinaryCommandTable binaryCommandTable )
		{
			PrinterCommandFormat cmdFormat = this.GetCommandFormat();
			if( cmdFormat == null )
			{
				int errorCode = 41502;
				// The error status carries the name of the item's Parent, which lets the message
				// point at the owning object.
				BuildStatus status = new BuildStatus( errorCode , conditionTableActionItem.Parent.Name ,
													  ErrorMessage.CommandBuildErrorExCommand );
				throw new CommandFormatException( status );
			}
			
			foreach( PrinterCommandParameter param in cmdFormat.Parameters )
			{
				switch( param.Name )
				{
					case TargetObjectFieldName:
						// The name goes through EscapeXml, and any double quote still left is then
						// replaced by the &quot; entity.
						param.Value = PrinterCommandBuilder.EscapeXml( conditionTableActionItem.ActionItemName , null , null ).Replace( "\"" , "&quot;" );
						break;
					case JudgmentCondition:
						param.Value = conditionTableActionItem.ActionFixOrReferenceTypes;
						break;
					case JudgmentValueType:
						param.Value = conditionTableActionItem.ActionType;
						break;
					case ConditionTableActionValue:
						param.Value = conditionTableActionItem.ActionIsPrintable;
						break;
					default:
						int errorCode = 41598;
						BuildStatus status = new BuildStatus( errorCode , conditionTableActionItem.Parent.Name ,
															  ErrorMessage.CommandBuildErrorExCommand );
						throw new CommandFormatException( status );
				}
			}
			string strTransmissionDevice = cmdFormat.FormatCommand();
			return strTransmissionDevice;
		}
	}
}
