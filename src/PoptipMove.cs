/*
 * When enabled, floats the object up 5 units over two seconds, then returns it to its start and
 * deactivates it.
 */
using UnityEngine;

public class PoptipMove : MonoBehaviour {

	private Vector3 backupPos;

	void OnEnable()
	{
		backupPos = gameObject.transform.position;
		float startY = gameObject.transform.position.y;
		iTween.MoveTo(gameObject, iTween.Hash("y", startY + 5f, "time", 2.0f, "onComplete", "OnMoveComplete", "onCompleteTarget", this.gameObject, "easetype", iTween.EaseType.easeInSine));
	}

	void OnMoveComplete()
	{
		// Restoring the position before SetActive(false) means the next OnEnable records the
		// original position, not the raised one.
		this.gameObject.transform.position = backupPos;
		this.gameObject.SetActive (false);
	}
}
