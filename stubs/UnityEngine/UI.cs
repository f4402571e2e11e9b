// UnityEngine.UI: named by a using in the game's scripts; nothing of it is called.
namespace UnityEngine.UI { internal static class Namespace { } }
