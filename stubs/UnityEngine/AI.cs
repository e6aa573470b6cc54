// Stand-in for UnityEngine.AI.NavMeshAgent (Unity engine): no navigation; a behaviour that can be switched off.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}
