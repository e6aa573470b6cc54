// Stand-in support for Unity IAP (UnityEngine.Purchasing): only the test assembly may reach the stand-ins' internal
// switches (UnityPurchasing.PaidForTests); the game assembly may not.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]

// The program imports this namespace and uses nothing from it; a namespace of a referenced assembly exists only
// through a type in it.
namespace UnityEngine.Purchasing.Security
{
    internal static class NamespaceMarker { }
}
