using UnityEngine;

namespace GameHost
{
    /// <summary>The bot-match scenes "AI", "AI1" and "AI2" (the map is their difference).</summary>
    public static class AIScene
    {
        public static void Build(int map)
        {
        }
    }
}
