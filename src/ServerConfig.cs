/// <summary>
/// Holds an id, four integer values and a PixelImage, with no behaviour of its own.
/// </summary>
public class ServerConfig
{
	public int Id;
	public int FirstValue;
	public int SecondValue;
	public int ThirdValue;
	public int FourthValue;
	public PixelImage Data;
}
