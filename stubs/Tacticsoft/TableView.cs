// Stand-in for the Tacticsoft table view plug-in: a reload asks the data source for its rows and parents their cells under the table.
using System.Collections.Generic;
using UnityEngine;

namespace Tacticsoft
{
	public interface ITableViewDataSource
	{
		int GetNumberOfRowsForTableView(TableView tableView);
		TableViewCell GetCellForRowInTableView(TableView tableView, int row);
	}

	public class TableViewCell : MonoBehaviour
	{
		public virtual string reuseIdentifier
		{
			get { return GetType().Name; }
		}
	}

	public class TableView : MonoBehaviour
	{
		public ITableViewDataSource dataSource { get; set; }

		private List<TableViewCell> rows = new List<TableViewCell>();
		private List<TableViewCell> reusable = new List<TableViewCell>();
		private GameObject reusableContainer;

		public void ReloadData()
		{
			foreach (TableViewCell cell in rows)
			{
				if (cell != null)
				{
					cell.transform.SetParent(ReusableContainer(), false);
					reusable.Add(cell);
				}
			}
			rows.Clear();
			if (dataSource == null)
			{
				return;
			}
			// This stub asks for a cell for every row at once and lays nothing out, unlike
			// Tacticsoft's TableView, which asks only for visible rows and positions them by row
			// height.
			int count = dataSource.GetNumberOfRowsForTableView(this);
			for (int row = 0; row < count; row++)
			{
				TableViewCell cell = dataSource.GetCellForRowInTableView(this, row);
				reusable.Remove(cell);
				cell.transform.SetParent(transform, false);
				rows.Add(cell);
			}
		}

		public TableViewCell GetCellAtRow(int row)
		{
			return row >= 0 && row < rows.Count ? rows[row] : null;
		}

		public TableViewCell GetReusableCell(string reuseIdentifier)
		{
			TableViewCell cell = reusable.Find(c => c != null && c.reuseIdentifier == reuseIdentifier);
			reusable.Remove(cell);
			return cell;
		}

		Transform ReusableContainer()
		{
			if (reusableContainer == null)
			{
				reusableContainer = new GameObject("ReusableCells");
				reusableContainer.SetActive(false);
				reusableContainer.transform.SetParent(transform, false);
			}
			return reusableContainer.transform;
		}
	}
}
