// Stand-in for the Android share plug-in: logs what it would share.
using UnityEngine;

public class GPShare
{
	static GPShare shared;

	public static GPShare instance
	{
		get
		{
			if (shared == null)
			{
				shared = new GPShare();
			}
			return shared;
		}
	}

	public void ShareToAndroid(string title, string text)
	{
		Debug.Log("GPShare: share \"" + title + "\": " + text);
	}
}
