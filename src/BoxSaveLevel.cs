using System.Collections.Generic;

/// <summary>
/// One advanced level: a cell per id in id order.
/// </summary>
[System.Serializable]
public class BoxSaveLevel
{
	public List<BoxSave> boxList = new List<BoxSave> ();
}

/// <summary>
/// One cell: its answer and cage, and on one cell of each cage the operator and the result.
/// </summary>
[System.Serializable]
public class BoxSave
{
	public string answer;
	public string oper;
	public string group;
	public string result;

	public BoxSave()
	{
		answer = string.Empty;
		oper = string.Empty;
		group = string.Empty;
		result = string.Empty;
	}
}
