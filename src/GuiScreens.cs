/// <summary>
/// The game's screens; None is no screen.
/// </summary>
internal enum GuiScreens
{
    None,
    Info,
    PauseMenu,
    Garage,
    LastBattleScore,
    EnterPlanetDialogue,
    CubeSelector,
    CubeDepot,
    TechTree,
    GalaxyCash,
    BuyPremium,
    Social,
    RobotShop
}
