namespace SynonymSearch
{
	/// <summary>
	/// MatchedEntry の概要の説明です。
	/// </summary>
	public class MatchedEntry	
	{
		/// <summary>
		/// Holds a line number, the line's text and its score as plain fields.
		/// </summary>
		public uint line;
		public string keyWord;
		public int score;
		
		public MatchedEntry()
		{
		}
	}
}
