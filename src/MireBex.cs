// UI_Rotation, UI_WaveColor, UI_WaveScale and the Viewer* screens import this namespace; nothing
// in it is used, so it only has to exist.
namespace UnityEngine.MireBex
{
}
