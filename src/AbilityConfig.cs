/// <summary>
/// Who casts an ability and on which fields.
/// </summary>
public class AbilityConfig
{
    public AbilityConfig(Ship caster, Field self, Field enemy)
    {
        Caster = caster;
        Self = self;
        Enemy = enemy;
    }

    public Ship Caster { get; private set; }
    public Field Self { get; private set; }
    public Field Enemy { get; private set; }
}
