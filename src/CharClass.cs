// A character the player owns, as SQLiteQueriesClass.getChars reads it from the Characters table.
public class CharClass {
	public string Name;
	public int Cant;
	public int CantStorage;
}
