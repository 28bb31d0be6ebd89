using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the score of the last game and the local top 10, which lives in PlayerPrefs best first
/// under HighScore0name, HighScore0score, HighScore1name and so on.
/// </summary>
public class HighScoreManager
{
	public static HighScoreManager _instance = new HighScoreManager();

	const int maxEntries = 10;

	public int currentScore;

	public void setScore(int score) {
		currentScore = score;
	}

	public List<Scores> GetHighScore() {
		List<Scores> list = new List<Scores>();
		for (int i = 0; i < maxEntries && PlayerPrefs.HasKey("HighScore" + i + "name"); i++) {
			Scores entry = new Scores();
			entry.name = PlayerPrefs.GetString("HighScore" + i + "name");
			entry.score = PlayerPrefs.GetInt("HighScore" + i + "score");
			list.Add(entry);
		}
		return list;
	}

	/// <summary>
	/// The 0-based place the score would take: it must beat an entry to pass it. -1 when a full
	/// board keeps it out.
	/// </summary>
	public int getRank(int score) {
		List<Scores> list = GetHighScore();
		for (int i = 0; i < list.Count; i++) {
			if (score > list[i].score)
				return i;
		}
		return list.Count < maxEntries ? list.Count : -1;
	}

	public void SaveHighScore(string name, int score) {
		int rank = getRank(score);
		if (rank == -1)
			return;
		List<Scores> list = GetHighScore();
		Scores entry = new Scores();
		entry.name = name;
		entry.score = score;
		list.Insert(rank, entry);
		write(list);
	}

	public void ClearLeaderBoard() {
		write(new List<Scores>());
	}

	void write(List<Scores> list) {
		for (int i = 0; i < maxEntries; i++) {
			if (i < list.Count) {
				PlayerPrefs.SetString("HighScore" + i + "name", list[i].name);
				PlayerPrefs.SetInt("HighScore" + i + "score", list[i].score);
			} else {
				PlayerPrefs.DeleteKey("HighScore" + i + "name");
				PlayerPrefs.DeleteKey("HighScore" + i + "score");
			}
		}
	}
}
