/*
 * Tests drive the synonym search through its form, as Main does: each search builds and shows a
 * new form, fills the keyword box, clicks the search button and reads back the result lines and
 * timing label. Other tests check scoring order, error messages, a malformed index, a repeated
 * dictionary word and the trace clock.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SynonymSearch;
using Xunit;

public class SynonymSearchTests
{
	// Main と同じく frmMain を作って表示し (Load で c.idx を読む)、ボタンで検索する
	static string[] Search(string strKeyWord, out string strTime)
	{
		using (frmMain form = new frmMain())
		{
			form.Show();
			form.Controls["txtKeyWord"].Text = strKeyWord;
			((Button)form.Controls["btnSearch"]).PerformClick();
			strTime = form.Controls["lbSearchTime"].Text;
			// RemoveEmptyEntries drops the empty piece after the final CRLF, so each element is
			// one result line.
			return form.Controls["txtResult"].Text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
		}
	}

	[Fact]
	public void StartAndSearch()
	{
		string strTime;
		string[] lines = Search("地下徹", out strTime);
		Assert.Contains("地下鉄", lines);
		Assert.Contains("地下道", lines);
		Assert.Contains("地下室", lines);
		Assert.Matches(@"^すべての類似後検索にかかった時間: \d+\.\d{5} 秒$", strTime);
	}

	[Fact]
	public void ScoringRules()
	{
		string strTime;
		// 完全一致の +100 がなければ、コンピューター (82点) がコンピュータ (72点) より先になる
		Assert.Equal(new[] { "コンピュータ", "コンピューター" }, Search("コンピュータ", out strTime));
		string[] lines = Search("地下徹", out strTime);
		Assert.DoesNotContain("地下駐車場", lines); // 文字数が 2 違う (24点)
		Assert.DoesNotContain("地球", lines); // 12点は (3-1)*10 を超えない
	}

	[Fact]
	public void ErrorPaths()
	{
		string strTime;
		Assert.Equal(new[] { "Error: 文字列が短すぎます。" }, Search(" 下 ", out strTime));
		Assert.Equal(new[] { "出力候補はありません。" }, Search("あい", out strTime));
		// When there are no candidates, the timing label stays empty.
		Assert.Equal("", strTime);
		// 読み込み中に例外が出ても、ファイルは閉じられていて書き戻せる
		string strIdx = File.ReadAllText("c.idx");
		File.AppendAllText("c.idx", "無\tx\t1-3-1\r\n");
		new frmMain().Show(); // Load が FormatException で止まり、フォームは閉じられる
		File.WriteAllText("c.idx", strIdx);
		string strDic = File.ReadAllText("words.dic");
		File.WriteAllText("words.dic", "地下鉄\r\n" + strDic); // 1行目と2行目が同じ語
		// A repeated dictionary word makes the search throw ArgumentException.
		Assert.Throws<ArgumentException>(() => Search("地下徹", out strTime));
		File.WriteAllText("words.dic", strDic);
	}

	[Fact]
	public void TraceTimeReadings()
	{
		Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d\.\d{3} \[\d+\.\d{10}\] $", TraceTime.Now);
		double dStart = TraceTime.NowDouble;
		Thread.Sleep(10);
		// A 10 ms sleep must add at least 0.009 to NowDouble, so it counts seconds, with 1 ms
		// slack for timer granularity.
		Assert.True(TraceTime.NowDouble - dStart >= 0.009);
	}
}
