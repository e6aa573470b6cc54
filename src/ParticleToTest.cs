/// <summary>
/// Thirteen named choices with implicit values 0 to 12 in the order listed, so reordering or
/// inserting a name shifts every later value.
/// </summary>
public enum ParticleToTest
{
    BOXES,
    DRILL,
    MISSILES,
    CROSS,
    BIGMISSILES,
    BOMB,
    BOXDESTROY,
    UPDATEOBJ,
    TNT,
    LASERAUTO,
    LASERMANUAL,
    VOODIESPAWN,
    COIN
}
