/// <summary>
/// Something that can be run with one parameterless Execute call.
/// </summary>
public interface IExecutable {
    void Execute();
}
