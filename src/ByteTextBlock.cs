/// <summary>
/// Holds text as signed bytes, built from an sbyte array, a string, or nothing.
/// </summary>
public class ByteTextBlock : SignedByteReader {

	public ByteTextBlock(sbyte[] data) {
		this.Data = data;
	}

	public ByteTextBlock() {
	}

	public ByteTextBlock(string text) : base(text) {
	}

}
