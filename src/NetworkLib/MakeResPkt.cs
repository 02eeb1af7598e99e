namespace NetworkLib
{
	/// <summary>
	/// One reply from the game server: the command it answers, its result (0 = OK) and the fields of
	/// its body. A failed reply may still carry a body, which RecvEvent.GetData can decode.
	/// </summary>
	public class MakeResPkt
	{
		public string CMD;
		public int RESULT;
		public object[] Body;
	}
}
