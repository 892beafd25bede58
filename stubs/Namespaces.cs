// Stand-in for the toolset: namespaces that the plug-in's files name in using lines but take nothing from.
namespace NWN2Toolset.Handlers { internal static class NamespaceMarker { } }
namespace NWN2Toolset.NWN2.Data.BCGFile { internal static class NamespaceMarker { } }
namespace NWN2Toolset.NWN2.Data.Factions { internal static class NamespaceMarker { } }
namespace NWN2Toolset.NWN2.Data.ScriptDebugger { internal static class NamespaceMarker { } }
namespace NWN2Toolset.NWN2.Data.TypedCollections { internal static class NamespaceMarker { } }
namespace NWN2Toolset.NWN2.IO.Formats.SAV { internal static class NamespaceMarker { } }
namespace NWN2Toolset.NWN2.IO { internal static class NamespaceMarker { } }
namespace NWN2Toolset.NWN2.UI.Forms { internal static class NamespaceMarker { } }
namespace OEIShared.IO.Erf { internal static class NamespaceMarker { } }
namespace OEIShared.IO.GFF { internal static class NamespaceMarker { } }
namespace OEIShared.IO.Resources { internal static class NamespaceMarker { } }
namespace OEIShared.RyzomCore { internal static class NamespaceMarker { } }
