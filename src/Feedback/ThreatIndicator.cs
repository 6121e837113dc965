using System.Collections.Generic;

namespace Feedback
{
    /// <summary>
    /// Flags the players who threaten an enemy base.
    /// </summary>
    internal sealed class ThreatIndicator
    {
        readonly HashSet<int> _threats = new HashSet<int>();

        public IReadOnlyCollection<int> threats { get { return _threats; } }

        /// <summary>Flags the player as a threat.</summary>
        public void AddThreat(int playerId)
        {
            _threats.Add(playerId);
        }

        /// <summary>Clears the player's threat flag.</summary>
        public void RemoveThreat(int playerId)
        {
            _threats.Remove(playerId);
        }
    }
}
