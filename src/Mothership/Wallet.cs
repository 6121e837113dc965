using System;

namespace Mothership
{
    /// <summary>
    /// The game's wallet: keeps the balance and reports each new one to its listeners as old and new amount.
    /// </summary>
    internal sealed class Wallet : IWallet
    {
        Balance _balance;
        Action<uint, uint> _onWalletChanged = delegate { };

        public void AddWalletChangedListener(Action<uint, uint> listener)
        {
            _onWalletChanged += listener;
        }

        public void RemoveWalletChangedListener(Action<uint, uint> listener)
        {
            _onWalletChanged -= listener;
        }

        public void SetBalance(Balance balance)
        {
            uint oldAmount = _balance.credits;
            _balance = balance;
            _onWalletChanged(oldAmount, balance.credits);
        }
    }
}
