// The default game mode that VanishingTitle compares GameControll.typeGameplay with: the conquer mode.
public static class EnumTypeGameplay {
	public const GameControll.gamplayType DEFAULT = GameControll.gamplayType.Conquer;
}
