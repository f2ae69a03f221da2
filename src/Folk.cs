/// <summary>
/// The people of the village; none means nobody.
/// </summary>
public enum Folk
{
    none,
    gardener,
    shopkeeper,
    boy,
    neighbour,
    publican
}
