/*
 * Converts between JSON and arrays or single objects through Unity's JsonUtility. The array
 * methods put the array into the private Wrapper's Items field or read it back out of that field,
 * while the single-object methods pass straight through.
 */
using System;
using UnityEngine;

/// <summary>
/// JsonUtility reads only objects, so arrays travel wrapped as {"Items": [...]}.
/// </summary>
public static class JsonHelper
{
	public static T[] FromJson<T>(string json)
	{
		Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
		return wrapper.Items;
	}

	public static string ToJson<T>(T[] array, bool prettyPrint)
	{
		Wrapper<T> wrapper = new Wrapper<T>();
		wrapper.Items = array;
		return JsonUtility.ToJson(wrapper, prettyPrint);
	}

	public static T FromJsonForSingle<T>(string json)
	{
		return JsonUtility.FromJson<T>(json);
	}

	public static string ToJsonForSingle<T>(T obj, bool prettyPrint)
	{
		return JsonUtility.ToJson(obj, prettyPrint);
	}

	[Serializable]
	private class Wrapper<T>
	{
		public T[] Items;
	}
}
