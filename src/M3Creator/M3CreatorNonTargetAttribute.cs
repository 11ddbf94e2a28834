/*
 * Declares an empty custom attribute class with no members of its own.
 */
using System;

namespace M3Creator
{

    public class M3CreatorNonTargetAttribute : Attribute
    {
    }
}
