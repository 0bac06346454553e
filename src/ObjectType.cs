/// <summary>
/// Kinds of pickup on the road.
/// </summary>
public enum ObjectType
{
	Fuel,
	Cash
}
