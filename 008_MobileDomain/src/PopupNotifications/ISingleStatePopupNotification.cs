namespace Mobile.Domain.PopupNotifications
{
    /// <summary>
    /// A notice whose state is fixed when it is created (success, error or information) and that
    /// closes by itself once shown.
    /// </summary>
    public interface ISingleStatePopupNotification : IPopupNotification
    {
    }
}
