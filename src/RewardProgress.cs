/*
 * Flies a reward object to targetPosition with a random 0.5 to 0.75 second ease and destroys it on
 * arrival. OnEnable zeroes its z coordinate first, and Start launches the move, so each instance
 * travels once.
 */
using UnityEngine;

public class RewardProgress : MonoBehaviour
{
    public Vector3 targetPosition;

    void OnEnable()
    {
        Vector3 tp = this.transform.position;
        this.transform.position = new Vector3(tp.x, tp.y, 0);
    }
	void Start () {
        OnPopComplete();
	}

	
	public  void OnPopComplete () {
		Debug.LogFormat("pos {0},target {1}",this.transform.position,targetPosition);
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "position", targetPosition,
            "time", Random.Range(0.5f,0.75f),
            "easetype", iTween.EaseType.easeInOutQuart,
            "onComplete", "OnMoveComplete",
            "onCompleteTarget", this.gameObject
            ));
    }

    public  void OnMoveComplete()
    {
        Destroy(this.gameObject);
    }
}
