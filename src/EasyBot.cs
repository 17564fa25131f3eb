// Лёгкий бот
public class EasyBot : Bot
{
	public EasyBot(Field self, Field enemy) : base(self, enemy) { }

	// Всегда хочет использовать умение
	public override bool WantToUseAbility()
	{
		return true;
	}

	public override void SearchNextShip() { }

	// Всегда случайный выстрел
	protected override FieldShotResults NormalShot()
	{
		// This bot tracks no hits, so every shot is random and SearchNextShip does nothing.
		var p = RandomShot();
		return EnemyField.Shot(p);
	}
}
