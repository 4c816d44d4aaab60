namespace SynonymSearch
{
	/// <summary>
	/// NodeAddress の概要の説明です。
	/// </summary>
	public class NodeAddress
	{
		/// <summary>
		/// One occurrence read from c.idx. Each holds the dictionary line starting at 1, that
		/// line's character count, and the position starting at 1.
		/// </summary>
		public uint line;
		public byte count;
		public byte index;
		public NodeAddress()
		{
		}
	}
}
