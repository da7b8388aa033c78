/*
 * Input filter kinds. INVALID is zero, so a default-initialized value of this enum is INVALID.
 */
using UnityEngine;
using GNET;

public enum e_InputFilter_Type
{
    INPUTFILTER_TYPE_INVALID = 0,
    INPUTFILTER_TYPE_HP = 1,
}
