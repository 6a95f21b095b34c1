/*
 * Hands out new chapter models, a fresh object on every call, through a shared factory instance
 * created on first use.
 */
using UnityEngine;

public class BattleFactory 
{
	private static BattleFactory _instance;

	public BattleFactory ()
	{

	}

	public static BattleFactory GetInstance()
	{
		// The first call creates the shared instance, and later calls return that same one.
		if(_instance == null){
			_instance = new BattleFactory();
		}
		return _instance;
	}
	public BattleChapterModel MakeBattle()
	{
		return new BattleChapterModel();
	}
	public CopyChapterModel MakeCopy()
	{
		return new CopyChapterModel();
	}
		
	public CopyReelChapterModel MakeCopyChapter ()
	{
		return new CopyReelChapterModel ();
	}

	public ReelChapterModel MakeBattleChapter ()
	{
		return new ReelChapterModel ();
	}
}
