/// <summary>
/// Holds two values in one struct; both fields are hidden from debugger variable windows.
/// </summary>
internal struct HiddenPair
{
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  public FirstComponent FirstPart;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  public SecondComponent SecondPart;
}
