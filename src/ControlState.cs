/// <summary>
/// Pages of the shop's swith controller: the car in use, an owned car, a car not owned.
/// </summary>
public enum ControlState
{
    CurCar = 0,
    IdeCar,
    GreyCar,
}

/// <summary>
/// Ad types sent with Type_PlayVideoAds; FreeVideo is the coin reward.
/// </summary>
public enum AdsType
{
    FreeVideo = 2,
}
