/// <summary>
/// Lo que avanza con el tiempo que pasa, también con el juego cerrado.
/// </summary>
public interface ITimeable {
    void AddTime(double timeAmount);
}
