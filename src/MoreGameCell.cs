using UnityEngine;
using UnityEngine.UI;
using Tacticsoft;
using UnityEngine.EventSystems;
/// <summary>
/// A row of the promotion table showing its 1-based number, title and icon.
/// </summary>
public class MoreGameCell : TableViewCell {

	public Text titleText;
	public Text subTitleText;
	public Image iconImage;

	public Button enterButton;
	public Text numberText;

	public string appid;

	//Only update the text elements the first time this cell is assigned, to save performance
	private bool assigned;

	public void SetCellInfo(int row, MoreGameCellInfo cellInfo)
	{
        // Contents are set only once, so a reused cell keeps its first row's data even when shown
        // for another row.
        if (assigned==false)
        {
            titleText.text = cellInfo.title;
            subTitleText.text = cellInfo.subTitle;
            if (Common.instance.isChineseLanguge() == 0)
            {
                enterButton.transform.GetChild(0).GetComponent<Text>().text = "Enter";
            }
            appid = cellInfo.appid;
            // Rows are 0-based; the number shown starts at 1.
            numberText.text = (row + 1).ToString();
            // A null tex throws here; the full texture is used with its pivot at the centre.
            iconImage.sprite = Sprite.Create(cellInfo.tex, new Rect(0, 0, cellInfo.tex.width, cellInfo.tex.height), new Vector2(0.5f, 0.5f));
            assigned = true;
        }
		
	}

	// Called when the cell becomes visible in the table
	public void NotifyBecameVisible()
	{
	}
}
