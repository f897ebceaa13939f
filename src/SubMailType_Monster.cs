/// <summary>
/// Monster mail subtypes: an attack on a monster and a monster death.
/// </summary>
public enum SubMailType_Monster
{
    //怪物
    attack_monster = 1,
    monster_dead = 2,
}
