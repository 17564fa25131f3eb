// Сложный бот
public class HardBot : NormalBot
{
	/// <summary>
	/// Shoots like NormalBot; the only difference is pruning extra shots in SearchNextShip.
	/// </summary>
	public HardBot(Field self, Field enemy) : base(self, enemy) { }

	// Обработка доведения корабля
	public override void SearchNextShip()
	{
		// Убирает лишние выстрелы
		_hitman.RemoveExtraShots();
	}
}
