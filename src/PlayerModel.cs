/*
 * Holds the player's level, current XP, XP for the next level and rank as plain properties with no
 * checks.
 */
using thelab.mvc;
using UnityEngine;

public class PlayerModel : Model<Game>
{
	uint _level;
	public uint Level
	{
		get{return _level;}
		set{_level = value;}
	}

	uint _xp;
	public uint XP
	{
		get {return _xp;}
		set{_xp = value;}
	}

	uint _nextLevelXP;
	public uint NextLevelXP
	{
		get {return _nextLevelXP;}
		set{_nextLevelXP = value;}
	}

	string _rank;
	public string Rank
	{
		get {return _rank;}
		set{_rank = value;}
	}
}
