/*
 * Lazily created, process-wide holder of the MoreGameCellInfo rows. The config loader appends to
 * it and the table controller reads it.
 */
using System.Collections;

public class MoreGameDataSource  
{
	private static MoreGameDataSource _instance;

	public ArrayList cellList = new ArrayList();

	public static MoreGameDataSource instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = new MoreGameDataSource();
			}
			return _instance;
		}
	}
}
