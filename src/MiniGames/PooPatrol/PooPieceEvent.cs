/*
 * Declares a parameterless callback type for notifications about a poo piece.
 */
namespace SelnoVia.MiniGames.PooPatrol
{
	public delegate void PooPieceEvent();
}
