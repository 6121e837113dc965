/// <summary>
/// What a screen's Show did.
/// </summary>
internal enum ScreenResult
{
    Shown,
    Success,
    Refused,
    InfoPopupOpenedSuccessfully,
    NoInfoPopupData
}
