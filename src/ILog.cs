/// <summary>
/// A message that writes itself out through Print, which takes no arguments and returns nothing.
/// </summary>
public interface ILog {
    void Print();
}
