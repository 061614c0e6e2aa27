/*
 * Declares a parameterless callback type used to announce a selection change.
 */
namespace SelnoVia.MiniGames.Carnundrum
{
	public delegate void SelectionChange();
}
