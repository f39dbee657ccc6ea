/// <summary>
/// A plain lazy singleton, like SaveManager. It holds the bundled advanced puzzle sets.
/// </summary>
public class BoxSaveManager
{
	private static BoxSaveManager _instance;

	public BoxSaveLevel[] BoxSavesDataOfEasy;
	public BoxSaveLevel[] BoxSavesDataOfMedium;
	public BoxSaveLevel[] BoxSavesDataOfHard;

	private BoxSaveManager(){}

	public static BoxSaveManager instance {
		get {
			if (_instance == null)
				_instance = new BoxSaveManager ();
			return _instance;
		}
	}
}
