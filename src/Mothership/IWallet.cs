using System;

namespace Mothership
{
    /// <summary>
    /// The player's wallet: its balance and the listeners told of each new balance.
    /// </summary>
    internal interface IWallet
    {
        /// <summary>Adds a listener told the old and new amount at each balance report.</summary>
        void AddWalletChangedListener(Action<uint, uint> listener);

        void RemoveWalletChangedListener(Action<uint, uint> listener);

        /// <summary>Takes a new balance and reports it to the listeners.</summary>
        void SetBalance(Balance balance);
    }
}
