// Stand-in for the Unity Ads namespace, which src only names in a using line.
namespace UnityEngine.Advertisements
{
	internal static class NamespaceMarker
	{
	}
}
