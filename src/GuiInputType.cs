/// <summary>
/// How a screen is asked for: Show opens it, Toggle closes it when it is the open one.
/// </summary>
internal enum GuiInputType
{
    Show,
    Toggle
}
