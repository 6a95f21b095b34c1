/// <summary>
/// The game's scenes.
/// </summary>
public enum Scenes
{
	Main,
	CardGroupEdit,
	ShiLiCardGroupEdit,
	KuaFuCardGroupEdit,
	CardEnhanced,
	Compound,
	Mystery,
	Formation,
	KuaFumain,
	KuaFuChooseCards,
	KuaFuFenzu,
	KuaFuBeginbattle,
	Shop
}
