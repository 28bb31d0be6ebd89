using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class HighScoreScreenTests
{
	/// <summary>
	/// Each GUI entry is one line and a horizontal row is one line. Labels are shown plain, text
	/// fields in square brackets and buttons in angle brackets, e.g. "Name : [Anonymous] &lt;Add
	/// Score&gt;".
	/// </summary>
	static string Gui { get { return string.Join("\n", Engine.GuiDrawn); } }

	// SCORE_SERVER points at a free loopback port; the server stand-in is started there on request.
	static string PointAtFreePort()
	{
		// Port 0 lets the system pick a free port. The probe is stopped again so the port is left
		// unbound until a test starts the server on it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		Environment.SetEnvironmentVariable("SCORE_SERVER", server);
		return server;
	}

	static void EndGameWith(int score)
	{
		HighScoreManager._instance.setScore(score);
		Program.Run("load HighScoreScreen");
	}

	[Fact]
	public void ResultAndNameEntryPutTheScoreOnTheBoard()
	{
		Play.Start();
		PointAtFreePort();
		// A score of 0 on an empty board is asserted not to qualify, and no name field is shown.
		EndGameWith(0);
		Assert.Contains("Your Score is 0.\nUnfortunately that wasn't quite enough", Gui);
		Assert.DoesNotContain("[Anonymous]", Gui);

		HighScoreManager._instance.SaveHighScore("Bob", 9);
		EndGameWith(5);
		Assert.Contains("Well done! You're in the top 10! Your Score is 5", Gui);
		Assert.Contains("Name : [Anonymous] <Add Score>", Gui);
		// Nine backspaces clear the nine letters of the default name "Anonymous", one per press as
		// the TextField stub removes them. Typing "Ann-3!" is asserted to leave "Ann3", so the
		// dash and the mark are dropped.
		Program.Run("key backspace 9", "type Ann-3!");
		Assert.Contains("[Ann3]", Gui);
		Program.Run("button Add Score", "frames 1");
		Assert.Contains("1. 9 Bob\n2. 5 Ann3", Gui);
		Assert.DoesNotContain("Well done", Gui);
		Assert.DoesNotContain("[Ann3]", Gui);

		// Restarting without Play.Start keeps the prefs file, so Bob and Ann3 stay on the board.
		Program.Start();
		EndGameWith(3);
		// An emptied name field is asserted to be saved as "Anonymous".
		Program.Run("key backspace 9", "button Add Score", "frames 1");
		Assert.Equal(new[] { "Bob", "Ann3", "Anonymous" }, HighScoreManager._instance.GetHighScore().Select(s => s.name));
		Assert.Contains("3. 3 Anonymous", Gui);
	}

	[Fact]
	public void OnlineBoardLoadsKeepsHashedScoresAndRefusesOthers()
	{
		var output = Play.Start();
		string server = PointAtFreePort();
		EndGameWith(5);
		// With nothing listening yet, the request fails, the error reaches the console and the
		// online text stays at its loading message.
		Assert.Contains("There was an error getting the high score", output.ToString());
		Assert.Equal("Loading Scores", Play.Get<GUIText>("OnlineHighScoreControl").text);

		HttpListener listener = ScoreServer.Server.Start(server, "SECRET_KEY_PLACEHOLDER");
		try
		{
			EndGameWith(5);
			Assert.Equal("", Play.Get<GUIText>("OnlineHighScoreControl").text);
			// Enters "Ann" and adds the score of 5. The online text then reads "Ann 5" followed by
			// a newline.
			Program.Run("key backspace 9", "type Ann", "button Add Score", "frames 2");
			Assert.Equal("Ann 5\n", Play.Get<GUIText>("OnlineHighScoreControl").text);

			// A score sent with a hash of 0 is refused with 400 Bad Request, and the board the
			// server displays still holds only Ann's entry.
			HttpResponseMessage refused = new HttpClient().GetAsync(server + "scores.php?name=Eve&score=99&hash=0").Result;
			Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
			Assert.Equal("Ann 5\n", new HttpClient().GetStringAsync(server + "display.php").Result);
		}
		finally
		{
			listener.Stop();
		}
	}

	[Fact]
	public void ContinueAndBackReturnToTheStartScreen()
	{
		Play.Start();
		PointAtFreePort();
		EndGameWith(0);
		// A click at the origin stays on this screen, while one at (10.9, -7.1) brings back the
		// start screen's Menu.
		Program.Run("mouse 0 0", "click");
		Assert.Null(Play.Find("Menu"));
		Program.Run("mouse 10.9 -7.1", "click");
		Assert.NotNull(Play.Find("Menu"));

		EndGameWith(0);
		// A click at (-11.9, -8.7) is asserted to return to the start screen as well.
		Program.Run("mouse -11.9 -8.7", "click");
		Assert.NotNull(Play.Find("Menu"));
	}

	[Fact]
	public void FifthClearEmptiesTheBoard()
	{
		Play.Start();
		PointAtFreePort();
		HighScoreManager._instance.SaveHighScore("Bob", 9);
		EndGameWith(0);
		// Four clears leave Bob on the board; only the fifth empties both the shown board and the
		// stored scores.
		Program.Run("send HighScoreMenu clear", "send HighScoreMenu clear", "send HighScoreMenu clear", "send HighScoreMenu clear");
		Assert.Contains("1. 9 Bob", Gui);
		Program.Run("send HighScoreMenu clear");
		Assert.DoesNotContain("Bob", Gui);
		Assert.Empty(HighScoreManager._instance.GetHighScore());
	}
}
