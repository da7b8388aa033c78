/// <summary>
/// Nine modes numbered 0 to 8; MODE_COUNT is 9, the number of modes before it.
/// </summary>
internal enum AudioCodeMode
{
    MR475 = 0,
    MR515 = 1,
    MR59 = 2,
    MR67 = 3,
    MR74 = 4,
    MR795 = 5,
    MR102 = 6,
    MR122 = 7,
    MRDTX = 8,
    MODE_COUNT = 9,
}
