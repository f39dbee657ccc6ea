// Stand-in for the Simple Android Notifications plug-in, whose namespaces src only names in using lines.
namespace Assets.SimpleAndroidNotifications
{
	internal static class NamespaceMarker
	{
	}
}

namespace Assets.SimpleAndroidNotifications.Utils
{
	internal static class NamespaceMarker
	{
	}
}
