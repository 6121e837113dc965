using System;

/// <summary>
/// What an info popup shows: title, body, button text, and the action run when it is closed.
/// </summary>
internal sealed class GenericErrorData
{
    public readonly string title;
    public readonly string body;
    public readonly string buttonText;
    public readonly Action onButtonClicked;

    public GenericErrorData(string title, string body, string buttonText, Action onButtonClicked)
    {
        this.title = title;
        this.body = body;
        this.buttonText = buttonText;
        this.onButtonClicked = onButtonClicked;
    }
}
