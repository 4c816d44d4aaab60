/*
 * Holds a public string and a CharsIndexes reference, set by callers.
 */
using System;

namespace SynonymSearch
{
	/// <summary>
	/// CharsAddressList の概要の説明です。
	/// </summary>
	public class CharsAddressList
	{
		public String objChar;
		public CharsIndexes objIndexList;
		public CharsAddressList()
		{
		}
	}
}
