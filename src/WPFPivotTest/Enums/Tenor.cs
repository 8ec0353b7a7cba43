/*
 * Ten tenor buckets; MainViewModel picks one at random per row.
 */
namespace WPFPivotTest.Enums
{
    public enum Tenor
    {
        Tenor1,
        Tenor2,
        Tenor3,
        Tenor4,
        Tenor5,
        Tenor6,
        Tenor7,
        Tenor8,
        Tenor9,
        Tenor10
    }
}
