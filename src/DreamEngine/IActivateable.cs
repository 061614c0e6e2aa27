namespace DreamEngine
{
    /// <summary>
    /// Something that can be switched on and off, such as a pick-up.
    /// </summary>
    public interface IActivateable
    {
        bool IsActive { get; }
        void Activate();
        void Deactivate();
    }
}
