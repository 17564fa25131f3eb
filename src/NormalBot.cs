using System;
using System.Collections.Generic;
using System.Linq;

// Нормальный бот
public class NormalBot : Bot
{
	public NormalBot(Field self, Field enemy) : base(self, enemy) { }

	// Использует умение только когда нет недобитого корабля,
	// и то лишь изредка
	public override bool WantToUseAbility()
	{
		// Range(0, 100) yields 0..99, so only 71..99 pass, a 29% chance.
		return _hitman.Count == 0 && UnityEngine.Random.Range(0, 100) > 70;
	}

	public override void SearchNextShip() { }

	// Нормальный выстрел
	protected override FieldShotResults NormalShot()
	{
		// Взависимости от стадии добивания корабля
		// подбирается соответствующий метод выстрела
		Func<Point>[] shotMethod =
		{
			  RandomShot
			, NearShot
			, LinearShot
		};

		// Hit count 0 gives a random shot, 1 a near shot, 2 or more a linear shot; Min keeps
		// larger counts on LinearShot.
		var action = shotMethod[Math.Min(_hitman.Count, shotMethod.Length-1)];
		var p = action();
		return EnemyField.Shot(p);
	}

	// Стреляет вдоль линии попаданий
	private Point LinearShot()
	{
		// Получает координаты уже сбитых выстрелов
		var shotPoints = _hitman.Current;

		var shotShip = EnemyField.PointToCell(shotPoints.First()).Ship;

		// в зависимости от наклонности корабля,
		// сдвигает координаты для получения рамки
		Dictionary<Ship.Orientation, Func<List<Point>, List<Point>>> frames = new Dictionary<Ship.Orientation, Func<List<Point>, List<Point>>>
		{
					{ Ship.Orientation.Vertical, bounds =>
					{
						return new List<Point>
						{
							  bounds.Last().Add( 0, -1)
							, bounds.First().Add(  0,  1)
						};
						}
					},
					{ Ship.Orientation.Horizontal, bounds =>
					{
						return new List<Point>
						{
							   bounds.First().Add(-1,  0)
							 , bounds.Last().Add( 1,  0)
						};
						}
					},
		};

		var f = frames[shotShip.Direction](shotShip.Bounds);
		// The frame is one cell past each end of the ship's bounds. At least one cell must pass
		// CanShot, or all[r] throws.
		var all = Point.PointsBetween(f.First(), f.Last()).Where(CanShot).ToList();
		var r = UnityEngine.Random.Range(0, all.Count);
		return all[r];
	}

	// метод показывает, точка может быть стреляна
	bool CanShot(Point p) => !(EnemyField.BeyondMap(p) || _hitman.AlreadyShooted(p));

	// Стреляет в одной клетку от первого попадания 
	private Point NearShot()
	{
		var shotPoints = _hitman.Current;
		var firstShot = shotPoints.First();
		var variants = new List<Point>
		{
			  firstShot.Add( 1,  0)
			, firstShot.Add( 0,  1)
			, firstShot.Add(-1,  0)
			, firstShot.Add( 0, -1)
		};

		// Старается не ошибиться от выхода за карту
		while (variants.Count>0)
		{
			int r = UnityEngine.Random.Range(0, variants.Count);
			Point v = variants[r];
			if (!CanShot(v))
			{
				// Dropping rejected cells means the loop ends after at most four draws.
				variants.Remove(v);
				continue;
			}
			return v;
		}

		// Reached only when all four neighbours are off the map or already shot.
		throw new InvalidProgramException();
	}
}
