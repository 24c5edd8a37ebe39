namespace ObveTec.Crypto
{
	public enum BlowfishStreamMode
	{
		Read,
		Write			
	}
}
