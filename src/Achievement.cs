/// <summary>
/// Achievement identifiers numbered 1 to 25 without gaps. Each value is set explicitly, so
/// reordering the members leaves every integer unchanged.
/// </summary>
public enum Achievement
{
    ACH_SECRET_PRIZE = 1,
    ACH_GARDEN = 2,
    ACH_SHOPS = 3,
    ACH_BACKYARD = 4,
    ACH_PUB = 5,
    ACH_THANK_YOU = 6 ,
    ACH_NASTY = 7 ,
    ACH_YUMMY = 8 ,
    ACH_GHASTLY = 9 ,
    ACH_NOISY = 10 ,
    ACH_UNLUCKY = 11 ,
    ACH_DEVIOUS = 12 ,
    ACH_BEAUTIFUL = 13 ,
    ACH_DREADFUL = 14 ,
    ACH_CAREFUL = 15 ,
    ACH_INTREPID = 16 ,
    ACH_PRETTY = 17 ,
    ACH_NIMBLE = 18 ,
    ACH_LOVELY = 19 ,
    ACH_ELEGANT = 20 ,
    ACH_CHEEKY = 21 ,
    ACH_SPEEDY_GARDEN = 22 ,
    ACH_SPEEDY_SHOPS = 23 ,
    ACH_SPEEDY_BACKYARDS = 24 ,
    ACH_SPEEDY_PUB = 25
}
