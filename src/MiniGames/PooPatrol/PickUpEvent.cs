/*
 * Declares a callback type that passes along the IPickUp raising the event.
 */
namespace SelnoVia.MiniGames.PooPatrol
{
	public delegate void PickUpEvent(IPickUp sender);
}
