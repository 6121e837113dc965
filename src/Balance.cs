/// <summary>
/// A wallet balance as the server sends it: the credits the wallet reports, then the premium credits.
/// </summary>
internal struct Balance
{
    public readonly uint credits;
    public readonly uint premiumCredits;

    public Balance(uint credits, uint premiumCredits)
    {
        this.credits = credits;
        this.premiumCredits = premiumCredits;
    }
}
