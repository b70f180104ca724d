/*
 * Lists four ally team slots, numbered zero through three explicitly.
 */
using UnityEngine;

public enum AllyTeamType 
{
    Hero = 0,
    Front = 1,
    Center = 2,
    Back = 3
}
