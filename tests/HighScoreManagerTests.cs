/*
 * Checks the leaderboard kept by the shared HighScoreManager instance: its best-first order, the
 * rank a new score would take, the ten-entry cap, and that scores are stored in the prefs file,
 * read back by a new instance and cleared. The constructor deletes the file the PlayerPrefs stub
 * reads, so scores saved by earlier tests are not found there.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class HighScoreManagerTests
{
	public HighScoreManagerTests()
	{
		File.Delete("playerprefs.txt");
	}

	static string Board()
	{
		// Lists the board as "name score" pairs in board order, so an empty board gives "".
		return string.Join(",", HighScoreManager._instance.GetHighScore().Select(s => s.name + " " + s.score));
	}

	[Fact]
	public void BoardIsBestFirstAndRanksPassOnlyByBeating()
	{
		HighScoreManager hs = HighScoreManager._instance;
		// Rank is asserted as a zero-based insertion index. Here 5 on an empty board is 0; with a
		// 9, b 5, c 5 a new 5 goes after both fives (3), while 6 beats b (1).
		Assert.Equal(0, hs.getRank(5));
		hs.SaveHighScore("b", 5);
		hs.SaveHighScore("a", 9);
		hs.SaveHighScore("c", 5);
		Assert.Equal("a 9,b 5,c 5", Board());
		Assert.Equal(3, hs.getRank(5));
		Assert.Equal(1, hs.getRank(6));
	}

	[Fact]
	public void FullBoardKeepsTenAndShutsOutLowScores()
	{
		HighScoreManager hs = HighScoreManager._instance;
		for (int i = 1; i <= 10; i++)
			hs.SaveHighScore("p" + i, i * 10);
		// With 10 to 100 on the board, 10 only ties the lowest and gives -1, while 11 beats it and
		// takes index 9.
		Assert.Equal(-1, hs.getRank(10));
		Assert.Equal(9, hs.getRank(11));
		hs.SaveHighScore("top", 1000);
		List<Scores> board = hs.GetHighScore();
		Assert.Equal(10, board.Count);
		Assert.Equal("top", board[0].name);
		// Adding 1000 pushes out p1's 10, so p2's 20 is now last.
		Assert.Equal(20, board[9].score);
	}

	[Fact]
	public void BoardIsReadBackFromThePrefsFileAndCleared()
	{
		HighScoreManager._instance.SaveHighScore("Ann3", 7);
		Assert.Contains("Ann3", File.ReadAllText("playerprefs.txt"));
		// A new instance reads the same prefs file and sees the stored score.
		Assert.Equal("Ann3 7", string.Join(",", new HighScoreManager().GetHighScore().Select(s => s.name + " " + s.score)));
		HighScoreManager._instance.ClearLeaderBoard();
		Assert.Equal("", Board());
	}
}
