namespace Core.Tools.Threading;

/// <summary>
/// The thread an object is bound to. Main and UI are checked by ThreadAssert.AlwaysThreadIs; the other
/// kinds only document the intent and are not checked. Several names of one thread are aliases.
/// </summary>
public enum ThreadKind
{
    Nontrivial,
    Main,
    MainThread = Main,
    BoundToMainThread = Main,
    UI,
    UIThread = UI,
    Ui = UI,
    UiThread = UI,
    NotImportant,
    Any,
    Background,
    BusinessLogic,
    Calculation,
    HeavyCalculations,
    Current,
    Default,
    NotMatters,
    Platform,
    System,
    Undefined,
    Unknown,
}
