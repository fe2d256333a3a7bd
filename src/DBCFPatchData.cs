/*
 * Holds a static, shared list of three DBPatch records that init builds on its first call, with
 * isInited making every later call return at once.
 */
using System;
using System.Collections;

public class DBCFPatchData
{
	public DBCFPatchData()
	{
	}
	
	/// <summary>
	/// Empty until init runs; DBCFPatch reads it directly after calling init.
	/// </summary>
	public static ArrayList datas = new ArrayList();
	public static bool isInited = false;
	
	public static void init()
	{
		// Without this guard each call would append another copy of all three records.
		if(isInited)
		{
			return;
		}
		DBPatch d = null;
		d = new DBPatch();
d.ID=1       ;
d.Name="生命之源";
d.NameKey="PieceHitpoints";
d.GID=1       ;
d.Type=1       ;
d.Lev=1       ;
d.Icon="icon_PieceHitpoints";
d.DescKey="PieceHitpointsDesc";
		datas.Add(d);
d = new DBPatch();
d.ID=2       ;
d.Name="伤害之源";
d.NameKey="PieceDamage";
d.GID=2       ;
d.Type=1       ;
d.Lev=1       ;
d.Icon="icon_PieceDamage";
d.DescKey="PieceDamageDesc";
		datas.Add(d);
d = new DBPatch();
d.ID=3       ;
d.Name="速度之源";
d.NameKey="PieceAttackSpeed";
d.GID=3       ;
d.Type=1       ;
d.Lev=1       ;
d.Icon="icon_PieceAttackSpeed";
d.DescKey="PieceAttackSpeedDesc";
		datas.Add(d);
	// Set only after all records are added.
	isInited = true;
	}
}
