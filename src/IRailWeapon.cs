/// <summary>
/// A rail gun's controller: how its shots treat a miss.
/// </summary>
internal interface IRailWeapon
{
    /// <summary>Its shots never miss.</summary>
    void lcz();

    /// <summary>Its shots may miss.</summary>
    void lcw();

    /// <summary>A miss interrupts its shot.</summary>
    void lcx();
}
