namespace DalleTro.CommandBuilder
{
	/// <summary>
	/// プリンタへのデータ送信のCheckSumを作成するためのクラスです。
	/// </summary>
	internal class CheckSum
	{
		/// <summary>
		/// Check sum値を格納するメンバーです。
		/// </summary>
		private ushort mValue;

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public CheckSum()
		{
		}

		public ushort Value
		{
			get { return mValue; }
		}

		/// <summary>
		/// 新しいデータを加え、Check sumを計算して、計算値を内部に格納します。
		/// </summary>
		/// <param name="buffer">計算対象のバイトバッファ</param>
		public void Update(byte[] buffer)
		{
			Update(buffer, 0, buffer.Length);
		}

		/// <summary>
		/// 新しいデータを加え、Check sumを計算して、計算値を内部に格納します。
		/// </summary>
		/// <param name="buffer">計算対象のバイトバッファ</param>
		/// <param name="offset">計算対象データの現在位置</param>
		/// <param name="count">計算するデータバイト数</param>
		public void Update(byte[] buffer, int offset, int count)
		{
			for (int iCount = 0; iCount < count; iCount++)
			{
				// The sum wraps at 16 bits; for example 0xFFFF plus 0x02 gives 0x0001. Bytes are
				// counted from offset and are not bounds-checked.
				mValue += buffer[iCount + offset];
			}
		}
	}
}
