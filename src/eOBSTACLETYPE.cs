/// <summary>
/// What a DynamicObstacleScript does when the player comes near.
/// </summary>
public enum eOBSTACLETYPE
{
	Door,
	Rotating_Rock,
	Birdge_DoorShut
}
