namespace DalleTro.Files {
	/// <summary>
	/// ファイルが開いてない場合の例外
	/// </summary>
	public class FileNotOpenedException : System.Exception {

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FileNotOpenedException()
			: this(DalleTro.Language.ErrorMessage.FileNotOpened) {
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="innerException">例外</param>
		public FileNotOpenedException(System.Exception innerException)
			: base(DalleTro.Language.ErrorMessage.FileNotOpened, innerException) {
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="message">メッセージ</param>
		public FileNotOpenedException(string message)
			: base(message) {
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="message">メッセージ</param>
		/// <param name="innerException">例外</param>
		public FileNotOpenedException(string message, System.Exception innerException)
			: base(message, innerException) {
		}

		/// <summary>
		/// デシリアライズ時のコンストラクタ
		/// </summary>
		/// <param name="info">シリアライズ情報</param>
		/// <param name="context">コンテキスト情報</param>
		protected FileNotOpenedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {
			//このコンストラクタは、逆シリアル化する場合は必須。
		}
	}
}
