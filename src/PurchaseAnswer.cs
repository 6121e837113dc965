/*
 * Purchase result: the new wallet balance entries and the remaining premium time.
 */
using System;

internal sealed class PurchaseAnswer
{
    public uint[] balance;
    public TimeSpan remainingTime;
}
