/*
 * Drives the start screen through the host's text commands and checks which option is highlighted,
 * what Return and mouse clicks open, the science and credits pages that shift items aside, the
 * vote page and the motion of the background. Each test starts afresh with Play.Start, and waits
 * give the eased changes time to finish.
 */
using UnityEngine;
using Xunit;

public class StartScreenTests
{
	/// <summary>
	/// The highlighted option is asserted at scale and alpha 1, the others at 0.7.
	/// </summary>
	static float Alpha(string option) { return Play.Get<tk2dSprite>(option).color.a; }
	static float Scale(string option) { return Play.Find(option).transform.localScale.x; }

	[Fact]
	public void KeysAndMouseMoveTheHighlight()
	{
		Play.Start();
		Assert.Equal(new[] { 1f, 1f, 0.7f, 0.7f }, new[] { Scale("Play"), Alpha("Play"), Scale("Science"), Alpha("Vote") });
		// One step down moves the highlight from Play to Science.
		Program.Run("key down", "wait 0.24");
		Assert.Equal(new[] { 1f, 1f, 0.7f }, new[] { Scale("Science"), Alpha("Science"), Alpha("Play") });
		// Two steps up from Science pass Play and wrap round to Vote.
		Program.Run("key up", "key up", "wait 0.3");
		Assert.Equal(new[] { 1f, 0.7f }, new[] { Alpha("Vote"), Alpha("Play") });
		// Hovering at (5, 1.5) highlights Science. Moving to (5, -9) then leaves the highlight on
		// Science.
		Program.Run("mouse 5 1.5", "wait 0.3");
		Assert.Equal(new[] { 1f, 0.7f }, new[] { Alpha("Science"), Alpha("Vote") });
		Program.Run("mouse 5 -9", "wait 0.3");
		Assert.Equal(1f, Alpha("Science"));
	}

	[Fact]
	public void PlayLoadsTheGameOnReturnOrANearClick()
	{
		Play.Start();
		Program.Run("key return");
		Assert.Null(Play.Find("Menu"));

		Play.Start();
		// A click at y 3.8 leaves the menu up, while one at 3.7 starts the game. The two clicks
		// bracket the edge of Play's click area.
		Program.Run("mouse 0 3.8", "click");
		Assert.NotNull(Play.Find("Menu"));
		Program.Run("mouse 0 3.7", "click");
		Assert.Null(Play.Find("Menu"));
	}

	[Fact]
	public void SciencePagesStepThroughAndClose()
	{
		Play.Start();
		Program.Run("key down", "key return");
		Assert.NotNull(Play.Find("Science 1"));
		// An open science page moves Options and Mute 100 to the right (0 to 100, 12 to 112). Two
		// more presses of Return reach the third page, and a fourth closes it and puts them back.
		Assert.Equal(new[] { 100f, 112f }, new[] { Play.At("Options").x, Play.At("Mute").x });
		Program.Run("key return", "key return");
		Assert.Null(Play.Find("Science 1"));
		Assert.Null(Play.Find("Science 2"));
		Assert.NotNull(Play.Find("Science 3"));
		Program.Run("key return");
		Assert.Null(Play.Find("Science 3"));
		Assert.Equal(new[] { 0f, 12f }, new[] { Play.At("Options").x, Play.At("Mute").x });
	}

	[Fact]
	public void CreditsOpenAndCloseOnReturnOrClick()
	{
		Play.Start();
		Program.Run("key down 2", "key return");
		// Credits move Options to x 100, bring the credits screen from y 100 down to 0 and move
		// Mute from y -9 to -109. Return restores all three.
		Assert.Equal(new[] { 100f, 0f, -109f }, new[] { Play.At("Options").x, Play.Get<StartGame>("Menu").creditsScreen.transform.position.y, Play.At("Mute").y });
		Program.Run("key return");
		Assert.Equal(new[] { 0f, 100f, -9f }, new[] { Play.At("Options").x, Play.Get<StartGame>("Menu").creditsScreen.transform.position.y, Play.At("Mute").y });
		// Return opens the credits again and a click at (10, 8) closes them, giving the same
		// restored positions.
		Program.Run("key return", "mouse 10 8", "click");
		Assert.Equal(new[] { 0f, 100f, -9f }, new[] { Play.At("Options").x, Play.Get<StartGame>("Menu").creditsScreen.transform.position.y, Play.At("Mute").y });
	}

	[Fact]
	public void VoteOpensThePageOnlyOnReturnOrANearClick()
	{
		var output = Play.Start();
		const string url = "open URL http://game-site.example/cellinvaders/vote.php";
		// One step up highlights Vote. A click far below at (0, -9) opens nothing, while Return or
		// a click near Vote at (0, -3.2) opens the vote page.
		Program.Run("key up", "mouse 0 -9", "click");
		Assert.DoesNotContain(url, output.ToString());
		Program.Run("key return");
		Assert.Contains(url, output.ToString());
		output.GetStringBuilder().Clear();
		Program.Run("mouse 0 -3.2", "click");
		Assert.Contains(url, output.ToString());
	}

	[Fact]
	public void BackgroundDriftsThenSwaysAndVoteJitters()
	{
		var output = Play.Start();
		Program.Run("wait 3.98");
		// After 3.98 seconds the four layers are at 4, 2, 1 and 0.5, each half the one before, to
		// two decimals.
		Assert.Equal(new[] { 4f, 2f, 1f, 0.5f }, new[] { Play.At("Layer 1").x, Play.At("Layer 2").x, Play.At("Layer 3").x, Play.At("Layer 4").x }, new Near());
		Program.Run("wait 6.3");
		float peak = Play.At("Layer 1").x;
		// Half a sway later Layer 1 is more than 1 left of its earlier position, so it now swings
		// back and forth.
		Program.Run("wait 6.3");
		Assert.True(Play.At("Layer 1").x < peak - 1);

		Vector3 vote = Play.At("Vote");
		Assert.Equal(-1f, vote.z);
		Assert.InRange(vote.y, -3.5f, -2.5f);
		Assert.InRange(Play.At("Main Camera").x, -0.001f, 0.001f);
		// 1024 by 768 from the Screen stub gives the logged ratio of 1.333.
		Assert.Contains("Aspect ratio: 1.333", output.ToString());
	}
}
