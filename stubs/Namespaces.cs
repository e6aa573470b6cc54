// Stand-in for namespaces that the game's files only import and use no type from (DoozyUI, MovementEffects, Stores,
// PhoenixParticles, DG.DeExtensions, UnityEngine.Sprites, UnityEngine.Networking, UnityEngine.Assertions): each exists, empty.
namespace DoozyUI { internal static class NamespaceMarker { } }
namespace MovementEffects { internal static class NamespaceMarker { } }
namespace Stores { internal static class NamespaceMarker { } }
namespace PhoenixParticles { internal static class NamespaceMarker { } }
namespace DG.DeExtensions { internal static class NamespaceMarker { } }
namespace UnityEngine.Sprites { internal static class NamespaceMarker { } }
namespace UnityEngine.Networking { internal static class NamespaceMarker { } }
namespace UnityEngine.Assertions { internal static class NamespaceMarker { } }
