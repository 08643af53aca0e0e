/*
 * Plain holder pairing a hero number with an ownership flag.
 */
using GameClient;
using UnityEngine;

namespace UI
{
public class HeroIconData
{
    public int HeroNum;
    public bool isOwned;
}
}
