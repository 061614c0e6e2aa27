namespace SelnoVia.MiniGames.PooPatrol
{
    /// <summary>
    /// An item a player can pick up: it has a box to touch and is taken only while active.
    /// </summary>
    public interface IPickUp : DreamEngine.IActivateable, DreamEngine.IBoundingBox
    {
    }
}
