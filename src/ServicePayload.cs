/// <summary>
/// The payload given to a plain request.
/// </summary>
internal sealed class ServicePayload
{
}
