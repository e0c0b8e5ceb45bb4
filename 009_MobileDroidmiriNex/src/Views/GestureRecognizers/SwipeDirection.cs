namespace Mobile.Droid.miriNex.Views.GestureRecognizers;

/// <summary>
/// The main direction of a swipe: the way the finger moved.
/// </summary>
public enum SwipeDirection
{
    Left,
    Right,
    Up,
    Down
}
