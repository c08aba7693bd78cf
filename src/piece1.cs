/*
 * Holds one piece's state and moves it. pMode is base (0), track (1) or house (2), and road counts
 * steps from the start field sField. The static LudoGame.Occupancy holds, per field, 0 or the
 * player number on it. CanIMove reads it, and Click updates it, capturing through SendHome, then
 * calls ChangeMode after a six or ChangePlayer otherwise.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class piece1 : UnityEngine.MonoBehaviour
{
	public int pMode;

	public int sField;

	public int baseField;

	public int road;

	public LudoGame gameScript;

	public piece1()
	{
	}

	public virtual void Start()
	{
		this.gameScript = (LudoGame)GameObject.Find("game").GetComponent(typeof(LudoGame));
	}

	public virtual void OnMouseUp()
	{
		if (LudoGame.gameMode == 3 && this.gameObject.tag == "P" + LudoGame.turn && this.gameScript.players[LudoGame.turn] == 1)
		{
			this.Click(LudoGame.turn);
		}
	}

	// The road after a throw: a piece leaving its base stands on its start field (road 0).
	public virtual int GetRoad(int drop)
	{
		if (this.pMode == 0)
		{
			return 0;
		}
		return this.road + drop;
	}

	// The field at a road: 40 track fields from the start field, passing the other houses, then the own house.
	public virtual int GetField(int r)
	{
		if (r >= 40)
		{
			// House fields: for player 1 (sField 1), road 40 gives 52 % 56 + 40 - 39 = 53, and
			// road 43 gives 56.
			return (this.sField + 51) % 56 + r - 39;
		}
		// The start quarter times ten plus the road, wrapped to 40: player 3 (sField 29) at road
		// 38 gives track 18, which is field 23.
		int track = ((this.sField - 1) / 14 * 10 + r) % 40;
		return track / 10 * 14 + track % 10 + 1;
	}

	public virtual bool CanIMove(int drop, int player)
	{
		int newRoad = this.GetRoad(drop);
		// A base piece needs a six, and road 43, the last house field, is the limit. No target may
		// hold an own piece, so any piece found there is an opponent's. House pieces never move.
		return this.pMode != 2 && (this.pMode == 1 || drop == 6) && newRoad <= 43 && LudoGame.Occupancy[this.GetField(newRoad)] != player;
	}

	public virtual bool CanCPUMove()
	{
		return this.CanIMove(LudoGame.diceNo, LudoGame.turn);
	}

	public virtual bool CanCPUEat()
	{
		return this.CanCPUMove() && LudoGame.Occupancy[this.GetField(this.GetRoad(LudoGame.diceNo))] != 0;
	}

	public virtual bool IsCPUHouse()
	{
		return this.GetRoad(LudoGame.diceNo) >= 40;
	}

	public virtual void Click(int player)
	{
		if (!this.CanIMove(LudoGame.diceNo, player))
		{
			return;
		}
		int newRoad = this.GetRoad(LudoGame.diceNo);
		int field = this.GetField(newRoad);
		if (this.pMode == 1)
		{
			// Base pieces hold no field, so only a track piece frees its old one.
			LudoGame.Occupancy[this.GetField(this.road)] = 0;
		}
		if (LudoGame.Occupancy[field] != 0)
		{
			this.SendHome(LudoGame.Occupancy[field], field);
		}
		LudoGame.Occupancy[field] = player;
		this.road = newRoad;
		this.pMode = newRoad >= 40 ? 2 : 1;
		this.transform.position = GameObject.Find(field.ToString()).transform.position;
		this.gameScript.MoveSound();
		if (LudoGame.diceNo == 6)
		{
			this.gameScript.ChangeMode();
		}
		else
		{
			this.gameScript.ChangePlayer();
		}
	}

	// Sends the player's piece on the field back to its base slot.
	public virtual void SendHome(int player, int field)
	{
		string[] bases = new string[][] { null, this.gameScript.p1base, this.gameScript.p2base, this.gameScript.p3base, this.gameScript.p4base }[player];
		GameObject[] pieces = GameObject.FindGameObjectsWithTag("P" + player);
		for (int i = 0; i < pieces.Length; i++)
		{
			piece1 piece1 = (piece1)pieces[i].GetComponent(typeof(piece1));
			if (piece1.pMode == 1 && piece1.GetField(piece1.road) == field)
			{
				piece1.pMode = 0;
				piece1.road = 0;
				piece1.transform.position = GameObject.Find(bases[piece1.baseField]).transform.position;
			}
		}
	}

	public virtual void Main()
	{
	}
}
