// Stand-in for Unity's AOT namespace, which src only names in a using line.
namespace AOT
{
	internal static class NamespaceMarker
	{
	}
}
