/*
 * Rolls the die for humans and the CPU and turns the result into the next game step. OnMouseUp
 * (human) or CPUDice (CPU) picks drop and sets count. Update then spins the die, after which
 * SetDice shows the face, stores diceNo, uses up a throw and calls ChangeMode. ChangeMode enters
 * selection mode when some piece can move, grants another throw, or passes the turn through
 * LudoGame.ChangePlayer.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Dice : MonoBehaviour
{
	/// <summary>
	/// Current roll, 1 to 6, because Random.Range with int arguments excludes the upper bound 7.
	/// </summary>
	[NonSerialized]
	public static int drop;

	public float counter;

	public bool count;

	public LudoGame gameScript;

	public CPU cpuScript;

	public setup SetUp;

	public AudioClip diceSound;

	public GameObject Player1Button;

	public GameObject Player2Button;

	public GameObject Player3Button;

	public GameObject Player4Button;

	public Dice()
	{
	}

	public virtual void Start()
	{
		this.Player1Button.SetActive(false);
		this.Player2Button.SetActive(false);
		this.Player3Button.SetActive(false);
		this.Player4Button.SetActive(false);
		this.gameScript = (LudoGame)GameObject.Find("game").GetComponent(typeof(LudoGame));
		this.cpuScript = (CPU)GameObject.Find("CPU").GetComponent(typeof(CPU));
	}
    public virtual void Update()
    {
        if (this.gameScript.players[LudoGame.turn] == 1)
        {
            this.Player1Button.SetActive(true);
        }
        else if (this.gameScript.players[LudoGame.turn] == 2)
        {
            this.Player1Button.SetActive(false);
        }

        print(LudoGame.throwNo);
        if (this.count)
        {
            // counter grows by 10 per second, so the spin lasts about one second before reaching
            // 10.
            this.counter += 10 * Time.deltaTime;
            this.transform.Rotate(1000 * Time.deltaTime, 1000 * Time.deltaTime, 1000 * Time.deltaTime);
            if (this.counter >= 10)
            {
                this.counter = 0;
                this.count = false;
                this.gameScript.DiceSound();
                this.SetDice();
            }
        }
    }

	public virtual void OnMouseUp()
	{
		// Human rolls need throw mode, no winner, a human seat and no roll already spinning.
		if (LudoGame.gameMode == 4 && LudoGame.winner == 0 && this.gameScript.players[LudoGame.turn] == 1 && !this.count)
		{
			Dice.drop = UnityEngine.Random.Range(1, 7);
			this.count = true;
		}
	}

	public virtual void CPUDice()
	{
		if (!this.count)
		{
			Dice.drop = UnityEngine.Random.Range(1, 7);
			this.count = true;
			this.Player1Button.SetActive(false);
			this.Player2Button.SetActive(false);
			this.Player3Button.SetActive(false);
			this.Player4Button.SetActive(false);
		}
	}

	public virtual void SetDice()
	{
		switch (Dice.drop)
		{
		// Each value gets a fixed orientation; the angles depend on how the die model's faces are
		// laid out.
		case 2:
		{
			this.transform.eulerAngles = new Vector3(90, 45, 0);
			break;
		}
		case 1:
		{
			this.transform.eulerAngles = new Vector3(0, 135, 180);
			break;
		}
		case 3:
		{
			this.transform.eulerAngles = new Vector3(0, 45, -90);
			break;
		}
		case 4:
		{
			this.transform.eulerAngles = new Vector3(0, 45, 90);
			break;
		}
		case 5:
		{
			this.transform.eulerAngles = new Vector3(-90, 45, 0);
			break;
		}
		case 6:
		{
			this.transform.eulerAngles = new Vector3(0, 135, 0);
			break;
		}
		}
		LudoGame.diceNo = Dice.drop;
		LudoGame.throwNo--;
		this.ChangeMode();
	}

	public virtual void ChangeMode()
	{
		if (this.CheckForMove())
		{
			LudoGame.gameMode = 3;
			this.cpuScript.isSelect = false;
		}
		else
		{
			// A 6 with no movable piece still earns one more throw.
			if (LudoGame.diceNo == 6)
			{
				LudoGame.throwNo = 1;
			}
			if (LudoGame.throwNo > 0)
			{
				this.cpuScript.isThrow = false;
				this.cpuScript.isSelect = false;
			}
			else if (this.gameScript.players[LudoGame.turn] == 1)
			{
				// On a human seat, gameMode 0 blocks further rolls, since OnMouseUp needs 4,
				// during the half-second pause before DelayedChangePlayer passes the turn.
				LudoGame.throwNo = 1;
				LudoGame.gameMode = 0;
				this.cpuScript.isThrow = false;
				this.cpuScript.isSelect = false;
				this.Invoke("DelayedChangePlayer", 0.5f);
			}
			else if (this.gameScript.players[LudoGame.turn] == 2)
			{
				this.gameScript.ChangePlayer();
			}
		}
	}

	public virtual void DelayedChangePlayer()
	{
		this.gameScript.ChangePlayer();
	}

	public virtual void nextt()
	{
		// Extra roll paid from the "tgemes" count in PlayerPrefs. It needs at least 5 and no roll
		// spinning, then deducts 5.
		if (!this.count && PlayerPrefs.GetInt("tgemes") >= 5)
		{
			Dice.drop = UnityEngine.Random.Range(1, 7);
			LudoGame.throwNo--;
			this.count = true;
			PlayerPrefs.SetInt("tgemes", PlayerPrefs.GetInt("tgemes") - 5);
		}
	}

	public virtual bool CheckForMove()
	{
		int num = 0;
		GameObject[] array = null;
		switch (LudoGame.turn)
		{
		case 1:
		{
			array = GameObject.FindGameObjectsWithTag("P1");
			num = 1;
			break;
		}
		case 2:
		{
			array = GameObject.FindGameObjectsWithTag("P2");
			num = 2;
			break;
		}
		case 3:
		{
			array = GameObject.FindGameObjectsWithTag("P3");
			num = 3;
			break;
		}
		case 4:
		{
			array = GameObject.FindGameObjectsWithTag("P4");
			num = 4;
			break;
		}
		}
		// Returns true as soon as any of the current player's tagged pieces reports it can move by
		// drop.
		foreach (GameObject gameObject in array)
		{
			if (((piece1)gameObject.GetComponent(typeof(piece1))).CanIMove(Dice.drop, num))
			{
				return true;
			}
		}
		return false;
	}

	public virtual void Main()
	{
	}
}
