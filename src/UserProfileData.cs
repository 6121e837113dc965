/// <summary>
/// The player's profile.
/// </summary>
internal sealed class UserProfileData
{
}
