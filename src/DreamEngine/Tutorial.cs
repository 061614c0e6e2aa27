// Imported by Settings.cs; nothing in it is used yet.
namespace DreamEngine.Tutorial
{
}
