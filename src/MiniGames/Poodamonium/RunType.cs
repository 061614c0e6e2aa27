/*
 * Lists three run modes: normal, carrying poo and scared.
 */
namespace SelnoVia.MiniGames.Poodamonium
{
	public enum RunType
	{
		Normal,
		WithPoo,
		Scared
	}
}
