/// <summary>
/// Two shot activation modes, Click and Hold, valued zero and one.
/// </summary>
public enum TypeActiveShot {Click, Hold};
