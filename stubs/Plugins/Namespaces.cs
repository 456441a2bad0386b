// Stand-in for plug-in namespaces that src names only in a using directive (JsonFx, RestKit, Xft).
namespace Pathfinding.Serialization.JsonFx { internal static class NamespaceMarker { } }
namespace RestKit { internal static class NamespaceMarker { } }
namespace P31RestKit { internal static class NamespaceMarker { } }
namespace Xft { internal static class NamespaceMarker { } }
