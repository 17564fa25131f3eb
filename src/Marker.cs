using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Marker : MonoBehaviour
{
    //список меток, соответствующих определенному их типу (объекты OneMarker). перетаскивая на сцену объект, мы создаем
    //тем самым метку определенного типа. есть 2 взаимоисключающих метки, обе закрывающие клетку - mine и wound. если мы
    //расставляем mine или wound, то удаляются обе. при случае trap маркируется только 1 клетка, при случае mine ближайшие
    //8. mine и trap не взаимоисключающие, а wound и all имеют приоритет выше
    public List<Mark> markTypes;

    //список уже установленных меток на поле
    private static List<Mark> marks;


    static Marker()
    {
        // Hooked in the static constructor, so the list exists only after the first Level.Load;
        // calling Erase or SetMark before that throws.
        Level.Load += () =>
        {
            marks = new List<Mark>();
        };
    }

    /* удаляет все метки, удовлетворяющие предикату */
    public void Erase(Func<Mark, bool> predicate)
    {
        // Where is lazy; the same query is re-run by Except, so the predicate must give the same
        // result both times.
        var range = marks.Where(predicate);
        foreach(var mark in range)
            mark.Visible(false);
        marks = marks.Except(range).ToList();
    }

    /* ставит метку mt в вектор v. замещает одноименную и не взаимоисключающую метку. удаляет взаимоисключающие метки */
    public void SetMark(MarkType mt, Vector3 v, bool isVisible = true)
    {
        // Compares only x and y with exact float equality, so marks must be placed at identical
        // positions to count as the same cell.
        Func<Vector3, Vector3, bool> samePosition = (v1, v2) =>
        {
            return v1.x.Equals(v2.x) && v1.y.Equals(v2.y);
        };

        // удаляем взаимоисключающие метки
        Erase(m =>
        {
            return samePosition(m.PositionV(), v) && (!m.Mine && !m.Wound || mt == MarkType.Mine || mt == MarkType.Wound);
        });

        //находим метку, тип которой совпадает с типом аргумента, создаем ее, делаем видимой согласно аргументу, добавляем в список
        var mark = markTypes.Single(m => m.Type.Equals(mt));
        var newMark = Instantiate(mark, v, Quaternion.identity);
        newMark.Visible(isVisible);
        marks.Add(newMark);
    }
}
