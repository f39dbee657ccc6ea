/*
 * Fades a Text from opaque to transparent over one second each time the object is enabled. On
 * disable it restores full alpha, so the next enable starts visible.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class PoptipAlfa : MonoBehaviour {

	void ChangeAlfa(float alfa) {

		Color color = gameObject.GetComponent<Text>().color;
		gameObject.GetComponent<Text>().color = new Color(color.r, color.g, color.b, alfa);
    }

    void OnEnable()
    {

        // iTween calls ChangeAlfa by name with each eased value from 1 down to 0.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 1.0f, "onupdate", "ChangeAlfa", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeInSine));
    }

    void OnDisable()
    {
		Color color = gameObject.GetComponent<Text>().color;
		gameObject.GetComponent<Text>().color = new Color(color.r, color.g, color.b, 1.0f);
    }
}
