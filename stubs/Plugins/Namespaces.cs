// Markers for outside namespaces the code only imports: one internal type each, since an empty namespace is not seen from another assembly.
namespace P31RestKit { internal static class NamespaceMarker { } }
namespace P31.RestKit { internal static class NamespaceMarker { } }
namespace Jigbox { internal static class NamespaceMarker { } }
namespace Jigbox.UI { internal static class NamespaceMarker { } }
namespace Jigbox.View { internal static class NamespaceMarker { } }
namespace Jigbox.Managers { internal static class NamespaceMarker { } }
namespace CodeStage.AntiCheat.ObscuredTypes { internal static class NamespaceMarker { } }
namespace DG.Tweening { internal static class NamespaceMarker { } }
namespace Unity.Linq { internal static class NamespaceMarker { } }
namespace concurrent { internal static class NamespaceMarker { } }
namespace Divine { internal static class NamespaceMarker { } }
namespace UIParts { internal static class NamespaceMarker { } }
namespace Extensions { internal static class NamespaceMarker { } }
namespace Live { internal static class NamespaceMarker { } }
