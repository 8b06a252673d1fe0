// Stand-in for GameSparks' messages namespace (messages the server pushes); the game imports it and the stand-in server pushes none.
namespace GameSparks.Api.Messages
{
	public abstract class GSMessage
	{
	}
}
