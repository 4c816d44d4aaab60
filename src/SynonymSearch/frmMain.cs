/*
 * A Windows Forms tool that suggests dictionary words similar to a mistyped keyword. When the form
 * loads, c.idx is read into m_charIndex, which maps each character to a list of NodeAddress
 * entries giving line number, line length and position. A search, started by the button or by
 * Enter, scores dictionary lines by how many keyword characters they share. It keeps the lines
 * whose score passes a threshold, reads their text from words.dic, and lists them by score,
 * highest first. The index must be built before any search runs.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

// 添付ファイルのデーター構造：

// c.idx ファイルは文字の索引テーブルになり、1行の内容は以下のようになる：
//  "文字\t出現位置の数\t出現位置の配列\r\n" 
// 出現位置は「行番号-その行の文字数-行内で何文字目か」で表す。
// 一例をとると、「下」という文字があり、その行が以下のようになる：
//  "下\t14\t776-5-3,776-5-6,789-4-2,801-5-5,849-4-1,850-3-2,857-5-6,879-5-1,916-6-1,949-3-3,950-4-3,965-5-4,1006-5-1,1808-7-6"
// この文字は14回を出現し、それが以下の位置にある
//  「776行目(5文字)の3文字目」
//  「776行目(5文字)の6文字目」
//  「789行目(4文字)の2文字目」
//  「801行目(5文字)の5文字目」
//  「849行目(4文字)の1文字目」
//  「850行目(3文字)の2文字目」
//  「857行目(5文字)の6文字目」
//  「879行目(5文字)の1文字目」
//  「916行目(6文字)の1文字目」
//  「949行目(3文字)の3文字目」
//  「950行目(4文字)の3文字目」
//  「965行目(5文字)の4文字目」
//  「1006行目(5文字)の1文字目」
//  「1808行目(7文字)の6文字目」

// words.dic ファイルは予め作った辞書ファイルになる。

namespace SynonymSearch
{
	public class frmMain : Form
	{
		private System.Windows.Forms.TextBox txtKeyWord;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.TextBox txtResult;
		private System.Windows.Forms.Label lbMessage;
		private System.Windows.Forms.Label lbSearchTime;

		//  連想配列
		Hashtable m_charIndex;
	
		private System.ComponentModel.Container components = null;

		public frmMain()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
			this.txtKeyWord = new System.Windows.Forms.TextBox();
			this.btnSearch = new System.Windows.Forms.Button();
			this.txtResult = new System.Windows.Forms.TextBox();
			this.lbMessage = new System.Windows.Forms.Label();
			this.lbSearchTime = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// txtKeyWord
			// 
			this.txtKeyWord.Location = new System.Drawing.Point(8, 32);
			this.txtKeyWord.Name = "txtKeyWord";
			this.txtKeyWord.Size = new System.Drawing.Size(248, 19);
			this.txtKeyWord.TabIndex = 0;
			this.txtKeyWord.Text = "";
			this.txtKeyWord.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtKeyWord_KeyUp);
			// 
			// btnSearch
			// 
			this.btnSearch.Location = new System.Drawing.Point(264, 32);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(112, 24);
			this.btnSearch.TabIndex = 1;
			this.btnSearch.Text = "類似語出力";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// txtResult
			// 
			this.txtResult.Location = new System.Drawing.Point(8, 64);
			this.txtResult.Multiline = true;
			this.txtResult.Name = "txtResult";
			this.txtResult.ReadOnly = true;
			this.txtResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtResult.Size = new System.Drawing.Size(368, 176);
			this.txtResult.TabIndex = 2;
			this.txtResult.Text = "";
			// 
			// lbMessage
			// 
			this.lbMessage.AutoSize = true;
			this.lbMessage.Location = new System.Drawing.Point(8, 8);
			this.lbMessage.Name = "lbMessage";
			this.lbMessage.Size = new System.Drawing.Size(299, 15);
			this.lbMessage.TabIndex = 3;
			this.lbMessage.Text = "検索キーワードをわざと間違えて入力して下さい(２文字以上)";
			// 
			// lbSearchTime
			// 
			this.lbSearchTime.Location = new System.Drawing.Point(8, 248);
			this.lbSearchTime.Name = "lbSearchTime";
			this.lbSearchTime.Size = new System.Drawing.Size(368, 16);
			this.lbSearchTime.TabIndex = 4;
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(384, 269);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lbSearchTime,
																		  this.lbMessage,
																		  this.txtResult,
																		  this.btnSearch,
																		  this.txtKeyWord});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frmMain";
			this.Text = "類似語出力テストアプリケーション Ver1.0";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.ResumeLayout(false);
		}

		[STAThread]
		static void Main() 
		{
			Application.Run(new frmMain());
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{		
			SearchSynonymKeyword();
		}
		
		//////////////////////////////////////////
		//
		// 類似語出力テストアプリケーションの実装
		// 
		private void SearchSynonymKeyword()
		{
			lbSearchTime.Text = "";
			
			//  検索語
			string strKeyWord = txtKeyWord.Text.Trim();
			// A trimmed keyword shorter than two characters stops here with an error and no timing
			// shown.
			if(strKeyWord.Length < 2)
			{
				txtResult.Text = "Error: 文字列が短すぎます。";
				return;
			}
			
			//  検索開始時刻
			double nStartTime  = TraceTime.NowDouble;
			// This text stays on screen if no line passes the threshold, because of the early
			// return below.
			txtResult.Text = "出力候補はありません。";

			//  マッチング行とスコアを記録するハッシュテーブル
			Hashtable h = new Hashtable();
						
			int i;
			for(i=0;i<strKeyWord.Length;i++)
			{
				string c = strKeyWord.Substring(i, 1); // 1文字を切り抜く
				// Each keyword character is looked up on its own, and characters absent from c.idx
				// add nothing.
				ArrayList arr = (ArrayList)m_charIndex[c];
				if(arr != null)
				{
					int j;
					for(j=0;j<arr.Count;j++)
					{
						// Only lines whose length is within one of the keyword's length score. A
						// three-character keyword accepts lines of two, three or four characters.
						NodeAddress na = (NodeAddress)arr[j];
						// 文字は、キーワードの文字数＋-1は許す。それ以外の誤打を不採用にする。
						if(Math.Abs(na.count - strKeyWord.Length) <= 1) {
							// 先ず、マッチした文字数は＋10点。
							if(h[na.line] == null)
							{
								// Keys are the uint line numbers, so the later lookup with a uint
								// finds them.
								h.Add(na.line, 10);
							}
							else
							{
								h[na.line] = (int)h[na.line] + 10;
							}
							// 文字の位置も一致したら、ボーナスを＋２点。
							if(na.index == (i+1))
                            {
                                // The position bonus applies when the 1-based index in the line
                                // equals the character's 1-based place in the keyword.
                                h[na.line] = (int)h[na.line]  + 2;
                            }
                        }
                    }
                }
            }
			
			//  マッチング行配列
			ArrayList arrMatchedLine = new ArrayList();

			// ハッシュテーブルをスキャンし、マッチした回数がキーワードに対する
			// 最低条件を満たしているなら、マッチングポインタに加える。
			foreach (DictionaryEntry de in h)
			{
				int score = (int)de.Value;
				// For a three-character keyword the threshold is 20. Two shared characters give
				// exactly 20 and fail, but one of them in the same position gives 22 and passes.
				if(score > ((strKeyWord.Length - 1)*10)) { // キーワードの文字数－1 を超えるマッチ
					arrMatchedLine.Add(de.Key); // マッチングポインタの追加
				}
			}

			if(arrMatchedLine.Count == 0)
			{
				// Returning here leaves the "no candidates" message and an empty time label.
				return;
			}

			//  辞書ファイルを開き、インデックスを引いて文字を取る。
			FileStream fs = new FileStream("./words.dic", FileMode.Open); // 辞書ファイルを開く
			StreamReader sr = new StreamReader(fs);

			//  読んできた行数
			int nCount = 0;
			//  マッチング行配列のインデックス
			int k = 0;
			//  辞書の１行文字
			string strLine = "";
			//  類似語検索結果を記録するハッシュテーブル
			Hashtable ht = new Hashtable();
			// マッチした行順が小さい順にソートさせる
			arrMatchedLine.Sort();

			// The highest score bounds the descending output loop further down.
			int score_max = 0;
			try {
			// Dictionary lines are counted from 1. Because the matched line numbers are sorted
			// ascending, k only moves forward and each matched line is met in a single pass.
			while ((strLine=sr.ReadLine()) != null)
			{
				nCount++;
				uint nMatchedLine = (uint)arrMatchedLine[k]; // 値
				if(nCount == nMatchedLine)
				{
					int ht_score_for_this_line = (int)h[nMatchedLine]; // スコアを取得
					// キーワードと完全に一致したら、＋１００点の大きなボーナス！
					if(strLine == strKeyWord) {
						// An exact text match gets a bonus of 100 so it ranks above every partial
						// match.
						ht_score_for_this_line += 100;
					}
					// スコアの最大値を求める。
					if(ht_score_for_this_line > score_max)
					{
						score_max = ht_score_for_this_line;
					}					
					// スコアとテキストをハッシュテーブルに格納
					ht.Add(strLine, ht_score_for_this_line);
					// ファイル読み込みの読みポインタ
					// (この条件設定により、ソートされているので順番に読んでいける)
					k++;
					// Reading stops after the last matched line instead of scanning the rest of
					// the file.
					if(k==arrMatchedLine.Count)
					{
						break;
					}
				}
			}
			} finally {
			sr.Close();
			fs.Close();
			}

			//  検索結果文字列
			string strResult = "";
			
			// 点を高い順から、出力する。
			int nScore;
			// Each score from the maximum down to 1 triggers a full pass over the results. Lines
			// with equal scores come out in hashtable order.
			for (i = score_max; i > 0; i--)
			{
				foreach (DictionaryEntry de in ht)
				{
					nScore = (int)de.Value;
					if(nScore == i)
					{
						strResult += de.Key + "\r\n";
					}
				}
			}
			//  検索終了時刻
			double nEndTime = TraceTime.NowDouble;			

			// 検索にかかった時間
			lbSearchTime.Text = "すべての類似後検索にかかった時間: " + string.Format("{0,0:F5}", (nEndTime - nStartTime)) + " 秒";
			
			// 結果を表示する。
			txtResult.Text = strResult; 
		}
		
		//////////////////////////////////////////
		//
		// 文字索引テーブルを作る
		// ※ アプリケーションが起動するとき１回だけすべきこと
		//
		private void CreateIndexTable()
		{
			m_charIndex = new Hashtable();
			
			string strLine;
			FileStream fs = new FileStream("./c.idx", FileMode.Open); // 索引ファイルを開く
			StreamReader sr = new StreamReader(fs);
			try {
			while ((strLine=sr.ReadLine()) != null)
			{
				// Each line holds the character, the entry count and comma-separated entries,
				// split on tabs.
				string[] strPart = strLine.Split('\t'); // デリミッタを'\t'に分割する
				string strIndexKey = strPart[0];
				string strCount = strPart[1];
				string strNeedles = strPart[2];
				int nCount = int.Parse(strCount);
				string[] strArrNeedles = strNeedles.Split(',');
				// A count that differs from the number of entries shows the raw line in a message
				// box, and loading continues.
				if(nCount != strArrNeedles.Length)
				{
					MessageBox.Show(strLine, strLine);
				}
				ArrayList arrNeedles = new ArrayList();
				int i;
				for(i=0;i<nCount;i++)
				{
					string[] strAddress = strArrNeedles[i].Split('-');
					NodeAddress stuAddress = new NodeAddress();
					stuAddress.line = uint.Parse(strAddress[0]);
					stuAddress.count = byte.Parse(strAddress[1]);
					stuAddress.index = byte.Parse(strAddress[2]);
					arrNeedles.Add(stuAddress);
				}
				// Hashtable.Add throws if the same character appears on two index lines.
				m_charIndex.Add(strIndexKey, arrNeedles);
			}
			} finally {
			sr.Close();
			fs.Close();
			}
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			// The index is built once here, before any search can run.
			CreateIndexTable();
		}

		private void txtKeyWord_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Pressing Enter runs the same search as the button.
			if(e.KeyCode == System.Windows.Forms.Keys.Enter)
			{
				SearchSynonymKeyword();
			}
		}
	}
}
