/*
 * Holds the release number as a static integer, starting at 1.
 */
using UnityEngine;

public class ReleaseVersion
{
    public static int number = 1;
}
