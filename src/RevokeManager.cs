/*
 * Declares serializable containers for board history: ChessData holds clicked grid objects and
 * lists of shown-number and tried-number snapshots, and RevokeSave wraps one ChessData.
 * RevokeManager itself has no members.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

[System.Serializable]
public class ChessData{
	public List<GameObject> clickGridIdlist;
	public List<Dictionary<int, int>> saveShowGridNumList;//保存阶级模式中绘制的数字
	public List<Dictionary<int, List<int>>> saveShowGridTryNumDic;
	public ChessData () {
		clickGridIdlist = new List<GameObject> ();
		saveShowGridNumList = new List<Dictionary<int, int>> ();
		saveShowGridTryNumDic = new List<Dictionary<int, List<int>>>();
	}	
}

[System.Serializable]
public class RevokeSave{
	public ChessData chessdata;
}

[DisallowMultipleComponent]
public class RevokeManager : MonoBehaviour {

}
