/*
 * These xUnit tests drive a running game scene. Level.Start begins a level, and Program.Run feeds
 * scripted commands such as waits, frame steps, sends, keys and mouse clicks. Play and Level then
 * look objects up so the tests can assert on their positions, counts, text and colours. Waits
 * within a test add up, so each check depends on the total time elapsed: in the first test,
 * tutorial 0 is gone at 3.1 + 7 = 10.1 seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TestLevelTests
{
	/// <summary>
	/// Looked up again on every read, so each assertion sees the controller's current state.
	/// </summary>
	static LevelController Levels { get { return Play.Get<LevelController>("GameController"); } }
	/// <summary>
	/// Reads the local y of the "container" child; used only while that tutorial object still
	/// exists.
	/// </summary>
	static float ContainerY(int tutorial) { return Play.Find("Tutorial " + tutorial).transform.Find("container").localPosition.y; }

	[Fact]
	public void LevelsRiseAndTutorialPanelsFollowEachOther()
	{
		Level.Start(1);
		Program.Run("wait 3.1");
		// At 3.1 s tutorial 0's container is at 0 and tutorial 1's is at 100; by 10.1 s tutorial 1
		// has moved up to 0, taking the place of the removed panel.
		Assert.Equal(new[] { 0f, 100f }, new[] { ContainerY(0), ContainerY(1) });
		Program.Run("wait 7");
		Assert.Null(Play.Find("Tutorial 0"));
		Assert.Equal(0f, ContainerY(1));
		Assert.Equal(1, Levels.currentLevel);
		Program.Run("wait 1.2");
		// Still level 1 at 10.1 s, and level 2 by 11.3 s.
		Assert.Equal(2, Levels.currentLevel);
		TextFloater floater = Level.All<TextFloater>().Single();
		// Boxed into object arrays so the string and the floats compare together through Equals.
		Assert.Equal(new object[] { "LEVEL 2", 15f, 3.5f }, new object[] { floater.text, floater.scale, floater.transform.position.x });
		Program.Run("send GameController advanceTutorialTo 4", "send GameController advanceTutorialTo 5");
		// Unity's overloaded == also reports destroyed objects as null, which Assert.Null would
		// not treat that way.
		Assert.True(Play.Find("Tutorial 4") == null);
		Assert.DoesNotContain(Level.All<tk2dTextMesh>(), t => t.name == "container" && t.transform.localPosition.y == 0);
		Program.Run("key escape");
		Assert.NotNull(Play.Find("Menu"));
	}

	[Fact]
	public void PathogensRushSlowAndCrawlInLanes()
	{
		Level.Start(1);
		Program.Run("frames 1");
		PathogenController first = Level.All<PathogenController>().Single();
		Vector3 at = first.transform.position;
		// Compared to 3 decimal places; the y check confirms the pathogen spawned in one of three
		// lanes.
		Assert.Equal(18.6f, at.x, 3);
		Assert.Contains(at.y, new[] { -2f, 0f, 2f });
		Assert.InRange(first.transform.localScale.x, 2, 4);
		Assert.Equal("s5", first.transform.Find("SugarMolecule").GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(5, first.GetComponentInChildren<SugarDNA>().spriteIndex);

		// The step eases down between x 13 and 11.5, between the rush and the crawl.
		while (first.transform.position.x > 12.2f) Program.Run("frames 1");
		float x = first.transform.position.x;
		Program.Run("frames 1");
		// While easing, one frame's step stays between 0.01 and 0.39 units.
		Assert.InRange(x - first.transform.position.x, 0.01f, 0.39f);

		Program.Run("wait 1");
		x = first.transform.position.x;
		Program.Run("wait 1");
		// In the crawl it moves 0.4 units per second, checked to 2 decimal places.
		Assert.Equal(0.4f, x - first.transform.position.x, 2);

		Program.Run("wait 9.5");
		// After 12.5 s in total, a second pathogen has appeared.
		Assert.Equal(2, Level.All<PathogenController>().Length);
	}

	[Fact]
	public void UnguardedMembraneFallsAndTheScoreGoesToTheHighScoreScreen()
	{
		Level.Start(1);
		HighScoreManager._instance.setScore(-1);
		Program.Run("wait 15");
		Assert.NotNull(Play.Find("Membrane"));
		Program.Run("wait 4");
		// Left undefended, the membrane lasts past 15 s but is gone by 19 s.
		Assert.Null(Play.Find("Membrane"));
		Assert.True(Play.Find("Gameover").renderer.enabled);
		Assert.Equal(0, HighScoreManager._instance.currentScore);
		// On game over the cell interior slides left and is scaled above 1.
		Assert.True(Play.At("Cell Interior").x < 0 && Play.Find("Cell Interior").transform.localScale.x > 1);
		Program.Run("wait 4");
		Assert.NotNull(Play.Find("HighScoreMenu"));
	}

	[Fact]
	public void MembraneLayersChangeInTurnWithLife()
	{
		Level.Start(1);
		PlayerController player = Play.Get<PlayerController>("GameController");
		// Alpha of the three layers, outer to inner.
		float[] Alphas() { return new[] { "Outer", "Middle", "Inner" }.Select(n => Play.Get<tk2dSprite>(n).color.a).ToArray(); }
		player.UpdateLife(10);
		// Compared through the Near comparer, not exact equality. Successive calls fade the layers
		// in turn: Outer drops to 0.417, then bottoms at 0.1 while Middle falls to 0.55, then
		// Middle bottoms and Inner starts at 0.683.
		Assert.Equal(new[] { 0.417f, 1f, 1f }, Alphas(), new Near());
		player.UpdateLife(15);
		Assert.Equal(new[] { 0.1f, 0.55f, 1f }, Alphas(), new Near());
		player.UpdateLife(15);
		Assert.Equal(new[] { 0.1f, 0.1f, 0.683f }, Alphas(), new Near());
		Assert.NotNull(Play.Find("Membrane"));
	}

	[Fact]
	public void VirusOnTheMembraneGrowsAndSplits()
	{
		Level.Start(2);
		VirusController virus = Level.All<VirusController>().Single();
		Program.Run("wait 15");
		Assert.Single(Level.All<VirusController>());
		// Level 2 starts with one virus, which has grown past scale 5 by 15 s.
		Assert.True(virus.transform.localScale.x > 5);
		Program.Run("wait 1.6");
		VirusController[] viruses = Level.All<VirusController>();
		Assert.Equal(2, viruses.Length);
		// By 16.6 s it has split into two viruses about 6 units apart vertically, each back at
		// scale 3.
		Assert.InRange(Mathf.Abs(viruses[0].transform.position.y - viruses[1].transform.position.y), 5.8f, 6.1f);
		Assert.All(viruses, v => Assert.Equal(3f, v.transform.localScale.x));
	}

	[Fact]
	public void DispensersPutOutSugarsAndMoreComeWithLevels()
	{
		Level.Start(1);
		// Counts sugars within 0.01 of dispenser n's position.
		int AtDispenser(int n) { return Level.All<Sugar>().Count(s => Vector3.Distance(s.transform.position, Play.At("Dispenser " + n)) < 0.01f); }
		// Animation clip of the first sugar whose dispenser is dispenser n.
		string Clip(int n) { return Level.All<Sugar>().First(s => s.dispenser.name == "Dispenser " + n).GetComponent<tk2dSpriteAnimator>().clipPlaying; }
		// Level 1 stocks dispensers 1 to 3 only.
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { AtDispenser(1), AtDispenser(2), AtDispenser(3), AtDispenser(4) });
		Assert.Equal(new[] { "s2", "s3", "s1" }, new[] { Clip(1), Clip(2), Clip(3) });
		Level.Drag(Play.At("Dispenser 1"), -4, 0);
		int left = AtDispenser(1);
		Assert.True(left > 0);
		// After a drag takes a sugar away, this click puts exactly one more at dispenser 1.
		Program.Run("mouse -12.9 7.5", "click");
		Assert.Equal(left + 1, AtDispenser(1));
		Program.Run("wait 11.3");
		// After level 2 arrives, dispenser 4 supplies s4.
		Assert.Equal("s4", Clip(4));
	}

	[Fact]
	public void MoleculesAreBuiltAndMatched()
	{
		Level.Start(1);
		Level.BuildYellowBlue();
		Assert.Equal("THIS SUGAR FIGHTS/PSEUDOMONAS AERUGINOSA", Level.Texts);
		// A green indicator marks a chain that matches a pathogen.
		Assert.Equal(1f, Level.Indicator.g);
		Assert.Equal(0f, Level.Indicator.r);
		Assert.Single(Level.All<line>());

		// Dropping a dispenser 3 sugar 2.5 units left of the chain's first sugar changes the
		// match.
		Level.Drag(Play.At("Dispenser 3"), Level.Molecule.sugars[0].transform.position.x - 2.5f, 0);
		Assert.Equal("THIS SUGAR FIGHTS/SHIGA TOXIN 2", Level.Texts);

		Level.Drag(Play.At("Dispenser 2"), -8.7f, 0);
		Assert.Equal(4, Level.Molecule.sugars.Count);
		// A fourth sugar matches nothing, so the captions read "/" and the indicator is hidden.
		Assert.Equal("/", Level.Texts);
		Assert.Equal(0f, Level.Indicator.a);

		int sugars = Level.All<Sugar>().Length;
		Level.Drag(Play.At("Dispenser 1"), 6, 8);
		Program.Run("frames 1");
		Assert.Equal(sugars + 1, Level.All<Sugar>().Length);
		// The total grows by exactly one, and no sugar is left beyond x 5.
		Assert.DoesNotContain(Level.All<Sugar>(), s => s.transform.position.x > 5);
	}

	[Fact]
	public void MatchedMoleculeFiresAtItsPathogen()
	{
		// The returned output collects the log lines checked below.
		var output = Level.Start(1);
		Level.BuildYellowBlue();
		PathogenController target = Level.All<PathogenController>().Single();
		GameObject bacterium = target.gameObject;
		Level.Drag(Level.Molecule.sugars[0].transform.position, 10, 0);
		Assert.Contains("Shoot! 5", output.ToString());
		Assert.Contains("play Blaster", output.ToString());
		// A hit swaps the pathogen's controller for a Death component and scores 2.
		Assert.Null(bacterium.GetComponent<PathogenController>());
		Assert.NotNull(bacterium.GetComponent("Death"));
		Assert.Equal(2, Play.Get<ScoreController>("GameController").currentScore);
		Assert.Equal("2", Level.All<TextFloater>().Single().text);
		Assert.Equal(4, Play.Get<LevelController>("GameController").tutorial);
		Assert.Single(Level.All<Shot>());
		Assert.Single(Level.All<line>());

		Program.Run("wait 1");
		// One second later the chain is emptied and the bacterium fades.
		Assert.Empty(Level.Molecule.sugars);
		Assert.Equal("/", Level.Texts);
		Assert.Equal(0f, Level.Indicator.a);
		Assert.NotEmpty(Level.All<ShotFragment>());
		Assert.True(bacterium.GetComponent<tk2dSprite>().color.a < 0.5f);

		Program.Run("wait 1.1");
		Assert.Empty(Level.All<TextFloater>());
		Program.Run("wait 2.7");
		// The bacterium is destroyed 4.8 s after the hit.
		Assert.True(bacterium == null);
	}

	[Fact]
	public void ShotPastTheEdgeIsRemoved()
	{
		Level.Start(1);
		Shot shot = ((GameObject)Object.Instantiate(Play.Get<Blaster>("Blaster").shotPrefab)).GetComponent<Shot>();
		// A shot sent from x 14 towards x 20 at speed 2 still exists at 0.4 s and is removed by
		// 0.7 s.
		shot.SetDirection(new Vector3(14, 0, 0), new Vector3(20, 0, 0));
		shot.speed = 2;
		Program.Run("wait 0.4");
		Assert.True(shot != null);
		Assert.NotEmpty(Level.All<ShotFragment>());
		Program.Run("wait 0.3");
		Assert.True(shot == null);
	}

	[Fact]
	public void HudShowsLevelAndScoreAndCaptionsFade()
	{
		Level.Start(1);
		Program.Run("frames 5");
		// After 5 frames the HUD shows level, score and high score on three lines.
		Assert.Equal("LEVEL: 1\nSCORE: 0\nHIGH SCORE: 0", Play.Get<tk2dTextMesh>("Score").committedText);
		tk2dTextMesh[] captions = Play.Get<SugarTypeText>("Sugar Type Text").text;
		Program.Run("wait 1.2");
		// By 1.2 s the first caption has faded while the rest are still shown; by 2.7 s all have
		// faded and caption 3 rests at x -10.
		Assert.Equal(0f, captions[0].color.a);
		Assert.All(captions.Skip(1), c => Assert.Equal(1f, c.color.a));
		Assert.True(captions[1].transform.position.x > -10);
		Program.Run("wait 1.5");
		Assert.All(captions, c => Assert.Equal(0f, c.color.a));
		Assert.Equal(-10f, captions[3].transform.position.x);
		Program.Run("send Sugar Type Text SwitchTextOn 3", "wait 0.5");
		// SwitchTextOn 3 brings back caption 3 only.
		Assert.True(captions[3].color.a > 0.4f);
		Assert.Equal(0f, captions[4].color.a);

		Play.Get<ScoreController>("GameController").currentScore = 6;
		Program.Run("wait 0.2");
		// Raising the score to 6 also lifts the displayed high score.
		Assert.Equal("LEVEL: 1\nSCORE: 6\nHIGH SCORE: 6", Play.Get<tk2dTextMesh>("Score").committedText);
	}
}
