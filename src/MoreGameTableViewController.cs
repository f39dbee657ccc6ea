/*
 * Feeds the shared MoreGameDataSource rows to a TableView. It reuses cells from the view's pool
 * and wires each newly created cell's enter button to EnterButtonOnClick. Start binds the
 * controller as the data source and reloads once.
 */
using UnityEngine;
using Tacticsoft;
using UnityEngine.UI;

public class MoreGameTableViewController : MonoBehaviour
	,ITableViewDataSource
{
	public static MoreGameTableViewController data;

	public MoreGameCell m_cellPrefab;
	public TableView m_tableView;
	public GameObject moreGameUI;

	private int m_numInstancesCreated = 0;
	
	void Awake()
	{
	}

	void Start()
	{
		m_tableView.dataSource = this;
		m_tableView.ReloadData();
	}

	public void ShowMoreGame()
	{
		Application.OpenURL("http://www.zenbetix.com/");

	}
	public void CloseMoreGame()
    {
        moreGameUI.SetActive(false);
    }
	public void EnterButtonOnClick(GameObject sender)
	{
		// The sender is the button, and its parent object carries the MoreGameCell.
		MoreGameCell cell = sender.transform.parent.gameObject.GetComponent<MoreGameCell>();
		
		Debug.LogFormat("--on clicked {0}",cell.appid);
	}
	// ITableViewDataSource
	public int GetNumberOfRowsForTableView( TableView tableView )
	{
		return MoreGameDataSource.instance.cellList.Count;
	}
	
	public float GetHeightForRowInTableView( TableView tableView, int row )
	{
		//All of the cells are the same height, so just return the height of the prefab
		return (m_cellPrefab.transform as RectTransform).rect.height;
	}
	
	public TableViewCell GetCellForRowInTableView( TableView tableView, int row )
	{
		MoreGameCell cell = tableView.GetReusableCell( m_cellPrefab.reuseIdentifier ) as MoreGameCell;
		if( cell == null )
		{
			cell = Instantiate(m_cellPrefab);
			// The pre-increment numbers instances from 1 in their names.
			cell.name = "MoreGameCellInstance_" + ++m_numInstancesCreated;
			
			Button btn = cell.enterButton;
			// The listener is added only when a cell is created, so a reused cell keeps a single
			// listener. It reads the cell's appid at click time.
			btn.onClick.AddListener(() => 
				{EnterButtonOnClick(btn.gameObject);}
			);
		}
		// A reused cell gets new data through SetCellInfo, which skips the update when the row has
		// not changed.
		if (row < MoreGameDataSource.instance.cellList.Count)
		{
			MoreGameCellInfo cellInfo = (MoreGameCellInfo)MoreGameDataSource.instance.cellList[row];
			cell.SetCellInfo(row, cellInfo);
		}
		return cell;
	}
	
	public void TableViewCellVisibilityChanged( int row, bool isVisible )
	{
		if( isVisible )
		{
			MoreGameCell cell = (MoreGameCell)m_tableView.GetCellAtRow( row );
			cell.NotifyBecameVisible();
		}
	}
}
