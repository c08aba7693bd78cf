/*
 * Drives computer-controlled seats. When the current turn belongs to a seat whose entry in players
 * is 2, Update waits throwDelay seconds and asks Dice to roll. Once Dice has switched gameMode to
 * 3, it waits selectDelay seconds and picks a piece. Dice and LudoGame clear isThrow and isSelect
 * to allow the next action. SelectPiece scores the side's four pieces with GetPieceScore and
 * clicks the best one through piece1.Click.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CPU : UnityEngine.MonoBehaviour
{
	public LudoGame gameScript;

	public Dice diceScript;

	/// <summary>
	/// Seconds waited so far. The throw wait and the select wait share it, and it is reset to 0
	/// after each action.
	/// </summary>
	public float counter;

	public float throwDelay;

	public float selectDelay;

	/// <summary>
	/// Set once the CPU has rolled. Dice.ChangeMode and LudoGame clear it to allow another roll.
	/// </summary>
	public bool isThrow;

	public bool isSelect;

	/// <summary>
	/// Scoring weight for a pMode 0 piece that can come out on a 6. canEat, inHouse and roadValue
	/// are weights used the same way in GetPieceScore.
	/// </summary>
	public int newPiece;

	public int canEat;

	public int inHouse;

	public int roadValue;

	public CPU()
	{
	}

	public virtual void Start()
	{
		this.gameScript = (LudoGame)GameObject.Find("game").GetComponent(typeof(LudoGame));
		this.diceScript = (Dice)GameObject.Find("dice").GetComponent(typeof(Dice));
	}

	public virtual void Update()
	{
		// Rolls only in throw mode (gameMode 4), with no winner and on a CPU seat, and only once
		// until isThrow is cleared.
		if (LudoGame.gameMode == 4 && LudoGame.winner == 0 && this.gameScript.players[LudoGame.turn] == 2 && !this.isThrow)
		{
			if (this.counter >= this.throwDelay)
			{
				this.counter = 0;
				this.diceScript.CPUDice();
				this.isThrow = true;
			}
			else
			{
				this.counter += Time.deltaTime;
			}
		}
		if (LudoGame.gameMode == 3 && this.gameScript.players[LudoGame.turn] == 2 && !this.isSelect)
		{
			if (this.counter >= this.selectDelay)
			{
				this.counter = 0;
				this.SelectPiece();
				this.isSelect = true;
			}
			else
			{
				this.counter += Time.deltaTime;
			}
		}
	}

	public virtual void SelectPiece()
	{
		int[] array = new int[4];
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		switch (LudoGame.turn)
		{
		case 1:
		{
			if (this.gameScript.players[1] == 2)
			{
				for (int i = 0; i < 4; i++)
				{
					array[i] = this.GetPieceScore(this.gameScript.p1pieces[i]);
				}
				for (int j = 0; j < 4; j++)
				{
					// Only a strictly greater score replaces the best, so ties keep the lower
					// index, and index 0 stays chosen when no score is above zero.
					num = array[j];
					if (num > num2)
					{
						num2 = num;
						num3 = j;
					}
				}
				this.isSelect = true;
				((piece1)this.gameScript.p1pieces[num3].GetComponent(typeof(piece1))).Click(1);
			}
			return;
		}
		case 2:
		{
			if (this.gameScript.players[2] == 2)
			{
				for (int k = 0; k < 4; k++)
				{
					array[k] = this.GetPieceScore(this.gameScript.p2pieces[k]);
				}
				for (int l = 0; l < 4; l++)
				{
					num = array[l];
					if (num > num2)
					{
						num2 = num;
						num3 = l;
					}
				}
				this.isSelect = true;
				((piece1)this.gameScript.p2pieces[num3].GetComponent(typeof(piece1))).Click(2);
			}
			return;
		}
		case 3:
		{
			if (this.gameScript.players[3] == 2)
			{
				for (int m = 0; m < 4; m++)
				{
					array[m] = this.GetPieceScore(this.gameScript.p3pieces[m]);
				}
				for (int n = 0; n < 4; n++)
				{
					num = array[n];
					if (num > num2)
					{
						num2 = num;
						num3 = n;
					}
				}
				this.isSelect = true;
				((piece1)this.gameScript.p3pieces[num3].GetComponent(typeof(piece1))).Click(3);
			}
			return;
		}
		case 4:
		{
			if (this.gameScript.players[4] == 2)
			{
				for (int num5 = 0; num5 < 4; num5++)
				{
					array[num5] = this.GetPieceScore(this.gameScript.p4pieces[num5]);
				}
				for (int num6 = 0; num6 < 4; num6++)
				{
					num = array[num6];
					if (num > num2)
					{
						num2 = num;
						num3 = num6;
					}
				}
				this.isSelect = true;
				((piece1)this.gameScript.p4pieces[num3].GetComponent(typeof(piece1))).Click(4);
			}
			return;
		}
		default:
		{
			return;
		}
		}
	}

	public virtual int GetPieceScore(GameObject piece)
	{
		// Example with canEat 50 and roadValue 2: a pMode 1 piece that can move, can capture and
		// has road 10 scores 100 + 50 + 10 * 2 = 170.
		int result = 0;
		piece1 piece1 = (piece1)piece.GetComponent(typeof(piece1));
		int num = piece1.pMode;
		if (num == 2)
		{
			return 0;
		}
		if (num == 0 && LudoGame.diceNo == 6)
		{
			// A 6 scores newPiece only when the piece's sField isn't already held by the same
			// player. The pMode 1 block below is then skipped.
			if (LudoGame.Occupancy[piece1.sField] != LudoGame.turn)
			{
				result += this.newPiece;
			}
			else
			{
				return 0;
			}
		}
		else if (num == 0 && LudoGame.diceNo != 6)
		{
			return 0;
		}
		if (num == 1)
		{
			if (piece1.CanCPUMove())
			{
				result += 100;
				if (piece1.CanCPUEat())
				{
					result += this.canEat;
				}
				if (piece1.IsCPUHouse())
				{
					result += this.inHouse;
				}
				result += piece1.road * this.roadValue;
			}
			else
			{
				return 0;
			}
		}
		return result;
	}

	public virtual void Main()
	{
	}
}
