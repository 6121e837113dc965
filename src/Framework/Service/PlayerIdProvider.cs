using System.Collections.Generic;
using System.Collections.ObjectModel;
using Svelto.IoC;

namespace Framework.Service
{
    /// <summary>
    /// The ids of the players whose machines are in the match.
    /// </summary>
    internal sealed class PlayerIdProvider
    {
        [Inject] internal CubeRegistry Cubes { private get; set; }

        /// <summary>The ids of the players started in the match.</summary>
        public ReadOnlyCollection<int> GetStartedPlayerIds()
        {
            return new List<int>(Cubes.GetActiveMachines()).AsReadOnly();
        }
    }
}
