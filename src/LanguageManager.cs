/*
 * Collects every RectTransform under this object, including inactive ones, in Awake and sorts them
 * by tag into Chinese text, English text and tagged-picture lists, publishing itself through the
 * static instance. In Start it reads the language flag from Common.instance (1 means Chinese),
 * shows one text list and hides the other, and swaps guide images and tagged pictures to the
 * matching sprite arrays by index. It also sets the mode label on ButtonManagerOfMain. Awake fills
 * the lists that Start then walks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LanguageManager : MonoBehaviour {
	public Transform[] childs;
	public List<Transform> texts_ch = new List<Transform> ();
	public List<Transform> texts_en = new List<Transform> ();

	public List<Transform> taggedpics = new List<Transform> ();

	private static LanguageManager mInstance;
	public bool isChinese = true;

	public static LanguageManager instance{
		get{
			return mInstance;
		}
	}

	public GameObject[] classicGuideGameObjects;
	public GameObject[] advanceGuideGameObjects;

	public Sprite[] sprites_en;
	public Sprite[] sprites_ch;

	public Sprite[] classicGuideSprites_ch;
	public Sprite[] classicGuideSprites_en;
	public Sprite[] advanceGuideSprites_ch;
	public Sprite[] advanceGuideSprites_en;

	void Awake () {
		mInstance = this;
		// Passing true includes inactive children, so text already hidden for the other language
		// is still found and can be switched on later.
		childs = GetComponentsInChildren<RectTransform> (true);
		print (childs.Length);
		foreach (var item in childs) {
			if (item.tag == "Chinese") {
				texts_ch.Add (item);
			}
			if (item.tag == "English") {
				texts_en.Add (item);
			}
			if (item.tag == "taggedPic") {
				taggedpics.Add (item);
			}
		}
		for (int i = 0; i < texts_ch.Count; i++) {
			print ("texts_ch name is : " + texts_ch [i].name);			
		}

	}

	void Start () {
		if (Common.instance.isChineseLanguage () == 1) {
			isChinese = true;
		} else {
			isChinese = false;
		}
		if (isChinese == true) {
			
			for (int i = 0; i < classicGuideGameObjects.Length; i++) {
				// Both guide arrays share index i, so advanceGuideGameObjects and each guide
				// sprite array need at least as many entries as classicGuideGameObjects.
				classicGuideGameObjects [i].GetComponent<Image> ().sprite = classicGuideSprites_ch [i];
				advanceGuideGameObjects [i].GetComponent<Image> ().sprite = advanceGuideSprites_ch [i];
			}
			for (int i = 0; i < texts_ch.Count; i++) {
				texts_ch [i].transform.gameObject.SetActive (true);
			}
			for (int i = 0; i < texts_en.Count; i++) {
				texts_en [i].transform.gameObject.SetActive (false);
			}
			for (int i = 0; i < taggedpics.Count; i++) {
				// Pictures are matched to sprites by position, so sprites_ch and sprites_en must
				// follow the hierarchy order in which Awake collected the tagged pictures and hold
				// at least as many entries.
				taggedpics [i].transform.GetComponent<Image> ().sprite = sprites_ch [i];
			}
			ButtonManagerOfMain.instance.mode_Text.text = "进阶模式";

		} else {
			for (int i = 0; i < classicGuideGameObjects.Length; i++) {
				classicGuideGameObjects [i].GetComponent<Image> ().sprite = classicGuideSprites_en [i];
				advanceGuideGameObjects [i].GetComponent<Image> ().sprite = advanceGuideSprites_en [i];
			}
			for (int i = 0; i < texts_ch.Count; i++) {
				texts_ch [i].transform.gameObject.SetActive (false);
			}
			for (int i = 0; i < texts_en.Count; i++) {
				texts_en[i].transform.gameObject.SetActive (true);
			}
			for (int i = 0; i < taggedpics.Count; i++) {
				taggedpics [i].transform.GetComponent<Image> ().sprite = sprites_en [i];
			}
			ButtonManagerOfMain.instance.mode_Text.text = "Advanced";

		}
	}

}
