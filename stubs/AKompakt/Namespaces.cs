// Stand-in for the AKompakt library, which can't be had: namespaces Rendanex imports but takes nothing from.
namespace AKompakt.Actions { internal static class NamespaceMarker { } }
namespace AKompakt.Helpers { internal static class NamespaceMarker { } }
namespace AKompakt.PagedLists { internal static class NamespaceMarker { } }
namespace AKompakt.Properties { internal static class NamespaceMarker { } }
namespace AKompakt.Resources { internal static class NamespaceMarker { } }
