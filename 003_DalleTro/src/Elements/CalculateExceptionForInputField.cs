/*
 * Serializable exception that adds no members of its own and forwards each of the four standard
 * Exception constructors unchanged to the base class.
 */
using System ;
using System.Runtime.Serialization ;

namespace DalleTro.Elements
{
	/// <summary>
	/// 計算フィールドでの計算結果がnull の場合にthrow する例外。
	/// </summary>
	[ Serializable ]
	public class CalculateExceptionForInputField : Exception
	{
		//==============================================================================
		#region CalculateExceptionForInputField System のExceptionにあるコンストラクタを本クラスでも用意する。

		public CalculateExceptionForInputField ( )
		{
		}

		public CalculateExceptionForInputField ( string message ) : base ( message )
		{
		}

		/// <summary>
		/// Rebuilds the exception from serialized data, so that the [Serializable] marking can
		/// actually be used.
		/// </summary>
		public CalculateExceptionForInputField ( SerializationInfo info , StreamingContext context ) : base ( info , context )
		{
		}

		/// <summary>
		/// Keeps the underlying failure as InnerException.
		/// </summary>
		public CalculateExceptionForInputField ( string message, Exception innerException ) : base ( message, innerException )
		{
		}

		#endregion CalculateExceptionForInputField
	}

}
