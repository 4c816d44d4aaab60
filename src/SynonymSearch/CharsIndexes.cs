namespace SynonymSearch
{
	/// <summary>
	/// CharsIndexes の概要の説明です。
	/// </summary>
	public class CharsIndexes
	{
		/// <summary>
		/// This class has no members, so instances carry no data.
		/// </summary>
		public CharsIndexes()
		{
		}
	}
}
