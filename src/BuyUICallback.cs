/*
 * Gives purchase code a scene-wide handle to the loading overlay inherited from CommonUI and to a
 * pop-up for result messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyUICallback : CommonUI
{
    // Singleton.
    public static BuyUICallback instance { get; private set; }
    void Awake()
    {
        instance = this;
    }

    public Text popUp;

    public void PopTip(string tip)
    {
        popUp.text = tip;
        // Activates the label's parent, so popUp must sit inside the pop-up panel object.
        popUp.transform.parent.gameObject.SetActive(true);
    }
}
