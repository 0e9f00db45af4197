using UnityEngine;

public class shuffleTool
{
	/// <summary>
	/// The same strings in random order, in a new array.
	/// </summary>
	public static string[] RandomizeStrings (string[] arr)
	{
		string[] result = (string[])arr.Clone();
		for (int i = result.Length - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			string tmp = result[i];
			result[i] = result[j];
			result[j] = tmp;
		}
		return result;
	}
}
