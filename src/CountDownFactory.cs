/*
 * Gives out a new ExploreCountDown on each call through a shared factory instance created on first
 * use.
 */
using UnityEngine;

public class CountDownFactory 
{
	private static CountDownFactory _instance;
	public CountDownFactory ()
	{
		
	}
	
	public static CountDownFactory GetInstance()
	{
		if(_instance == null){
			_instance = new CountDownFactory();
		}
		return _instance;
	}
	
	public ExploreCountDown ExploreCountDown()
	{
		return new ExploreCountDown();
	}
}
