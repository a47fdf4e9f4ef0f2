// A stand-in for the Unity engine: it renders nothing and holds only what the game's scripts call.
namespace UnityEngine
{
}
