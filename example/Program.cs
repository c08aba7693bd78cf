// The start: does Unity's part. It builds the game scene in code, runs frames through the engine stand-in,
// reads the human players' clicks as typed lines and prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;

public static class LudoScene
{
	/// <summary>
	/// Seconds of game time per simulated frame. Each Engine.Frame call adds this to Time.time, so
	/// a half-second Invoke lands five frames later.
	/// </summary>
	public const float Frame = 0.1f;

	static GameObject Add(string name, float x, float y, float z)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	// A point on the board at a radius and an angle in degrees (player 1 nearest the camera, then anticlockwise seen from above).
	static GameObject Place(string name, float radius, float angle) => Add(name, radius * MathF.Sin(angle * MathF.PI / 180), 0, -radius * MathF.Cos(angle * MathF.PI / 180));

	// The game scene: seats of players 1 to 4 (0 empty, 1 human, 2 CPU), then who throws first.
	public static LudoGame Build(int[] seats)
	{
		// Clears the scene list, pending Invoke calls, the clock and the level number, so a new
		// build, as in each test, starts without an earlier game's objects.
		Engine.NewScene();
		setup setup = new GameObject("setup").AddComponent<setup>();
		(setup.p1set, setup.p2set, setup.p3set, setup.p4set, setup.gTurn) = (seats[0], seats[1], seats[2], seats[3], seats[4]);
		GameObject game = new GameObject("game");
		game.AddComponent<AudioSource>();
		LudoGame ludo = game.AddComponent<LudoGame>();
		ludo.players = new int[5];
		ludo.btn = new GameObject("btn");
		ludo.ludoSkin = new GUISkin();
		ludo.pieceSound = new AudioClip { name = "pieceSound" };
		ludo.diceSound = new AudioClip { name = "diceSound" };
		ludo.winSound = new AudioClip { name = "winSound" };
		string[][] bases = new string[5][];
		GameObject[] templates = new GameObject[5];
		Transform[] figures = new Transform[5];
		for (int p = 1; p <= 4; p++)
		{
			bases[p] = new string[5];
			// Four base slots per player, named like p1base1, at radius 14 and 13 by turns and 4
			// degrees apart: player 1's lie at -24, -28, -32 and -36 degrees.
			for (int k = 1; k <= 4; k++)
				Place(bases[p][k] = "p" + p + "base" + k, 13 + k % 2, (p - 1) * 90 - 20 - k * 4);
			// Kept out of the scene list, so Find and FindGameObjectsWithTag never return the
			// template itself; the tag Pn is what OnMouseUp and SendHome match pieces by.
			templates[p] = Engine.Prefab("Player" + p + "Piece");
			templates[p].tag = "P" + p;
			// The start field of each player, the first field of its quarter: 1, 15, 29 and 43.
			templates[p].AddComponent<piece1>().sField = (p - 1) * 14 + 1;
			figures[p] = Place("figure" + p, 17, (p - 1) * 90 - 45).transform;
		}
		(ludo.p1base, ludo.p2base, ludo.p3base, ludo.p4base) = (bases[1], bases[2], bases[3], bases[4]);
		(ludo.Player1PieceTemplate, ludo.Player2PieceTemplate, ludo.Player3PieceTemplate, ludo.Player4PieceTemplate) = (templates[1], templates[2], templates[3], templates[4]);
		// Fields 1 to 56: per quarter ten track fields on a ring, then the next player's house towards the middle.
		for (int q = 0; q < 4; q++)
			for (int f = 0; f < 14; f++)
				Place((q * 14 + f + 1).ToString(), f < 10 ? 10 : 19 - f, q * 90 + (f < 10 ? f * 9 : 85.5f));
		Dice dice = new GameObject("dice").AddComponent<Dice>();
		(dice.Player1Button, dice.Player2Button, dice.Player3Button, dice.Player4Button) = (new GameObject("Player1Button"), new GameObject("Player2Button"), new GameObject("Player3Button"), new GameObject("Player4Button"));
		dice.diceSound = ludo.diceSound;
		CPU cpu = new GameObject("CPU").AddComponent<CPU>();
		(cpu.throwDelay, cpu.selectDelay) = (0.5f, 0.5f);
		// A capture first, then entering the house, then a new piece, then the piece furthest on (a track move scores 100 + road).
		(cpu.canEat, cpu.inHouse, cpu.newPiece, cpu.roadValue) = (300, 200, 200, 1);
		// Pivot angle per player, with index 0 unused: a quarter turn further for each next
		// player.
		new GameObject("campivot").AddComponent<campivot>().angles = new int[] { 0, 0, 90, 180, 270 };
		GameObject camera = Add("camera", 0, 25, -25);
		camera.transform.rotation = Quaternion.LookRotation(new Vector3(0, -25, 25));
		CameraFollow follow = camera.AddComponent<CameraFollow>();
		(follow.transArray, follow.dist) = (figures, 8);
		return ludo;
	}
}

public static class Program
{
	static GameObject[][] Pieces(LudoGame game) => new[] { null, game.p1pieces, game.p2pieces, game.p3pieces, game.p4pieces };

	/// <summary>
	/// One line per board state: each seated player's pieces as base, house or their field number,
	/// as in P1: 1 base base base.
	/// </summary>
	static string Board(LudoGame game)
	{
		GameObject[][] pieces = Pieces(game);
		return string.Join("  ", Enumerable.Range(1, 4).Where(p => pieces[p] != null).Select(p => "P" + p + ": " + string.Join(" ", pieces[p].Select(g =>
		{
			piece1 piece = (piece1)g.GetComponent(typeof(piece1));
			return piece.pMode == 0 ? "base" : piece.pMode == 2 ? "house" : piece.GetField(piece.road).ToString();
		}))));
	}

	/// <summary>
	/// Exactly five numbers on the command line replace the seats and the first thrower. Otherwise
	/// a human is player 1 against three CPUs, with player 1 first.
	/// </summary>
	public static void Main(string[] args)
	{
		LudoGame game = LudoScene.Build(args.Length == 5 ? args.Select(int.Parse).ToArray() : new[] { 1, 2, 2, 2, 1 });
		GameObject diceObject = GameObject.Find("dice");
		Dice dice = (Dice)diceObject.GetComponent(typeof(Dice));
		// One frame runs Awake, Start and a first Update before the board is read.
		Engine.Frame(LudoScene.Frame);
		string board = Board(game);
		// turn starts at 0, which no player has, so the first pass announces the turn.
		int thrower = 0, turn = 0;
		Console.WriteLine(board);
		while (LudoGame.winner == 0)
		{
			if (turn != LudoGame.turn)
				Console.WriteLine("Turn: player " + (turn = LudoGame.turn) + (game.players[turn] == 1 ? " (human)" : " (CPU)"));
			// Asks for input only when a human is on turn, the dice is still and no Invoke is
			// pending, so nothing is read while the game hands on by itself.
			if (game.players[turn] == 1 && !dice.count && Engine.invokes.Count == 0)
			{
				bool select = LudoGame.gameMode == 3;
				Console.WriteLine(select ? "Player " + turn + ": type 1-4 to move that piece, r to rethrow (5 gems)" : "Player " + turn + ": press Enter to throw the dice");
				string line = Console.ReadLine();
				// At the end of input only piece choice exits; in throw mode a null line still
				// throws the dice.
				if (line == null && select)
					return;
				if (line == "r")
					diceObject.SendMessage("nextt");
				else if (select && int.TryParse(line, out int n) && n >= 1 && n <= 4)
					Pieces(game)[turn][n - 1].SendMessage("OnMouseUp");
				else
					diceObject.SendMessage("OnMouseUp");
			}
			// The thrower is taken while the dice spins, before the frame in which it stops and
			// the turn may pass.
			bool spinning = dice.count;
			if (spinning)
				thrower = LudoGame.turn;
			Engine.Frame(LudoScene.Frame);
			if (spinning && !dice.count)
				Console.WriteLine("Player " + thrower + " threw " + LudoGame.diceNo);
			// The left side is read before the assignment, so this compares the old board with the
			// new one and prints only a change.
			if (board != (board = Board(game)))
				Console.WriteLine(board);
		}
		Console.WriteLine("Player " + LudoGame.winner + " wins! Level asked for: " + Application.loadedLevel);
		Transform camera = GameObject.Find("camera").transform, figure = GameObject.Find("figure" + LudoGame.winner).transform;
		CameraFollow follow = (CameraFollow)camera.GetComponent(typeof(CameraFollow));
		// Starting one above the follow distance runs at least one frame; the loop stops once the
		// camera is within that distance of the winner's figure.
		for (float distance = follow.dist + 1; distance > follow.dist; )
		{
			Engine.Frame(LudoScene.Frame);
			Console.WriteLine("Camera distance to the winner: " + (distance = Vector3.Distance(camera.position, figure.position)).ToString("0.0"));
		}
		Console.WriteLine("Press Enter for the main menu");
		Console.ReadLine();
		// Stands for clicking the GUI button of style mainmenu, which the next frame's OnGUI sees.
		GUI.clicked = "mainmenu";
		Engine.Frame(LudoScene.Frame);
		Console.WriteLine("Main menu: level asked for: " + Application.loadedLevel + (GameObject.Find("game") == null ? ", game removed" : ""));
	}
}
