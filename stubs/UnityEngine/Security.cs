// Stand-in for Unity's Security: there is no socket policy to fetch here, so the connection
// simply goes on.
namespace UnityEngine
{
    public static class Security
    {
        public static void PrefetchSocketPolicy(string ip, int atPort)
        {
        }
    }
}
