/*
 * Numbers the kinds of objects from Type_Init at 0 up to Type_all at 25: road piece variants, a
 * gold icon, road blocks, an effect and a car. Type_all sits after every other entry.
 */
using UnityEngine;

public enum GameObjectType
{
    Type_Init = 0,
    Type_straightRoad,
    Type_AnotherStraightRoad,
    Type_OtherStraightRoad,
    Type_AnotherOtherStraightRoad,
    Type_smallBendtRoad,
    Type_AnotherSmallBendtRoad,
    Type_bigBendtRoad,
    Type_AnotherBigBendtRoad,
    Type_Circle,
    Type_AnotherCircle,
    Type_VerySmallCurve,
    Type_AnotherVerySmallCurve,
    Type_SmallHoverHead,
    Type_AnotherSmallHoverHead,
    Type_Smallsemicircle,
    Type_AnotherSmallsemicircle,
    Type_Hover,
    Type_AnotherHover,
    Type_GoldIcon,
    Type_Roadblock,
    Type_RoadblockOne,
    Type_RoadblockTwo,
    Type_Effect,
    Type_jeepCar,
    Type_all
} 
