/*
 * Runs the game under xUnit. Put and Throw write piece state, the dice result and the game mode
 * straight into the static game fields, so single moves are tested without random throws. Other
 * tests let the engine play whole games. The engine lists, LudoGame's statics and PlayerPrefs are
 * shared between tests, so parallel runs are turned off and every test builds a fresh scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the start's game scene and runs it through the engine stand-in's frames.
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// AudioSource prints each clip as a [sound] line to Console.Out, which this writer
		// collects; standard error, where print writes, is dropped.
		Console.SetOut(this.output);
		Console.SetError(TextWriter.Null);
	}

	static LudoGame Start(params int[] seats)
	{
		LudoGame game = LudoScene.Build(seats);
		// Objects made during a frame's Start calls only start in the following frame, so the
		// second frame also starts clones made in the first.
		Frames(2);
		return game;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame(LudoScene.Frame);
	}

	static void RunUntil(Func<bool> done)
	{
		// At most 100000 frames, so a game that never ends fails the assertion instead of hanging.
		for (int i = 0; i < 100000 && !done(); i++)
			Engine.Frame(LudoScene.Frame);
		Assert.True(done());
	}

	static piece1 Piece(GameObject piece) => (piece1)piece.GetComponent(typeof(piece1));

	static Dice Dice => (Dice)GameObject.Find("dice").GetComponent(typeof(Dice));

	// Sets a piece on its track at a road (the house from road 40), as earlier moves would have left it.
	static piece1 Put(GameObject piece, int road)
	{
		piece1 p = Piece(piece);
		(p.pMode, p.road) = (road >= 40 ? 2 : 1, road);
		LudoGame.Occupancy[p.GetField(road)] = int.Parse(piece.tag.Substring(1));
		return p;
	}

	static void Throw(int player, int number)
	{
		(LudoGame.turn, LudoGame.diceNo, LudoGame.gameMode) = (player, number, 3);
	}

	static LudoGame PlayToWinner()
	{
		LudoGame game = Start(2, 2, 2, 2, 1);
		RunUntil(() => LudoGame.winner != 0);
		return game;
	}

	[Fact]
	public void MatchStartsWithTheSeatedPlayersPiecesOnTheirBases()
	{
		LudoGame game = Start(1, 2, 0, 2, 4);
		Assert.Null(GameObject.Find("setup"));
		Assert.Equal((4, 4), (LudoGame.turn, LudoGame.gameMode));
		Assert.Empty(GameObject.FindGameObjectsWithTag("P3"));
		foreach ((GameObject[] pieces, string[] bases) in new[] { (game.p1pieces, game.p1base), (game.p2pieces, game.p2base), (game.p4pieces, game.p4base) })
			for (int k = 1; k <= 4; k++)
			{
				Assert.Equal(0, Piece(pieces[k - 1]).pMode);
				Assert.Equal(GameObject.Find(bases[k]).transform.position, pieces[k - 1].transform.position);
			}
	}

	[Fact]
	public void HumanClickOnTheDiceThrowsIt()
	{
		Start(1, 2, 0, 0, 1);
		Assert.True(Dice.Player1Button.activeSelf);
		GameObject.Find("dice").SendMessage("OnMouseUp");
		RunUntil(() => !Dice.count);
		Assert.InRange(LudoGame.diceNo, 1, 6);
		Assert.Contains("[sound] diceSound", this.output.ToString());
		if (LudoGame.diceNo == 6)
			Assert.Equal((1, 3), (LudoGame.turn, LudoGame.gameMode));
		else
		{
			// No move: a click within the half-second before the turn passes throws nothing.
			GameObject.Find("dice").SendMessage("OnMouseUp");
			Assert.Equal((1, false), (LudoGame.turn, Dice.count));
			Frames(5);
			Assert.Equal((2, 4), (LudoGame.turn, LudoGame.gameMode));
		}
	}

	[Fact]
	public void HumanClickOnAPieceMovesItWhenItCan()
	{
		LudoGame game = Start(1, 2, 0, 0, 1);
		// A five cannot take a piece off its base, and player 2's piece is not player 1's to move,
		// so neither click changes Occupancy or plays a sound.
		Throw(1, 5);
		game.p1pieces[0].SendMessage("OnMouseUp");
		Throw(1, 6);
		game.p2pieces[0].SendMessage("OnMouseUp");
		Assert.Equal(0, LudoGame.Occupancy.Sum());
		Assert.DoesNotContain("pieceSound", this.output.ToString());
		game.p1pieces[0].SendMessage("OnMouseUp");
		// The six moves the piece to its start field 1, and player 1 keeps the turn.
		Assert.Equal((1, 1, 4), (Piece(game.p1pieces[0]).pMode, LudoGame.Occupancy[1], LudoGame.gameMode));
		Assert.Equal(GameObject.Find("1").transform.position, game.p1pieces[0].transform.position);
		Assert.Contains("[sound] pieceSound", this.output.ToString());
		Assert.Equal(1, LudoGame.turn);
	}

	[Fact]
	public void PiecesLeaveTheBaseOnASixOnlyAndNeverOntoAnOwnPiece()
	{
		LudoGame game = Start(1, 1, 0, 0, 1);
		piece1 home = Piece(game.p1pieces[0]);
		Assert.False(home.CanIMove(5, 1));
		Assert.True(home.CanIMove(6, 1));
		piece1 out1 = Put(game.p1pieces[1], 0);
		// Road 0 is field 1, the field a six would leave onto, so the base piece is blocked.
		Assert.False(home.CanIMove(6, 1));
		Put(game.p1pieces[2], 3);
		// From road 0 a three lands on the own piece at road 3, while a four passes it.
		Assert.False(out1.CanIMove(3, 1));
		Assert.True(out1.CanIMove(4, 1));
	}

	[Fact]
	public void PiecesPassOtherHousesAndEnterTheirOwnByExactCount()
	{
		LudoGame game = Start(1, 0, 1, 0, 1);
		piece1 runner = Put(game.p1pieces[0], 8);
		Throw(1, 4);
		// Road 8 is field 9; four steps skip fields 11 to 14, player 2's house, and reach field
		// 17.
		runner.Click(1);
		Assert.Equal((0, 1, 12), (LudoGame.Occupancy[9], LudoGame.Occupancy[17], runner.road));
		Assert.Equal(3, LudoGame.turn);
		piece1 last = Put(game.p3pieces[0], 38);
		// Road 38 plus six is 44, past the last house field at road 43; a four gives road 42,
		// house field 27.
		Assert.False(last.CanIMove(6, 3));
		Throw(3, 4);
		last.Click(3);
		Assert.Equal((2, 3), (last.pMode, LudoGame.Occupancy[27]));
		Assert.False(last.CanIMove(1, 3));
	}

	[Fact]
	public void ACaptureSendsTheOpponentBackToItsBaseSlot()
	{
		LudoGame game = Start(1, 1, 0, 0, 1);
		// Player 2 starts at field 15, so its road 34 wraps to field 5, where the hunter lands
		// from field 3 with a two.
		piece1 hunter = Put(game.p1pieces[0], 2), prey = Put(game.p2pieces[2], 34);
		Throw(1, 2);
		hunter.Click(1);
		Assert.Equal((0, 0), (prey.pMode, prey.road));
		Assert.Equal(GameObject.Find(game.p2base[3]).transform.position, prey.transform.position);
		Assert.Equal((0, 1), (LudoGame.Occupancy[3], LudoGame.Occupancy[5]));
	}

	[Fact]
	public void TheCpuPrefersACaptureOverAPlainMove()
	{
		LudoGame game = Start(2, 1, 0, 0, 2);
		Put(game.p1pieces[0], 30);
		Put(game.p1pieces[1], 2);
		piece1 prey = Put(game.p2pieces[0], 34);
		Throw(1, 2);
		((CPU)GameObject.Find("CPU").GetComponent(typeof(CPU))).SelectPiece();
		// Both player 1 pieces can move; the capture on field 5 outweighs moving the piece at road
		// 30.
		Assert.Equal((4, 0), (Piece(game.p1pieces[1]).road, prey.pMode));
	}

	[Fact]
	public void RethrowNeedsFiveGems()
	{
		Start(1, 2, 0, 0, 1);
		PlayerPrefs.SetInt("tgemes", 0);
		GameObject.Find("dice").SendMessage("nextt");
		Assert.False(Dice.count);
		PlayerPrefs.SetInt("tgemes", 5);
		GameObject.Find("dice").SendMessage("nextt");
		Assert.True(Dice.count);
		Assert.Equal(0, PlayerPrefs.GetInt("tgemes"));
	}

	[Fact]
	public void FourCpusPlayToAWinnerWhoseHouseIsFull()
	{
		LudoGame game = PlayToWinner();
		// The first house field of each player, which GetField gives at road 40.
		int house = new[] { 0, 53, 11, 25, 39 }[LudoGame.winner];
		Assert.All(Enumerable.Range(house, 4), f => Assert.Equal(LudoGame.winner, LudoGame.Occupancy[f]));
		Assert.Contains("[sound] winSound", this.output.ToString());
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void AfterAWinTheCameraFliesToTheWinnerAndTheMenuButtonLeaves()
	{
		PlayToWinner();
		Transform camera = GameObject.Find("camera").transform, figure = GameObject.Find("figure" + LudoGame.winner).transform;
		RunUntil(() => Vector3.Distance(camera.position, figure.position) <= 8);
		Assert.NotEqual(0, figure.eulerAngles.y);
		GUI.clicked = "mainmenu";
		Frames(1);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Null(GameObject.Find("game"));
	}

	[Fact]
	public void TheCameraPivotTurnsToThePlayerOnTurn()
	{
		Start(1, 1, 1, 1, 3);
		Frames(10);
		// Player 3's pivot angle is 180, and ten frames are one second of turning.
		Assert.InRange(GameObject.Find("campivot").transform.localEulerAngles.y, 150, 180);
	}
}
