/*
 * Holds one Datauser record with a name and two integer values.
 */
using UnityEngine;

public class userdata
{
	public struct Datauser
	{
		public string name;
		public int soundOnOff;
		public int numberSprites;
	}
	public userdata.Datauser _iUser;
}
