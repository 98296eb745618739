// Stand-in for the engine (UnityEngine 4.x API): a headless object model, clock and scenes that
// let the game's scripts run. No rendering, physics or sound.
namespace UnityEngine
{
}
