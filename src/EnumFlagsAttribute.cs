/*
 * Empty PropertyAttribute that only tags a serialized field for an inspector drawer.
 */
using UnityEngine;

public class EnumFlagsAttribute : PropertyAttribute {
    public EnumFlagsAttribute () {
    }
}
