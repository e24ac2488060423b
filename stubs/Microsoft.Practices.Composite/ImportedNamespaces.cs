// Stand-in for namespaces of the Composite Application Library (not served) that callers import
// with a using directive but call nothing from: one internal marker each, so that the directive
// resolves.
namespace Microsoft.Practices.Composite { internal static class NamespaceMarker { } }
namespace Microsoft.Practices.Composite.Logging { internal static class NamespaceMarker { } }
namespace Microsoft.Practices.Composite.Presentation.Events { internal static class NamespaceMarker { } }
namespace Microsoft.Practices.Composite.Presentation.Regions { internal static class NamespaceMarker { } }
namespace Microsoft.Practices.Composite.Presentation.Commands { internal static class NamespaceMarker { } }
