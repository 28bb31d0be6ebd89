/*
 * Tests how SugarStructure places sugars on its grid and matches a structure against the
 * recognized templates. Each test builds Sugar objects and their links directly, without the host.
 * The assembly attribute runs every test class in this assembly one at a time, since they share
 * the prefs file, the console output and singleton instances.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SugarStructureTests
{
	/// <summary>
	/// The type numbers these tests give Sugar for each shape and colour.
	/// </summary>
	const int YellowCircle = 1, BlueCircle = 2, YellowSquare = 3, RedTriangle = 4, BlueSquare = 5, GreenCircle = 7;

	static Sugar NewSugar(int type, int x = 0, int y = 0)
	{
		// Makes a sugar on its own GameObject at the given grid place. It is not added to any
		// structure.
		Sugar s = new GameObject("Sugar").AddComponent<Sugar>();
		s.type = type;
		s.gridx = x;
		s.gridy = y;
		return s;
	}

	static void Link(Sugar a, Sugar b)
	{
		// Links go both ways, so a walk along connectedSugars can start from either sugar.
		a.connectedSugars.Add(b);
		b.connectedSugars.Add(a);
	}

	static SugarStructure Recognized(int id)
	{
		// Picks a template by its equalToStructure id, or gives null when there is none.
		return SugarStructure.createRecognizedStructures().Find(s => s.equalToStructure == id);
	}

	[Fact]
	public void FirstSugarAtOriginThenRightLeftDown()
	{
		SugarStructure ss = new SugarStructure();
		Sugar first = NewSugar(YellowCircle), right = NewSugar(BlueCircle), left = NewSugar(BlueCircle);
		// With no parent the first sugar goes to (0, 0). Children of it then take the right side
		// (1, 0) before the left (-1, 0).
		Assert.True(ss.addSugarTo(first, null));
		Assert.True(ss.addSugarTo(right, first));
		Assert.True(ss.addSugarTo(left, first));
		Assert.Equal(new[] { 0, 0, 1, 0, -1, 0 }, new[] { first.gridx, first.gridy, right.gridx, right.gridy, left.gridx, left.gridy });

		// The parent need not be listed: only the taken places count.
		SugarStructure sides = new SugarStructure();
		sides.sugars.Add(NewSugar(BlueCircle, 1, 0));
		sides.sugars.Add(NewSugar(BlueCircle, -1, 0));
		Sugar down = NewSugar(BlueCircle);
		// The parent is at (0, 0) with both of its sides taken in the list, so the new sugar goes
		// below to (0, -1).
		Assert.True(sides.addSugarTo(down, NewSugar(YellowCircle)));
		Assert.Equal(new[] { 0, -1 }, new[] { down.gridx, down.gridy });
	}

	[Fact]
	public void ShapeRulesPickTheFirstSide()
	{
		SugarStructure ss = new SugarStructure();
		Sugar circle = NewSugar(YellowCircle), triangle = NewSugar(RedTriangle);
		ss.addSugarTo(circle, null);
		ss.addSugarTo(triangle, circle);
		// A triangle on a circle goes below it, while a square on a triangle and a green circle on
		// a green circle go above it.
		Assert.Equal(new[] { 0, -1 }, new[] { triangle.gridx, triangle.gridy });

		ss = new SugarStructure();
		Sugar onTriangle = NewSugar(BlueSquare);
		ss.addSugarTo(triangle, null);
		ss.addSugarTo(onTriangle, triangle);
		Assert.Equal(new[] { 0, 1 }, new[] { onTriangle.gridx, onTriangle.gridy });

		ss = new SugarStructure();
		Sugar green = NewSugar(GreenCircle), onGreen = NewSugar(GreenCircle);
		ss.addSugarTo(green, null);
		ss.addSugarTo(onGreen, green);
		Assert.Equal(new[] { 0, 1 }, new[] { onGreen.gridx, onGreen.gridy });
	}

	[Fact]
	public void SugarWithAllSidesTakenIsRefused()
	{
		SugarStructure ss = new SugarStructure();
		Sugar centre = NewSugar(YellowCircle);
		ss.sugars.Add(centre);
		foreach (int[] p in new[] { new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 } })
			ss.sugars.Add(NewSugar(BlueCircle, p[0], p[1]));
		// With all four neighbours of the centre taken, nothing can be added, and the refused
		// sugar is not put in the list, leaving 5.
		Assert.False(ss.canAddSugar(centre));
		Assert.False(ss.addSugarTo(NewSugar(BlueCircle), centre));
		Assert.Equal(5, ss.sugars.Count);
	}

	[Fact]
	public void CompareMatchesChainsAndBranches()
	{
		SugarStructure chain = new SugarStructure();
		Sugar yellow = NewSugar(YellowCircle), blue = NewSugar(BlueCircle);
		Link(yellow, blue);
		chain.sugars.Add(yellow);
		chain.sugars.Add(blue);
		// A yellow circle linked to a blue circle matches template 5.
		Assert.True(chain.compare(Recognized(5)));

		// Three green circles and a blue square round a green circle, one more square on that one.
		SugarStructure branched = new SugarStructure();
		Sugar hub = NewSugar(GreenCircle), square = NewSugar(BlueSquare);
		branched.sugars.Add(hub);
		Link(hub, NewSugar(GreenCircle));
		Link(hub, NewSugar(GreenCircle));
		Link(hub, square);
		Link(square, NewSugar(BlueSquare));
		// Only the hub is listed, so the match is asserted to reach the other sugars through their
		// links to it.
		Assert.True(branched.compare(Recognized(4)));
	}

	[Fact]
	public void WrongTypeOrExtraSugarMatchesNothing()
	{
		List<SugarStructure> recognized = SugarStructure.createRecognizedStructures();
		SugarStructure wrong = new SugarStructure();
		Sugar yellow = NewSugar(YellowCircle);
		Link(yellow, NewSugar(YellowSquare));
		wrong.sugars.Add(yellow);

		SugarStructure extra = new SugarStructure();
		Sugar root = NewSugar(YellowCircle), end = NewSugar(BlueCircle);
		Link(root, end);
		Link(end, NewSugar(BlueCircle));
		extra.sugars.Add(root);

		// Two yellow circles on a blue circle: one template branch may stand for one of them only.
		SugarStructure twins = new SugarStructure();
		Sugar centre = NewSugar(BlueCircle);
		Link(centre, NewSugar(YellowCircle));
		Link(centre, NewSugar(YellowCircle));
		twins.sugars.Add(centre);

		// A wrong type, an extra sugar at the end of a chain or two sugars for one branch are each
		// asserted to match no template at all.
		Assert.DoesNotContain(recognized, r => wrong.compare(r) || extra.compare(r) || twins.compare(r));
		// An empty structure does not match even the first template.
		Assert.False(new SugarStructure().compare(recognized[0]));
	}
}
