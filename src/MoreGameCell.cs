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

	//Only update the text elements when this cell is assigned another row, to save performance
	private int assignedRow = -1;

	public void SetCellInfo(int row, MoreGameCellInfo cellInfo)
	{
        if (assignedRow != row)
        {
            titleText.text = cellInfo.title;
            subTitleText.text = cellInfo.subTitle;
            if (Common.instance.isChineseLanguage() == 0)
            {
                enterButton.transform.GetChild(0).GetComponent<Text>().text = "Enter";
            }
            appid = cellInfo.appid;
            // Rows are 0-based; the number shown starts at 1.
            numberText.text = (row + 1).ToString();
            // A null tex throws here; the full texture is used with its pivot at the centre.
            iconImage.sprite = Sprite.Create(cellInfo.tex, new Rect(0, 0, cellInfo.tex.width, cellInfo.tex.height), new Vector2(0.5f, 0.5f));
            assignedRow = row;
        }
		
	}

	// Called when the cell becomes visible in the table
	public void NotifyBecameVisible()
	{
	}
}
