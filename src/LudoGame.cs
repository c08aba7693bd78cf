/*
 * Holds the match state and turn flow. Dice, CPU and the camera scripts read and write its static
 * fields (turn, gameMode, diceNo, throwNo, Occupancy, winner) directly. Awake copies seat types
 * and the starting turn from the setup object; Start then creates the pieces and destroys that
 * object. gameMode 4 waits for a throw and 3 for a piece choice; ChangeMode and ChangePlayer
 * return to 4 and clear the CPU flags. Update checks for a winner each frame and loads scene 4
 * once one is found.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LudoGame : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static int[] p1start = new int[5];

	[NonSerialized]
	public static int[] p2start = new int[5];

	[NonSerialized]
	public static int[] p3start = new int[5];

	[NonSerialized]
	public static int[] p4start = new int[5];

	/// <summary>
	/// Seat type by player number 1 to 4, with index 0 unused: 1 is a human and 2 the CPU. Any
	/// other value gets no pieces and is skipped when the turn passes.
	/// </summary>
	public int[] players;

	public GameObject Player1PieceTemplate;

	public GameObject Player2PieceTemplate;

	public GameObject Player3PieceTemplate;

	public GameObject Player4PieceTemplate;

	[NonSerialized]
	public static int turn;

	/// <summary>
	/// Owner, by player number, of each of the 57 board fields. CheckForWinner reads four fields
	/// per player from it.
	/// </summary>
	[NonSerialized]
	public static int[] Occupancy;

	[NonSerialized]
	public static int gameMode;

	public string[] p1base;

	public string[] p2base;

	public string[] p3base;

	public string[] p4base;

	[NonSerialized]
	public static int diceNo;

	/// <summary>
	/// Throws left in the current turn. SetDice decrements it, and a 6 or CheckThrowNo sets it back
	/// to 1.
	/// </summary>
	[NonSerialized]
	public static int throwNo;

	[NonSerialized]
	public static UnityScript.Lang.Array moveList;

	[NonSerialized]
	public static GameObject selection;

	[NonSerialized]
	public static Vector3 startPos;

	[NonSerialized]
	public static int cmove;

	[HideInInspector]
	public float counter;

	public GameObject[] p1pieces;

	public GameObject[] p2pieces;

	public GameObject[] p3pieces;

	public GameObject[] p4pieces;

	public GameObject btn;

	public Dice diceScript;

	public CPU cpuScript;

	public GUISkin ludoSkin;

	[NonSerialized]
	public static int winner;

	public AudioClip pieceSound;

	public AudioClip diceSound;

	public AudioClip winSound;

	public LudoGame()
	{
	}

	/// <summary>
	/// Awake runs before any Start, so setup is read here before Start destroys it.
	/// </summary>
	public virtual void Awake()
	{
		setup setup = (setup)GameObject.Find("setup").GetComponent(typeof(setup));
		this.players[1] = setup.p1set;
		this.players[2] = setup.p2set;
		this.players[3] = setup.p3set;
		this.players[4] = setup.p4set;
		LudoGame.turn = setup.gTurn;
		LudoGame.winner = 0;
		LudoGame.Occupancy = new int[57];
	}

	public virtual void Start()
	{
		this.diceScript = (Dice)GameObject.Find("dice").GetComponent(typeof(Dice));
		this.cpuScript = (CPU)GameObject.Find("CPU").GetComponent(typeof(CPU));
		this.CreatePlayers();
		this.CheckThrowNo(LudoGame.turn);
		LudoGame.gameMode = 4;
		this.cpuScript.isThrow = false;
		this.cpuScript.isSelect = false;
		UnityEngine.Object.Destroy(GameObject.Find("setup"));
	}

	public virtual void Update()
	{
		if (LudoGame.winner == 0)
		{
			this.CheckForWinner();
		}
		if (LudoGame.winner != 0)
		{
			Application.LoadLevel(4);
		}
	}

	public virtual void CreatePlayers()
	{
		Vector3 vector = default(Vector3);
		GameObject gameObject = null;
		if (this.players[1] == 1 || this.players[1] == 2)
		{
			this.p1pieces = new GameObject[4];
			int num2 = 1;
			// Uses base slots 1 to 4, so each pXbase array needs five names. Piece n is stored at
			// index n - 1 and gets baseField n.
			while (num2 <= 4)
			{
				vector = GameObject.Find(this.p1base[num2]).transform.position;
				gameObject = (GameObject)UnityEngine.Object.Instantiate(this.Player1PieceTemplate, vector, Quaternion.identity);
				LudoGame.p1start[num2] = 1;
				this.p1pieces[num2 - 1] = gameObject;
				((piece1)gameObject.GetComponent(typeof(piece1))).baseField = num2;
				num2++;
			}
		}
		if (this.players[2] == 1 || this.players[2] == 2)
		{
			this.p2pieces = new GameObject[4];
			int num3 = 1;
			while (num3 <= 4)
			{
				vector = GameObject.Find(this.p2base[num3]).transform.position;
				gameObject = (GameObject)UnityEngine.Object.Instantiate(this.Player2PieceTemplate, vector, Quaternion.identity);
				LudoGame.p2start[num3] = 1;
				this.p2pieces[num3 - 1] = gameObject;
				((piece1)gameObject.GetComponent(typeof(piece1))).baseField = num3;
				num3++;
			}
		}
		if (this.players[3] == 1 || this.players[3] == 2)
		{
			this.p3pieces = new GameObject[4];
			int num4 = 1;
			while (num4 <= 4)
			{
				vector = GameObject.Find(this.p3base[num4]).transform.position;
				gameObject = (GameObject)UnityEngine.Object.Instantiate(this.Player3PieceTemplate, vector, Quaternion.identity);
				LudoGame.p3start[num4] = 1;
				this.p3pieces[num4 - 1] = gameObject;
				((piece1)gameObject.GetComponent(typeof(piece1))).baseField = num4;
				num4++;
			}
		}
		if (this.players[4] == 1 || this.players[4] == 2)
		{
			this.p4pieces = new GameObject[4];
			int num5 = 1;
			while (num5 <= 4)
			{
				vector = GameObject.Find(this.p4base[num5]).transform.position;
				gameObject = (GameObject)UnityEngine.Object.Instantiate(this.Player4PieceTemplate, vector, Quaternion.identity);
				LudoGame.p4start[num5] = 1;
				this.p4pieces[num5 - 1] = gameObject;
				((piece1)gameObject.GetComponent(typeof(piece1))).baseField = num5;
				num5++;
			}
		}
	}

	public virtual void ChangeMode()
	{
		// A 6 grants one more throw and shows the roll buttons again.
		if (LudoGame.diceNo == 6)
		{
			this.diceScript.Player1Button.SetActive(true);
			LudoGame.gameMode = 4;
			this.cpuScript.isThrow = false;
			this.cpuScript.isSelect = false;
			LudoGame.throwNo = 1;
			this.btn.SetActive(true);
		}
		else
		{
			LudoGame.gameMode = 4;
			this.cpuScript.isThrow = false;
			this.cpuScript.isSelect = false;
		}
	}

	public virtual void ChangePlayer()
	{
		int num = 0;
		// Walks the seats after the current one, wrapping past 4. From turn 3 it tries 4, 1, 2 and
		// then 3 itself, so the turn stays put when no other seat is active.
		for (int i = 1; i < 5; i++)
		{
			num = LudoGame.turn;
			num += i;
			if (num > 4)
			{
				num -= 4;
			}
			if (this.players[num] == 1 || this.players[num] == 2)
			{
				LudoGame.turn = num;
				this.CheckThrowNo(num);
				break;
			}
		}
		LudoGame.gameMode = 4;
		this.cpuScript.isThrow = false;
		this.cpuScript.isSelect = false;
	}

	public virtual void CheckThrowNo(int player)
	{
		int num = 0;
		string text = null;
		switch (player)
		{
		case 1:
		{
			text = "P1";
			break;
		}
		case 2:
		{
			text = "P2";
			break;
		}
		case 3:
		{
			text = "P3";
			break;
		}
		case 4:
		{
			text = "P4";
			break;
		}
		}
		foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag(text))
		{
			if (((piece1)gameObject.GetComponent(typeof(piece1))).pMode == 1)
			{
				num++;
			}
		}
		// Both branches set throwNo to 1, so each turn starts with one throw whatever the count of
		// pMode 1 pieces.
		if (num == 0)
		{
			LudoGame.throwNo = 1;
		}
		else
		{
			LudoGame.throwNo = 1;
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = this.ludoSkin;
		// Scales GUI coordinates from an 800 by 550 layout; on a 1600 by 1100 screen both factors
		// are 2.
		GUI.matrix = Matrix4x4.Scale(new Vector3((float)Screen.width / 800, (float)Screen.height / 550, 1));
		if (LudoGame.winner != 0 && GUI.Button(new Rect(290, 500, 219, 35), string.Empty, "mainmenu"))
		{
			Application.LoadLevel(0);
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void CheckForWinner()
	{
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		int num4 = 0;
		int num5 = 0;
		int num6 = 0;
		// A player wins when four consecutive Occupancy fields all hold its number: 53 to 56 for
		// player 1, 11 to 14 for player 2, 25 to 28 for player 3 and 39 to 42 for player 4.
		// Players are checked in that order, and the first match returns.
		num5 = 53;
		for (int i = 0; i < 4; i++)
		{
			num6 = num5 + i;
			if (LudoGame.Occupancy[num6] == 1)
			{
				num++;
			}
		}
		if (num == 4)
		{
			LudoGame.winner = 1;
			((AudioSource)this.GetComponent(typeof(AudioSource))).PlayOneShot(this.winSound);
			return;
		}
		num5 = 11;
		for (int j = 0; j < 4; j++)
		{
			num6 = num5 + j;
			if (LudoGame.Occupancy[num6] == 2)
			{
				num2++;
			}
		}
		if (num2 == 4)
		{
			LudoGame.winner = 2;
			((AudioSource)this.GetComponent(typeof(AudioSource))).PlayOneShot(this.winSound);
			return;
		}
		num5 = 25;
		for (int k = 0; k < 4; k++)
		{
			num6 = num5 + k;
			if (LudoGame.Occupancy[num6] == 3)
			{
				num3++;
			}
		}
		if (num3 == 4)
		{
			LudoGame.winner = 3;
			((AudioSource)this.GetComponent(typeof(AudioSource))).PlayOneShot(this.winSound);
			return;
		}
		num5 = 39;
		for (int l = 0; l < 4; l++)
		{
			num6 = num5 + l;
			if (LudoGame.Occupancy[num6] == 4)
			{
				num4++;
			}
		}
		if (num4 == 4)
		{
			LudoGame.winner = 4;
			((AudioSource)this.GetComponent(typeof(AudioSource))).PlayOneShot(this.winSound);
		}
	}

public virtual void MoveSound()
	{
		((AudioSource)this.GetComponent(typeof(AudioSource))).PlayOneShot(this.pieceSound);
	}

	public virtual void DiceSound()
	{
		((AudioSource)this.GetComponent(typeof(AudioSource))).PlayOneShot(this.diceSound);
	}

	public virtual void Main()
	{
	}
}
